using System;
using System.Reflection;

namespace torneTec.TargetLink.RteCodeGenerator
{
    /// <summary>
    /// This class is needed to load dynamically referenced SystemDesk assemblies. 
    /// The assemblies are loaded to the RteCodeGenerator bin folder.
    /// </summary>
    internal sealed class AssemblyLoader : IDisposable
    {
        #region Private members

        /// <summary>
        /// SD API assembly for SD 1.7
        /// </summary>
        private const string DOTNETAPI20 = "dsdddotnetapi_20";

        /// <summary>
        /// SD API assembly for SD 1.6
        /// </summary>
        private const string DOTNETAPI16 = "dsdddotnetapi_1_6";
        
        /// <summary>
        /// Handles AssemblyResolve event of AppDomain
        /// </summary>
        private ResolveEventHandler resolveEventHandlerForUnresolvedAssemblies;

        /// <summary>
        /// Local DSDD path. If DSDDBIN* variable is not set, this is used to load the assembly.
        /// </summary>
        private string localDsddPath = null;

        #endregion

        #region Public methods

        /// <summary>
        /// This class is needed to load dynamically referenced SystemDesk assemblies. 
        /// The assemblies are loaded to the RteCodeGenerator bin folder.
        /// The constructor registers an AssemblyResolve event handler to the application domain.
        /// </summary>
        internal AssemblyLoader()
        {
            // when Assembly.Load (or a related method) is called to load an
            // SD assembly, the AppDomain.AssemblyResolve event will be raised
            resolveEventHandlerForUnresolvedAssemblies = new
                ResolveEventHandler(ComponentLocalResolveEventHandler);

            // Adding an AssemblyResolve event handler to the AppDomain:
            AppDomain.CurrentDomain.AssemblyResolve +=
                resolveEventHandlerForUnresolvedAssemblies;

            // Resolve event handler returns an assembly that resides
            // in the bin directory of the RteCodeGenerator.

            // In case the SD is in a non-default installation the default locations might be overwritten by SD installation ENV variables.
            // Hence, we will always use the RTE code generator install directory to store the binaries.

            localDsddPath = System.Reflection.Assembly.GetExecutingAssembly().Location.Replace(@"RteCodeGenerator\Bin\RteCodeGenerator.exe", string.Empty);
        }

        #endregion // public members

        #region Properties

        /// <summary>
        /// Implementation of IDisposable
        /// </summary>
        public void Dispose()
        {
            // Unsubscribing stops the handler from running after disposal. A second Dispose is
            // harmless, because removing a delegate that is not subscribed does nothing.
            if (resolveEventHandlerForUnresolvedAssemblies != null)
            {
                // Removing the AssemblyResolve event handler from the AppDomain:
                AppDomain.CurrentDomain.AssemblyResolve -=
                resolveEventHandlerForUnresolvedAssemblies;
            }
        }

        #endregion // Properties

        #region HelperMethods

        /// <summary>
        /// This function must have the same signature as the framework's
        /// AppDomain.AssemblyResolve event.
        /// </summary>
        /// <param name="sender"> Event message sender. </param>
        /// <param name="e">      Event message args containing an assembly name. </param>
        /// <returns> An assembly with the same name as defined in the event message args 
        /// located in the bin folder of the RTE Code Generator. </returns>
        public Assembly ComponentLocalResolveEventHandler(object sender, ResolveEventArgs e)
        {
            // Stays true when the name is not one of the two known assemblies, so unknown names
            // never trigger the exit.
            bool isSuccess = true;
            // This handler is called only when the common language
            // runtime tries to bind to the assembly........
            // given name.

            Assembly sdAssembly = null;
            String sdAssemblyFullPath = String.Empty;

            string sdAssemblyName;

            // In the grand scheme assemblies can reference assemblies that are not
            // able to resolve in that case we don't need to throw an exception.
            // We only throw an exception in cases we don't get the assembly.

            int commaIndex = e.Name.IndexOf(",");
            // e.Name is a full display name such as "dsdddotnetapi_20, Version=..., Culture=...".
            // Only the part before the first comma is compared below. A name without a comma is
            // used as it is.
            sdAssemblyName = commaIndex >= 0 ? e.Name.Substring(0, commaIndex) : e.Name;

            Assembly asmExe = System.Reflection.Assembly.GetExecutingAssembly();
            System.Reflection.AssemblyName[] refsassembly = asmExe.GetReferencedAssemblies();

            // The comparison is case-sensitive. Every other assembly name leaves sdAssembly null
            // and isSuccess true, so the runtime's normal binding failure applies and the program
            // does not exit here.
            if (sdAssemblyName == DOTNETAPI20)
            {
                // localDsddPath is the installation folder taken from the executable's location.
                // Unlike the 1.6 case, this assembly is looked for in that folder, not in the bin
                // folder.
                sdAssemblyFullPath = localDsddPath + @"\" + sdAssemblyName + ".dll";

                // Load 1.7 assembly into the process
                try
                {
                    // LoadFrom throws for a missing or malformed file. That failure ends the
                    // program below instead of letting the runtime report the resolve failure.
                    sdAssembly = System.Reflection.Assembly.LoadFrom(sdAssemblyFullPath);
                }
                catch (Exception ex)
                {
                    // if exception malformed assembly ex is thrown then try the next assembly
                    // bad executable means we are still looking do not display an exception the smart way
                    // is to check if the file exists anyway.
                    isSuccess = false;
                    // Needs Options.Boot to have run first. Otherwise GetOptions returns null and
                    // this line throws inside the resolve handler.
                    if (Options.GetOptions().ArgumentDebugMode)
                    {
                        Console.WriteLine("Exception DOTNETAPI_20" + ex.Message);
                    }
                }
            }

            // Always save to the loader directory  StartupPath instead of CurrentDirectory.
            // When COM object call this .Net exe application within TargetLink,
            // the CWD is the Temp directory to contain proj_vhal.cpp & .h. While, 
            // RTEGenerator.EXE is in the TargetLink\bin dir and this RTE bin should
            // be able to see something which COM TargetLink is not seeing.
            if (sdAssemblyName == DOTNETAPI16)
            {
                // Example: executable "C:\TL\RteCodeGenerator\Bin\RteCodeGenerator.exe" gives
                // localDsddPath "C:\TL\", so this path becomes
                // "C:\TL\RteCodeGenerator\Bin\dsdddotnetapi_1_6.dll".
                sdAssemblyFullPath = localDsddPath + @"RteCodeGenerator\Bin\" + sdAssemblyName+ ".dll";

                  // Load 1.6 assembly into the process
                  try
                  {
                    sdAssembly = System.Reflection.Assembly.LoadFrom(sdAssemblyFullPath);
                  }
                  catch (Exception ex)
                  {
                    // if exception malformed assembly ex is thrown then try the next assembly
                    // bad executable means we are still looking do not display an exception the smart way
                    // is to check if the file exists anyway.
                    isSuccess = false;
                    if (Options.GetOptions().ArgumentDebugMode)
                    {
                      Console.WriteLine("Exception DOTNETAPI_16" + ex.Message);
                    }
                  }
            }

            // Reached with isSuccess false only when one of the two known assemblies failed to
            // load.
            if (!isSuccess)
            {
                // Exits instead of returning null, so a missing API library ends the run with this
                // message.
                Program.ExitWithError("RTE Codegenerator must be called from MATLAB workspace with a valid Targetlink integration.");
            }

            // Null for names this handler does not serve, which tells the runtime the assembly
            // could not be resolved here.
            return sdAssembly;
        }
        #endregion // helper methods
    }
}
