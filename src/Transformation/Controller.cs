/*
 * Drives one generation run over a data dictionary and the global Options. Prepare must come
 * first: it opens and connects the dictionary, synchronizes settings, and creates the RTE view
 * root and the builder. TranslateDDIntoRteView then fills that view from the subsystems named in
 * the options, and it records the frame-variables file name. GenerateRteFiles hands the view and
 * the options, rendered as strings, to the C code generator. It passes SubmitMessage and
 * MessageEncodeParameterLinkInfo as callbacks, then registers each produced file with
 * MessageServer.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

using torneTec.SystemDesk.Components.RteView.RteViewEntities;
using torneTec.SystemDesk.Components.TLView.Internal.TlViewToCCode;
using torneTec.TargetLink.DDAPI;
using torneTec.TargetLink.RteCodeGenerator.Messages;

namespace torneTec.TargetLink.RteCodeGenerator.Transformation
{
  internal sealed class Controller
  {
    #region Variables

    /// <summary>
    /// Stays empty unless TranslateDDIntoRteView gets a name back. RegisterGeneratedFiles reads it
    /// to add the frame-variables .h and .c files.
    /// </summary>
    private string rteFrameVariablesFileName = string.Empty;

    #endregion Variables

    #region Constructor

    /// <summary>
    /// The constructor is used to initialize the class instance at first.
    /// 
    /// </summary>
    internal Controller()
    {
    }

    #endregion Constructor

    #region Properties

    /// <summary>
    /// Fetches the global options on every access; nothing is cached here.
    /// </summary>
    private Options Options
    {
      get
      {
        return Options.GetOptions();
      }
    }

    /// <summary>
    /// Gets the dd server instance.
    /// 
    /// </summary>
    private DDServer DDServer
    {
      get
      {
        return DDServer.GetServer();
      }
    }

    /// <summary>
    /// Null until Prepare succeeds. GenerateRteFiles checks this before doing any work.
    /// </summary>
    private RteViewRoot RteViewRoot { get; set; }

    private RteViewBuilder Transformator { get; set; }

    #endregion Properties

    #region Methods
    /// <summary>
    /// With this method it is possible to instantiate the RTE view object model. 
    /// 
    /// </summary>
    internal bool Prepare()
    {
      // Each failure submits an error message and returns false before any view object exists, so
      // the later steps must not be called.
      if (this.DDServer.Open(this.Options.ArgumentDataDictionaryFilePath) == false)
      {
        new DataDictionaryNotFoundErrorMessage(this.Options.ArgumentDataDictionaryFilePath).Submit();
        return false;
      }

      if (this.DDServer.ConnectToDataDictionary() == false)
      {
        new DataDictionaryNotConnectedErrorMessage(this.Options.ArgumentDataDictionaryFilePath).Submit();
        return false;
      }
      // Runs only after a successful connection and before Options is read below, so any values
      // that synchronization changes are the ones copied into the view.
      DDServer.GetServer().SynchronizeOptions();
      DDServer.GetServer().SynchronizeDefaultValues();
      this.RteViewRoot = new RteViewRoot();
      this.RteViewRoot.Ecu = new RteEcu(this.Options.RteEcuName);
      // Converts by numeric value between two enum types, so their members must share the same
      // underlying numbers.
      this.RteViewRoot.CalibrationSupport = (torneTec.SystemDesk.Components.RteView.RteViewEntities.RteCalibrationSupportEnum)this.Options.RteCalibrationSupport;
      this.RteViewRoot.MeasurementSupportEnabled = this.Options.RteMeasurementSupport;

      this.RteViewRoot.SystemName = this.Options.RteSystemName;
      this.RteViewRoot.EcuConfigurationName = this.Options.RteEcuConfigurationName;

      this.Transformator = new RteViewBuilder(RteViewRoot);

      return true;
    }

    internal bool TranslateDDIntoRteView()
    {
      // Without a subsystems node, nothing is translated and the call reports failure.
      DDObject subsystems = DDServer.Subsystems;
      if (subsystems == null)
      {
        return false;
      }

      List<Subsystem> tlSubsystemList = new List<Subsystem>();

      foreach (string subsystemPath in Options.ArgumentSubsystems)
      {
        var dsddSubsystem = subsystems.GetChildByPath(subsystemPath, false);

        if (dsddSubsystem == null)
        {
          // Stops at the first path not found; subsystems collected so far are discarded
          // untranslated. An empty subsystem list skips everything below and still returns true.
          return false;
        }

        tlSubsystemList.Add(new Subsystem(dsddSubsystem.Handle));
      }

      if (tlSubsystemList.Count > 0)
      {
        // Only the first subsystem supplies the base types and the target options.
        this.Transformator.DemandRteBaseTypes(tlSubsystemList[0]);
        ushort subsystemInfoCreatorOptionsLength = 0;
        // Example: the base directory "C:\Tools\RteCodeGenerator\Bin\" becomes "C:\Tools\" after
        // the replacement, and GetDirectoryName then gives "C:\Tools".
        var matlabRoot = Path.GetDirectoryName(AppDomain.CurrentDomain.BaseDirectory.Replace(@"RteCodeGenerator\Bin\", string.Empty));
        var subsystemInfoCreatorOptions = tlSubsystemList[0].GetSubsystemInfoCreatorOptions(ref subsystemInfoCreatorOptionsLength);
        if (subsystemInfoCreatorOptions != null)
        {

          string targetDirectory = null;
          subsystemInfoCreatorOptions.GetProperty("TargetDir", ref targetDirectory);

          // Builds, for example, "C:\Tools\Matlab\tl\<TargetDir>\TargetConfig.xml". If that file
          // does not exist, TargetConfigurationFile is left unset; the fixed default is used only
          // when there are no creator options.
          string targetConfigFile = matlabRoot + @"\Matlab\tl\" + targetDirectory + @"\TargetConfig.xml";
          if (File.Exists(targetConfigFile))
          {
            RteViewRoot.TargetConfigurationFile = targetConfigFile;
          }
        }

        else
        {
          RteViewRoot.TargetConfigurationFile = Path.Combine(matlabRoot, @"Matlab\tl\SrcFiles\I86\MSVC\TargetConfig.xml");
        }

        // Components of every subsystem are translated before TranslateTasks runs once. The
        // per-subsystem unused ports, types and includes follow after that.
        foreach (Subsystem tlSubsystem in tlSubsystemList)
        {
          this.Transformator.TranslateSubsystemComponents(tlSubsystem);
        }

        this.Transformator.TranslateTasks();

        foreach (Subsystem tlSubsystem in tlSubsystemList)
        {
          this.Transformator.TranslateSubsystemUnusedModeReceiverPorts(tlSubsystem);

          this.Transformator.TranslateSubsystemUnusedDataTypes(tlSubsystem);

          this.Transformator.TranslateSubsystemCustomIncludes(tlSubsystem);
        }

        this.Transformator.TranslateProvidedClientServerPorts(Options.PreferredArFrameFunctionNames);

        // An empty result means no include is added and RegisterGeneratedFiles adds no
        // frame-variables files.
        this.rteFrameVariablesFileName = this.Transformator.WriteRteFrameVariablesFiles(this.Options.ArgumentTargetSourceDirectory, "RteFrameVariables");

        if (!String.IsNullOrEmpty(this.rteFrameVariablesFileName))
        {
          this.RteViewRoot.Ecu.AddUserIncludeFile(rteFrameVariablesFileName + ".h");
        }
      }

      return true;
    }

    internal bool GenerateRteFiles()
    {
      // Also catches calls made without a successful Prepare.
      if (RteViewRoot == null || RteViewRoot.Ecu == null)
      {
        return false;
      }

      Dictionary<string, string> rteCodeGenOptions = new Dictionary<string, string>();
      // Booleans become "True"/"False" and enum values become their member names; AutosarVersion
      // is passed through as-is. Each key is added once, because Add throws on a duplicate key.
      rteCodeGenOptions.Add("RteFunctionOptimization", Options.RteFunctionOptimization.ToString());
      rteCodeGenOptions.Add("RteGenerationMode", Options.RteCodeGenerationMode.ToString());
      rteCodeGenOptions.Add("RteGeneratePlatformTypes", Options.RteGeneratePlatformTypes.ToString());
      rteCodeGenOptions.Add("RteGenerateStdTypes", Options.RteGenerateStdTypes.ToString());
      rteCodeGenOptions.Add("RteUseConstPointerForInArguments", Options.RteUseConstPointerForInArguments.ToString());
      rteCodeGenOptions.Add("RteGenerateAllTasks", Options.RteGenerateAllTasks.ToString());
      rteCodeGenOptions.Add("RteUsePtr2ArrayBaseTypeForArguments", Options.RteUsePtr2ArrayBaseTypeForArguments.ToString());
      rteCodeGenOptions.Add("RteUsePtr2ArrayBaseTypeForReturnValues", Options.RteUsePtr2ArrayBaseTypeForReturnValues.ToString());
      rteCodeGenOptions.Add("RteTreatUnconnectedPortsAsWarning", Options.RteTreatUnconnectedPortsAsWarning.ToString());
      rteCodeGenOptions.Add("RteSimulationLogging", Options.RteSimulationLogging.ToString());
      rteCodeGenOptions.Add("RteVfbTrace", Options.RteVfbTrace.ToString());
      rteCodeGenOptions.Add("RteAutosarVersion", Options.AutosarVersion);
      rteCodeGenOptions.Add("RteTlStubGenerationMode", Options.RteTlStubGenerationMode.ToString());
      rteCodeGenOptions.Add("RteCompilerAbstractionEnabled", Options.RteCompilerAbstractionEnabled.ToString());
      rteCodeGenOptions.Add("RteGenerateSwcTemplateFiles", Options.RteGenerateSwcTemplateFiles.ToString());
      rteCodeGenOptions.Add("RteAccessSharedCalParmsViaInstanceStruct", Options.RteAccessSharedCalParmsViaInstanceStruct.ToString());
      rteCodeGenOptions.Add("RteWriteCalprmEnabled", Options.RteWriteCalprmEnabled.ToString());
      rteCodeGenOptions.Add("RteCalprmIndexed", Options.RteCalprmIndexed.ToString());

      string[] generatedFileNames;

      // The generator reports its messages through SubmitMessage and turns object links into text
      // through MessageEncodeParameterLinkInfo. generatedFileNames is read only when generation
      // succeeded.
      bool isSuccessful = TlViewToCCodeController.RteViewToCCode(RteViewRoot, rteCodeGenOptions, Options.ArgumentTargetSourceDirectory, SubmitMessage, MessageEncodeParameterLinkInfo, out generatedFileNames);

      if (isSuccessful)
      {
        Diagnostic.Service.Trace("Code was generated to " + Options.ArgumentTargetSourceDirectory);

        RegisterGeneratedFiles(generatedFileNames);

        return true;
      }
      else
      {
        Diagnostic.Service.Trace("Code was NOT generated");
        return false;
      }
    }

    /// <summary>
    /// Headers, "Rte.c" and Rte_&lt;type&gt;.c files that match a component are marked as not
    /// additional; any other file is marked additional. Example: "Rte_Wiper.c" with a component
    /// whose SwcTypeName is "Wiper" is not additional. Note that Replace removes every "Rte_" in
    /// the name, not only the prefix.
    /// </summary>
    private void RegisterGeneratedFiles(string[] generatedFileNames)
    {
      foreach (string generatedFileName in generatedFileNames)
      {
        string fileName = Path.GetFileName(generatedFileName);
        string fileNameWithoutExtension = Path.GetFileNameWithoutExtension(generatedFileName);

        if (fileName.EndsWith(".h"))
        {
          MessageServer.Service.AddFile(fileName, Options.ArgumentTargetSourceDirectory, false);
        }
        else if (fileName == "Rte.c" || RteViewRoot.Ecu.SoftwareComponents.Any(c => c.SwcTypeName == fileNameWithoutExtension.Replace("Rte_", string.Empty)))
        {
          MessageServer.Service.AddFile(fileName, Options.ArgumentTargetSourceDirectory, false);
        }
        else
        {
          MessageServer.Service.AddFile(fileName, Options.ArgumentTargetSourceDirectory, true);
        }
      }

      // Both frame-variables files are registered as additional, next to the generated files in
      // the target directory.
      if (!String.IsNullOrEmpty(rteFrameVariablesFileName))
      {
        MessageServer.Service.AddFile(rteFrameVariablesFileName + ".h", Options.ArgumentTargetSourceDirectory, true);
        MessageServer.Service.AddFile(rteFrameVariablesFileName + ".c", Options.ArgumentTargetSourceDirectory, true);
      }
    }

    /// <summary>
    /// Fills the message template looked up by code and then routes the message by severity. It
    /// returns the message it was given unchanged.
    /// </summary>
    private torneTec.SystemDesk.Components.TLView.ExportedTypes.Messages.IMessage SubmitMessage(torneTec.SystemDesk.Components.TLView.ExportedTypes.Messages.BaseMessage systemDeskMessage)
    {
      string messageText = RteMessages.GetRteMessageText(systemDeskMessage.MessageCode);

      if (systemDeskMessage.Parameters != null)
      {
        int parameterIndex = 1;
        // Replacement goes through a match evaluator, so "$" in a parameter value is inserted
        // literally instead of being read as a substitution pattern. Example: "Port %1 of %2" with
        // parameters "P" and 3 gives "Port P of 3".
        foreach (var parameter in systemDeskMessage.Parameters)
        {
          var parameterText = "<unknown>";
          if (parameter.ParameterType == torneTec.SystemDesk.Components.TLView.ExportedTypes.Messages.ParameterType.ObjectReference)
          {
            parameterText = parameter.LinkInfo;
          }
          if (parameter.ParameterType == torneTec.SystemDesk.Components.TLView.ExportedTypes.Messages.ParameterType.ConstantValue)
          {
            parameterText = parameter.Value.ToString(); ;
          }

          // Placeholders are numbered from 1, in parameter order; "%1" does not match the start of
          // "%10". Parameter types other than these two become "<unknown>".
          messageText = Regex.Replace(messageText, "%" + parameterIndex.ToString() + "(?![0-9])", match => parameterText);
          parameterIndex++;
        }
      }

      // Warnings and errors are submitted as messages, while any other severity only reaches the
      // trace file.
      switch (systemDeskMessage.Severity)
      {
        case torneTec.SystemDesk.Components.TLView.ExportedTypes.Messages.Severity.Warning:
          new InnerGeneralRteCodeGenerationWarning(systemDeskMessage.MessageCode.ToString(), messageText).Submit();
          break;

        case torneTec.SystemDesk.Components.TLView.ExportedTypes.Messages.Severity.Error:
          new InnerGeneralRteCodeGenerationError(systemDeskMessage.MessageCode.ToString(), messageText).Submit();
          break;

        default:
          Diagnostic.Service.Trace($"Inner Rte message [{systemDeskMessage.MessageCode}] {messageText}");
          break;
      }

      return systemDeskMessage;
    }

    /// <summary>
    /// Objects that are not DDObject yield an empty string. A DDObject becomes an HTML anchor: the
    /// href is a matlab: command selecting its normalized path, and the link text is its name.
    /// </summary>
    private string MessageEncodeParameterLinkInfo(string linkType, object linkedSystemDeskEntity)
    {
      var ddobj = linkedSystemDeskEntity as DDObject;
      if (ddobj == null)
      {
        return string.Empty;
      }

      return $"<a href = \"matlab:dsddman('Select', '{ddobj.NormalizedPath}')\">{ddobj.Name}</a>";
    }


    #endregion Methods
  }
}
