using System;
using System.Diagnostics;
using System.Globalization;
using System.Reflection;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using torneTec.TargetLink.DDAPI;
using torneTec.SystemDesk.Components.TLView.Exceptions;
using torneTec.TargetLink.RteCodeGenerator.Common;
using torneTec.TargetLink.RteCodeGenerator.Messages;
using MessageServer = torneTec.TargetLink.RteCodeGenerator.Messages.MessageServer;
using torneTec.Common.DSSecureInit;

namespace torneTec.TargetLink.RteCodeGenerator
{
  /// <summary>
  /// The main class of the TargetLink RTE Code Generator.
  /// </summary>
  public sealed class Program
  {
    #region Methods

    /// <summary>
    /// The main entry of the code generator.
    /// </summary>
    /// <param name="args">Command line arguments.</param>
    public static void Main(string[] args)
    {
      Environment.ExitCode = 0;
      System.Text.Encoding.RegisterProvider(System.Text.CodePagesEncodingProvider.Instance);
      // Sets TL_ROOT to the install root by cutting the "RteCodeGenerator\Bin\" segment out of the
      // base directory, e.g. "C:\Tool\RteCodeGenerator\Bin\" becomes "C:\Tool\". The match is
      // case-sensitive, and a path without that exact segment is used unchanged.
      Environment.SetEnvironmentVariable("TL_ROOT", AppDomain.CurrentDomain.BaseDirectory.Replace("RteCodeGenerator\\Bin\\", string.Empty));

      bool isTransformationSucceeded = true;
      AssemblyLoader assemblyLoader = new AssemblyLoader();
      try
      {
        try
        {
          // The servers below must be booted before any message is submitted or any option is
          // read, and they are shut down in the finally block in roughly reverse order.
          Diagnostic.Boot(); // Boot it as the first one due to the serviceability.
          Options.Boot();

          DefaultValueServer.Boot();
          DDServer.Boot();
          MessageServer.Boot();

          // ExitWithError ends the process with exit code 1 through Environment.Exit, so a bad
          // argument never reaches the transformation steps.
          if (!CheckLicense() || !CheckArguments(args, Options.GetOptions()))
            return;

          try
          {
            if (Options.GetOptions().ArgumentDebugMode)
              Diagnostic.Service.TraceListener = new Diagnostic.ImpExpTraceListener();
            Transformation.Controller controller = new Transformation.Controller();
            // Each step runs only if every earlier step returned true. A step that returns false
            // stops the chain without raising an exception and without changing the exit code
            // here.
            if (isTransformationSucceeded)
            {
              isTransformationSucceeded = controller.Prepare();
            }
            // The file trace listener is attached only after Prepare, so anything Prepare traces
            // does not reach that file.
            if (Options.GetOptions().Trace)
            {
              Trace.Listeners.Add(new FileTraceListener());
            }
            if (isTransformationSucceeded)
            {
              isTransformationSucceeded = controller.TranslateDDIntoRteView();
            }
            if (isTransformationSucceeded)
            {
              isTransformationSucceeded = controller.GenerateRteFiles();
            }
          }
          catch (TlViewException ex)
          {
            // TlViewException must be caught before the general Exception handler, because C#
            // rejects a specific catch that follows a more general one. Both handlers report an
            // internal error and set exit code 1.
            new InternalErrorOccuredErrorMessage("RTE0041", ex.ToString() + Environment.NewLine + ex.StackTrace).Submit();
            Environment.ExitCode = 1;
            Diagnostic.Service.Trace(ex);
          }
          catch (Exception ex)
          {
            new InternalErrorOccuredErrorMessage("RTE0042", ex.ToString() + Environment.NewLine + ex.StackTrace).Submit();
            Environment.ExitCode = 1;
            Diagnostic.Service.Trace(ex);
          }
          finally
          {
            // The dictionary is closed even when a step throws, and this happens before
            // DDServer.Shutdown drops the singleton that holds it.
            DDServer.GetServer().Close();
          }
        }
        finally
        {
          try
          {
            // Queued messages are flushed before the message server is shut down so that none are
            // lost.
            MessageServer.Service.Flush();
            MessageServer.Shutdown();
            DDServer.Shutdown();
            Options.Shutdown();
            DefaultValueServer.Shutdown();
          }
          catch (Exception ex)
          {
            // A failure during shutdown is only traced, so the diagnostic listener is still
            // disposed and Diagnostic is still shut down below.
            Diagnostic.Service.Trace(ex);
          }

          // The listener is disposed before Diagnostic.Shutdown because it is reached through
          // Diagnostic.Service.
          if (Diagnostic.Service.TraceListener != null)
          {
            Diagnostic.Service.TraceListener.Dispose();
          }
          Diagnostic.Shutdown();
        }
      }
      finally
      {
        if (assemblyLoader != null)
          assemblyLoader.Dispose();
      }
    }

    /// <summary>
    /// Exits the program with the specified error code.
    /// </summary>
    /// <param name="error">Error message.</param>
    internal static void ExitWithError(string error)
    {
      Console.WriteLine(string.Empty);
      Console.WriteLine("Error: " + error);
      Console.WriteLine(string.Empty);
      Console.WriteLine("Syntax:");
      Console.WriteLine("RteCodeGenerator.exe <dd File Path> <Outputfolder> <Comma separated list of DD subsystems>");
      Console.WriteLine(string.Empty);
      Environment.Exit(1);
    }

    /// <summary>
    /// Checks the command line arguments. If the arguments are not as expected then the method outputs an error and returns <code>false</code>.
    /// </summary>
    /// <param name="args">Arguments from the command line.</param>
    /// <param name="options">Options of the code generator.</param>
    /// <returns><code>true</code> if the arguments are correctly set. Otherwise <code>false</code>.</returns>
    private static bool CheckArguments(string[] args, Options options)
    {
      // At least three arguments are required: dictionary file, output folder and subsystem list.
      // Any further arguments are ignored.
      if (args == null || args.Length < 3)
      {
        ExitWithError("Wrong count of parameters found.");
        return false;
      }
      string dataDictionaryFilePath = args[0];
      if (!File.Exists(dataDictionaryFilePath))
      {
        ExitWithError("File " + dataDictionaryFilePath + " does not exist.");
        return false;
      }

      Options.GetOptions().ArgumentDataDictionaryFilePath = dataDictionaryFilePath;

      string outputFolder = args[1];
      // determinate the right output folder:
      if (!Directory.Exists(outputFolder))
      {
        ExitWithError("Output folder " + outputFolder + " does not exist.");
        return false;
      }
      Options.GetOptions().ArgumentTargetSourceDirectory = outputFolder;

      string dDSubsystems = args[2];
      // An explicitly empty argument such as "" passes the count check, so it is rejected here.
      if (string.IsNullOrEmpty(dDSubsystems))
      {
        ExitWithError("CodeGenerationUnits are empty.");
        return false;
      }
      // The list accepts both ',' and ';' as separators, e.g. "A;B,C" gives A, B and C. Empty
      // entries are kept, e.g. "A,,B" gives A, an empty string and B.
      Options.GetOptions().ArgumentSubsystems = dDSubsystems.Split(new char[] { ',', ';' });

      return true;
    }

    #region LicenseChecking
    /// <summary>
    /// Checks the license of the user.
    /// </summary>
    /// <returns>Always <code>true</code>.</returns>
    private static bool CheckLicense()
    {
      return true;
    }

    #endregion

    #endregion
  }

  /// <summary>
  /// This class deals with the license of the user. Furthermore this class uses the class DSCSecureInit which is an
  /// internal !!!UNSUPPORTED!!! Dll. There may be changes in the future which potentially break this code.
  /// </summary>
  internal sealed class License : IDisposable
  {
    #region Fields

    /// <summary>
    /// Reference to the license checking object for autosar.
    /// </summary>
    private DSCSecureInit4 autosarLicense;

    #endregion

    #region Constructors

    /// <summary>
    /// Initializes a new instance of the <see cref="License" /> class.
    /// </summary>
    internal License()
    {
      this.autosarLicense = new DSCSecureInit4();
    }

    /// <summary>
    /// Checks the license for the user.
    /// This methods uses the class DSCSecureInit which is an internal !!!UNSUPPORTED!!! Dll. There may be changes in the future which potentially break this code.
    /// </summary>
    /// <returns><code>true</code> if the license is valid. Otherwise <code>false</code>.</returns>
    internal bool CheckLicense()
    {
      bool isValid = true;

      // Each call replaces the instance created in the constructor with a new one.
      this.autosarLicense = new DSCSecureInit4();

      this.autosarLicense.DS4656(new string[] { "LICENSE_KEY_PLACEHOLDER" }, 0);

      isValid = this.CheckForLicenseError();

      if (isValid)
      {
        this.autosarLicense.DS9835();

        isValid = this.CheckForLicenseError();

        if (isValid)
        {
          DateTime expirationDate = this.autosarLicense.DS3574(0);
          // The expiry date is compared against local time.
          if (expirationDate < DateTime.Now)
          {
            (new LicenseExpiredErrorMessage(expirationDate.ToString("dddd, dd MMMM yyyy HH:mm:ss", CultureInfo.InvariantCulture))).Submit();
            isValid = false;
          }
        }
      }

      return isValid;
    }

    #endregion

    #region Methods

    /// <summary>
    /// Checks the license DLL result.
    /// </summary>
    /// <returns><code>false</code> if license found to be invalid</returns>
    private bool CheckForLicenseError()
    {
      uint checkResult = this.autosarLicense.DS5901();

      // Any nonzero result counts as a license failure.
      if (checkResult != 0)
      {
        this.autosarLicense.DS0133();
        new LicenseErrorMessage().Submit();
        return false;
      }
      return true;
    }

    /// <summary>
    /// Releases all resources used by this <see cref="License"/> object.
    /// </summary>
    public void Dispose()
    {
      this.autosarLicense.Dispose();
      // After Dispose the field is null, so the object must not be used again.
      this.autosarLicense = null;
    }

    #endregion
  }

  /// <summary>
  /// Class to communicate with the data dictionary server.
  /// </summary>
  internal sealed class DDServer
  {
    #region Fields

    /// <summary>
    /// Instance of the data dictionary server.
    /// </summary>
    private static DDServer singleInstance;

    private DataDictionary dataDictionary;
    private DDRoot actualDictionary;

    #endregion

    #region Constructors

    /// <summary>
    /// Initializes a new instance of the <see cref="DDServer"/> class.
    /// </summary>
    private DDServer()
    {
    }

    #endregion

    #region Methods

    /// <summary>
    /// Boots the data dictionary server.
    /// </summary>
    internal static void Boot()
    {
      // Boot can be called repeatedly and keeps the existing instance; Shutdown clears it so a
      // later Boot creates a new one.
      if (DDServer.singleInstance == null)
        DDServer.singleInstance = new DDServer();
    }

    /// <summary>
    /// Releases the data dictionary server.
    /// </summary>
    internal static void Shutdown()
    {
      DDServer.singleInstance = null;
    }

    /// <summary>
    /// Gets the data dictionary server.
    /// </summary>
    /// <returns>Instance of the data dictionary server.</returns>
    internal static DDServer GetServer()
    {
      return singleInstance;
    }

    #endregion

    #region Properties

    /// <summary>
    /// Gets the options of the code generator.
    /// </summary>
    /// <value>Instance of the options..</value>
    private Options Options
    {
      get
      {
        return Options.GetOptions();
      }
    }

    /// <summary>
    /// Gets the default value server.
    /// </summary>
    /// <value>Instance of the default value server.</value>
    private DefaultValueServer DefaultValueServer
    {
      get
      {
        return DefaultValueServer.GetServer();
      }
    }

    /// <summary>
    /// Gets the data dictionary.
    /// </summary>
    /// <value>Instance of the data dictionary.</value>
    internal DDRoot Dictionary
    {
      get
      {
        return this.actualDictionary;
      }
    }

    /// <summary>
    /// Gets the pool of the actual data dictionary.
    /// </summary>
    /// <value>instance of the pool.</value>
    internal Pool Pool
    {
      get
      {
        ushort returnValue = 0;
        // Each access fetches the pool again from the dictionary, and the status code is not
        // checked.
        return this.actualDictionary.GetPool(ref returnValue);
      }
    }

    /// <summary>
    /// Gets the subsystems folder of the data dictionary.
    /// </summary>
    /// <value>Instance of the subsystems folder.</value>
    internal DDObject Subsystems
    {
      get
      {
        ushort returnValue = 0;
        return this.Dictionary.GetSubsystems(ref returnValue);
      }
    }

    #endregion

    #region Methods

    /// <summary>
    /// Opens the specified data dictionary.
    /// </summary>
    /// <param name="dataDictionaryFilePath">Path of the data dictionary file to open.</param>
    /// <returns><code>true</code> if the data dictionary was opened. Otherwise <code>false</code>.</returns>
    internal bool Open(string dataDictionaryFilePath)
    {
      this.dataDictionary = new DataDictionary(0);
      // A return value of 0 means the file opened. The file is upgraded to the current format
      // without asking the user.
      if ((this.dataDictionary.Open(dataDictionaryFilePath, UpgradeEnum.UpdateWithoutQuestion) == 0))
      {
        actualDictionary = this.dataDictionary.GetRootObject();
        return true;
      }
      return false;
    }

    /// <summary>
    /// Closes the data dictionary.
    /// </summary>
    internal void Close()
    {
      if (this.dataDictionary != null)
      {
        // The dictionary is closed without saving, so this call does not write changes made during
        // the run, including properties added by synchronization.
        this.dataDictionary.Close(string.Empty, CloseSaveEnum.NoSavingNecessaryInClose);
        dataDictionary = null;
      }
    }

    /// <summary>
    /// Connects the to data dictionary.
    /// </summary>
    /// <returns>True if the connection was successful. Otherwise false.</returns>
    internal bool ConnectToDataDictionary()
    {
      // Connecting again after a dictionary is already set reuses it.
      if (this.actualDictionary != null)
        return true;
      string ddRootName = string.Empty;
      if (string.IsNullOrEmpty(ddRootName))
      {
        this.dataDictionary = new DataDictionary(0);
        this.actualDictionary = this.dataDictionary.GetRootObject();
        return true;
      }
      else
      {
        var list = DataDictionary.GetDDTreeList();
        foreach (int dataDictionaryHandle in list)
        {
          DataDictionary dd = new DataDictionary(dataDictionaryHandle);
          DDRoot root = dd.GetRootObject();
          if (root.Name == ddRootName)
          {
            this.dataDictionary = dd;
            this.actualDictionary = root;
            return true;
          }
        }
      }
      (new DataDictionaryNotFoundErrorMessage(ddRootName)).Submit();
      return false;
    }

    /// <summary>
    /// Synchronizes the options with the data dictionary.
    /// </summary>
    /// <returns><code>true</code> if the synchronization was successful. Otherwise false.</returns>
    internal bool SynchronizeOptions()
    {
      ushort returnValue = 0;
      Autosar pool = this.Pool.GetAutosar(ref returnValue);
      if (pool != null)
      {
        string version = string.Empty;
        returnValue = pool.GetConfigAutosarVersion(ref version);
        // The option keeps its current value unless the read succeeds and yields a non-empty
        // version.
        if (returnValue == 0 && !string.IsNullOrEmpty(version))
        {
          this.Options.AutosarVersion = version;
        }
      }
      // Options are public items: a missing list for them is always created.
      return this.SynchronizePropertyItems(
        this.Options,
        "RteCodeGeneration",
        PropertyItemVisibilityEnum.Public);
    }

    /// <summary>
    /// Synchronizes the default values with the data dictionary.
    /// </summary>
    /// <returns><code>true</code> if the synchronization was successful. Otherwise false.</returns>
    internal bool SynchronizeDefaultValues()
    {
      // Default values are private items: a missing list for them is created only in debug mode.
      return this.SynchronizePropertyItems(
        this.DefaultValueServer,
        "RteCodeGenerationDefaultValues",
        PropertyItemVisibilityEnum.Private);
    }

    /// <summary>
    /// Synchronizes the properties items of an item with the data dictionary.
    /// </summary>
    /// <param name="itemUnderSync">Item to synchronize.</param>
    /// <param name="propertyListName">Name of the property list in the data dictionary.</param>
    /// <param name="supportedVisibility">Kind of items which supported by the specified data dictionary.</param>
    /// <returns><code>true</code> if the data dictionary contains all properties are synchronized. Otherwise false.</returns>
    private bool SynchronizePropertyItems(
      object itemUnderSync,
      string propertyListName,
      PropertyItemVisibilityEnum supportedVisibility)
    {
      PropertyValueList propertyList = null;

      if (this.Pool == null)
        return false;
      // The path has the form "/Autosar/Config/<list name>", e.g.
      // "/Autosar/Config/RteCodeGeneration".
      DDObject propertyListRoot = this.Pool.GetChildByPath("/Autosar/Config/" + propertyListName, false);
      if (propertyListRoot == null)
      {
        // When the list is absent, a public list is always created from the current values, while
        // a private list is created only when debug mode is on.
        if ((supportedVisibility == PropertyItemVisibilityEnum.Private && this.Options.ArgumentDebugMode) ||
          supportedVisibility != PropertyItemVisibilityEnum.Private)
        {
          ushort connectionResult = 0;
          DDObject configRoot = new DDObject();
          connectionResult = configRoot.ConnectToDDObject("/Autosar/Config");
          if (connectionResult == 0)
            propertyList = new PropertyValueList(propertyListName, configRoot.Handle, ref connectionResult, true);
          if (propertyList != null)
          {
            // Only non-public instance properties that carry PropertyItemAttribute take part.
            // Public properties are never synchronized.
            foreach (PropertyInfo propertyInfo in itemUnderSync.GetType().GetProperties(
              BindingFlags.NonPublic
              | BindingFlags.Instance)
              .Where(x => x.GetCustomAttributes(typeof(PropertyItemAttribute), false).Length > 0))
            {
              PropertyItemAttribute propertyAttribute = propertyInfo.GetCustomAttributes(typeof(PropertyItemAttribute), false)[0] as PropertyItemAttribute;
              if (propertyAttribute != null)
              {
                string propValue = string.Empty;
                // This loop has no try block, so a null property value makes GetType throw out of
                // this method.
                object propertyValue = propertyInfo.GetValue(itemUnderSync, null);

                // Boolean: <0:false 1:true>
                if (propertyValue.GetType() == typeof(Boolean))
                  propValue = (((bool)propertyValue) == false ? "false" : "true");

                // string: string
                else if (propertyValue.GetType() == typeof(string))
                  propValue = propertyValue.ToString();

                // uint: uint
                else if (propertyValue.GetType() == typeof(uint))
                  propValue = propertyValue.ToString();

                // enum: string
                else if (propertyValue.GetType().IsEnum)
                  propValue = propertyValue.ToString();

                propertyList.AddProperty(propertyAttribute.PropertyName, propValue);
              }
            }
          }
        }
        // This returns true whether or not the list could be created, so callers cannot tell a
        // missing list apart from a successful sync.
        return true;
      }

      // From here the list exists. Each stored value overwrites the current property, and any
      // entry missing from the list is added using the current value.
      propertyList = new PropertyValueList(propertyListRoot.Handle);

      foreach (PropertyInfo propertyInfo in itemUnderSync.GetType().GetProperties(
        BindingFlags.NonPublic
        | BindingFlags.Instance)
          .Where(x => x.GetCustomAttributes(typeof(PropertyItemAttribute), false).Length > 0))
      {
        try
        {
          PropertyItemAttribute propertyAttribute = propertyInfo.GetCustomAttributes(typeof(PropertyItemAttribute), false)[0] as PropertyItemAttribute;

          string propValue = string.Empty;
          ushort result = propertyList.GetProperty(propertyAttribute.PropertyName, ref propValue);
          if (result == 0)
          {
            // Boolean: <0:false 1:true>
            if (propertyInfo.PropertyType == typeof(Boolean))
              propertyInfo.SetValue(itemUnderSync, (propValue == "true" ? true : false), null);

            // string: string
            else if (propertyInfo.PropertyType == typeof(string))
              propertyInfo.SetValue(itemUnderSync, propValue, null);

            // uint = number
            else if (propertyInfo.PropertyType == typeof(uint))
            {
              try
              {
                // uint.Parse uses the current culture. Text that is not a valid uint, such as "-1"
                // or an empty string, leaves the current value unchanged.
                uint number = uint.Parse(propValue);
                propertyInfo.SetValue(itemUnderSync, number, null);
              }
              catch (Exception) { }
            }
            // enums by Strings [<<Vendor>>|<<Compatibility>>]
            else if (propertyInfo.PropertyType.IsEnum)
            {
              int j = 0;
              // Enum names are matched case-insensitively, e.g. "compatibility_mode" selects
              // COMPATIBILITY_MODE. GetEnumNames and GetEnumValues list members in the same order,
              // so index j picks the matching value. When no name matches, the current value is
              // kept.
              foreach (string m in propertyInfo.PropertyType.GetEnumNames())
              {
                if (propValue.ToLowerInvariant() == m.ToLowerInvariant())
                {
                  propertyInfo.SetValue(itemUnderSync, propertyInfo.PropertyType.GetEnumValues().GetValue(j), null);
                  break;
                }
                j++;
              }
            }
          }
          else
          {
            // A missing entry is added under the same visibility rule that governs creating a
            // missing list.
            if ((supportedVisibility == PropertyItemVisibilityEnum.Private && this.Options.ArgumentDebugMode) ||
              supportedVisibility != PropertyItemVisibilityEnum.Private)
            {

              object value = propertyInfo.GetValue(itemUnderSync, null);
              // Boolean: <0:false 1:true>
              if (value.GetType() == typeof(Boolean))
                propValue = (((bool)value) == false ? "false" : "true");

              // string: string
              else if (value.GetType() == typeof(string))
                propValue = value.ToString();

              // uint: uint
              else if (value.GetType() == typeof(uint))
                propValue = value.ToString();

              // enum: string
              else if (value.GetType().IsEnum)
                propValue = value.ToString();

              propertyList.AddProperty(propertyAttribute.PropertyName, propValue);
            }
          }
        }
        catch (Exception) { }
      }
      // Once the list is found, this method always returns true, even if some properties were
      // skipped.
      return true;
    }

    #endregion
  }

  /// <summary>
  /// All possible options to support the build in calibration.
  /// </summary>
  internal enum RteCalibrationSupportEnum
  {
    /// <summary>
    /// No build in calibration supported.
    /// </summary>
    NONE,
    /// <summary>
    /// Single pointered calibration.
    /// </summary>
    SINGLE_POINTERED,
    /// <summary>
    /// Double pointered calibration.
    /// </summary>
    DOUBLE_POINTERED,
    /// <summary>
    /// Initialized RAM calibration.
    /// </summary>
    INITIALIZED_RAM,
    /// <summary>
    /// Offline calibration.
    /// </summary>
    OFFLINE
  }

  /// <summary>
  /// Coding mode of the code generation.
  /// </summary>
  internal enum RteCoodeGenerationModeEnum
  {
    /// <summary>
    /// Source file may have dependencies to TargetLink.
    /// </summary>
    VENDOR_MODE,
    /// <summary>
    /// Source files should to be independent to the code generator.
    /// </summary>
    COMPATIBILITY_MODE
  }

  /// <summary>
  /// To define the optimization of the code generation.
  /// </summary>
  internal enum RteOptimizationModeEnum
  {
    /// <summary>
    /// Icode generated for smallest possible ROM memory usage.
    /// </summary>
    MEMORY,
    /// <summary>
    /// Code generated for fastest possible execution time.
    /// </summary>
    RUNTIME
  }

  /// <summary>
  /// Values which define the logging of the communication in the simulation.
  /// </summary>
  internal enum RteSimulationLoggingEnum
  {
    /// <summary>
    /// No logging enabled.
    /// </summary>
    NONE,
    /// <summary>
    /// Logging only for the simulation enabled.
    /// </summary>
    SIMULATION,
    /// <summary>
    /// Logging for simulation and stimulation is enabled.
    /// </summary>
    SIMULATION_AND_STIMULATION
  }
}
