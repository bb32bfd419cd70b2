namespace torneTec.TargetLink.RteCodeGenerator
{
    /// <summary>
    /// This class contains code generation options of the RTE Code Generator.
    /// </summary>
    internal sealed class Options
    {
        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        private Options()
        {
            // Defaults used until the command line or the model overrides them.
            // ArgumentTargetSourceDirectory and ArgumentSubsystems are not set here and stay null.
            this.Trace = false;
            this.RteCalibrationSupport = RteCalibrationSupportEnum.INITIALIZED_RAM;
            this.RteDecimalConstants = true;
            this.RteEfficientVectorHandling = true;
            // Function optimization and memory mapping default to off. Messages 1432 and 1494
            // report them as disabled when the license named there is missing.
            this.RteFunctionOptimization = false;
            this.RteGenerateAllTasks = true;
            this.RteGeneratePlatformTypes = true;
            this.RteGenerateStdTypes = true;
            this.RteCodeGenerationMode = RteCoodeGenerationModeEnum.VENDOR_MODE;
            // RteLineBreakLimit and RteLoopUnrollThreshold are unsigned, so neither can hold a
            // negative value.
            this.RteLineBreakLimit = 100;
            this.RteLoopUnrollThreshold = 5;
            this.RteMeasurementSupport = false;
            this.RteMemoryMappingEnabled = false;
            this.RteOptimizationMode = RteOptimizationModeEnum.MEMORY;
            this.RteSimulationLogging = RteSimulationLoggingEnum.NONE;
            // True is the default, so unconnected ports are reported as warnings unless this is
            // switched off.
            this.RteTreatUnconnectedPortsAsWarning = true;
            this.RteWriteCalprmEnabled = false;
            this.RteCalprmIndexed = false;
            this.RteUseConstPointerForInArguments = true;
            this.RteUsePtr2ArrayBaseTypeForArguments = true;
            this.RteUsePtr2ArrayBaseTypeForReturnValues = true;
            this.RteTlStubGenerationMode = true;
            this.RteCompilerAbstractionEnabled = false;
            this.RteGenerateSwcTemplateFiles = false;
            this.RteVfbTrace = 0;

            this.RteEcuName = "TL_ECU";
            this.RteSystemName = "TargetLink Simulation RTE";
            this.RteEcuConfigurationName = "NONE";
            // The AUTOSAR version is held as text, not as a parsed number.
            this.AutosarVersion = "3.2.1";
            // Empty means no preferred frame function names are given. The property documents the
            // value as a comma-separated list.
            this.PreferredArFrameFunctionNames = string.Empty;
            this.RteAccessSharedCalParmsViaInstanceStruct = false;
            // Null until the caller supplies the dictionary path. ArgumentMessageFilePath is
            // derived from this value.
            this.ArgumentDataDictionaryFilePath = null;
            this.ArgumentDebugMode = false;
        }

        #endregion

        /// <summary>
        /// Holds the one program-wide options instance. It is null before Boot and after Shutdown.
        /// </summary>
        private static Options singleInstance = null;

        /// <summary>
        /// Creates the options only on the first call. Later calls keep the existing instance and
        /// all values set on it, so calling Boot again does not reset the options to their
        /// defaults.
        /// </summary>
        internal static void Boot()
        {
            if (singleInstance == null )
            {
                // initialize the options once to make them available program wide
                singleInstance = new Options();
            }
        }

        /// <summary>
        /// Drops the instance. Code that calls GetOptions afterwards receives null. A later Boot
        /// builds a fresh instance with the constructor defaults.
        /// </summary>
        internal static void Shutdown()
        {
            if ( singleInstance != null)
            {
                singleInstance = null;
            }
        }

        /// <summary>
        /// Returns null until Boot has run or after Shutdown. Callers that dereference the result,
        /// such as the assembly resolve handler, need Boot to have been called first.
        /// </summary>
        internal static Options GetOptions()
        {
            return singleInstance;
        }

        #region Properties

        /// <summary>
        /// Generate Java trace messages
        /// </summary>
        [Common.PropertyItem("Trace", Common.PropertyItemVisibilityEnum.Private)]
        internal bool Trace { get; set; }

        /// <summary>
        /// Calibration support method of the RTE.
        /// </summary>
        [Common.PropertyItem("RteCalibrationSupport", Common.PropertyItemVisibilityEnum.Private)]
        internal RteCalibrationSupportEnum RteCalibrationSupport { get; set; }
            
        /// <summary>
        /// The RTE Code Generator generates float constants suffixed by 'f' instead
        /// of 'F' in order to prevent the TL dictionary import to fail when additional
        /// information about constants is overwritten (i.e. min/max, comment, etc.)
        /// </summary>
        [Common.PropertyItem("RteDecimalConstants", Common.PropertyItemVisibilityEnum.Private)]
        internal bool RteDecimalConstants { get; set; }

        /// <summary>
        /// Efficient vector handling applied by the RTE code generator.
        /// </summary>
        [Common.PropertyItem("RteEfficientVectorHandling", Common.PropertyItemVisibilityEnum.Private)]
        internal bool RteEfficientVectorHandling { get; set; }

      
        /// <summary>
        /// Feature 'function optimization' enabled. This feature requires the license 'SD_RTE_FULL'. 
        /// </summary>
        [Common.PropertyItem("RteFunctionOptimization", Common.PropertyItemVisibilityEnum.Private)]
        internal bool RteFunctionOptimization { get; set; }
      
        /// <summary>
        /// All tasks shall be generated into RTE code. Runnable function for tasks which have no
        /// runnabled entities shall also be generated into RTE code.
        /// </summary>
        [Common.PropertyItem("RteGenerateAllTasks", Common.PropertyItemVisibilityEnum.Private)]
        internal bool RteGenerateAllTasks { get; set; }

        /// <summary>
        /// Generate platform type or not. Should be configured according to the target compiler's 
        /// behavior. Defaults value is true.If some user is using micro controller specific data type 
        /// and using this optins as false, then the compilation shall result in an error for 
        /// the unknown data types.
        /// </summary>
        [Common.PropertyItem("RteGeneratePlatformTypes", Common.PropertyItemVisibilityEnum.Private)]
        internal bool RteGeneratePlatformTypes { get; set; }
        
        /// <summary>
        /// Generate AUTOSAR standard type or not. Should be configured according to the target compiler's 
        /// behavior. Defaults value is true. If some user is using micro controller specific data type 
        /// and using this optins as false, then the compilation shall result in an error for 
        /// the unknown data types.
        /// </summary>
        [Common.PropertyItem("RteGenerateStdTypes", Common.PropertyItemVisibilityEnum.Private)]
        internal bool RteGenerateStdTypes { get; set; }

        /// <summary>
        /// AUTOSAR vendor mode or ANSI C mode which the RTE code shall apply.
        /// </summary>
        [Common.PropertyItem("RteCodeGenerationMode", Common.PropertyItemVisibilityEnum.Public)]
        internal RteCoodeGenerationModeEnum RteCodeGenerationMode { get; set; }

        /// <summary>
        /// Maximum number of characters per line when generating RTE code. (Not yet supported.)
        /// </summary>
        [Common.PropertyItem("RteLineBreakLimit", Common.PropertyItemVisibilityEnum.Private)]
        internal uint   RteLineBreakLimit { get; set; }

        /// <summary>
        /// Threshold value to apply loop closing when generating RTE code.
        /// </summary>
        [Common.PropertyItem("RteLoopUnrollThreshold", Common.PropertyItemVisibilityEnum.Private)]
        internal uint   RteLoopUnrollThreshold { get; set; }

        /// <summary>
        /// Apply measurement support for the created RTE code.
        /// </summary>
        [Common.PropertyItem("RteMeasurementSupport", Common.PropertyItemVisibilityEnum.Private)]
        internal bool   RteMeasurementSupport { get; set; }

        /// <summary>
        /// Enable/disable memory mapping.
        /// </summary>
        [Common.PropertyItem("RteMemoryMappingEnabled", Common.PropertyItemVisibilityEnum.Private)]
        internal bool RteMemoryMappingEnabled { get; set; }

        /// <summary>
        /// Optimizing mode which the RTE code shall apply.
        /// </summary>
        [Common.PropertyItem("RteOptimizationMode", Common.PropertyItemVisibilityEnum.Public)]
        internal RteOptimizationModeEnum RteOptimizationMode { get; set; }

        /// <summary>
        /// RTE generated code shall be logging the simulation process by creating trace messages.
        /// </summary>
        [Common.PropertyItem("RteSimulationLogging", Common.PropertyItemVisibilityEnum.Private)]
        internal RteSimulationLoggingEnum RteSimulationLogging { get; set; }

        /// <summary>
        /// All unconnected provided interfaces of a local component shall be handled as error. 
        /// By default, they are handled as warnings by the RTE Generator.
        /// </summary>
        [Common.PropertyItem("RteTreatUnconnectedPortsAsWarning", Common.PropertyItemVisibilityEnum.Private)]
        internal bool RteTreatUnconnectedPortsAsWarning { get; set; }

        /// <summary>
        /// Force in argument pointers to be part of RTE API
        /// </summary>
        [Common.PropertyItem("RteUseConstPointerForInArguments", Common.PropertyItemVisibilityEnum.Public)]
        internal bool   RteUseConstPointerForInArguments { get; set; }

        /// <summary>
        /// UsePtr2ArrayBaseTypeForArguments, force array argument for function calls 
        /// to be ONLY array pointers instead of passing values of arrays allowing 
        /// passing multidimensional arrays to functions directly.
        /// </summary>
        [Common.PropertyItem("RteUsePtr2ArrayBaseTypeForArguments", Common.PropertyItemVisibilityEnum.Public)]
        internal bool   RteUsePtr2ArrayBaseTypeForArguments { get; set; }

        /// <summary>
        /// UsePtr2ArrayBaseTypeForReturnValues force array return value for function calls 
        /// to be ONLY array pointers instead of passing values of arrays allowing 
        /// passing multidimensional arrays to functions directly.
        /// </summary>
        [Common.PropertyItem("RteUsePtr2ArrayBaseTypeForReturnValues", Common.PropertyItemVisibilityEnum.Public)]
        internal bool RteUsePtr2ArrayBaseTypeForReturnValues { get; set; }

        /// <summary>
        /// Virtual function bus trace messages. Two levels supported.
        /// 1. ERROR,
        /// 2. WARNING
        /// </summary>
        [Common.PropertyItem("RteVfbTrace", Common.PropertyItemVisibilityEnum.Private)]
        internal uint   RteVfbTrace { get; set; }

        /// <summary>
        /// ECU name to specify unique RTE run time environment for VFB through
        /// ECUC ECU configuration.
        /// </summary>
        [Common.PropertyItem("RteEcuName", Common.PropertyItemVisibilityEnum.Public)]
        internal string RteEcuName { get; set; }

        /// <summary>
        /// File name to parse the component and package description.
        /// </summary>
        [Common.PropertyItem("RteSystemName", Common.PropertyItemVisibilityEnum.Public)]
        internal string RteSystemName { get; set; }

        /// <summary>
        /// RTE configuration ECUC parameter.
        /// </summary>
        [Common.PropertyItem("RteEcuConfigurationName", Common.PropertyItemVisibilityEnum.Public)]
        internal string RteEcuConfigurationName { get; set; }
               
        /// <summary>
        /// When active, code stubs will be generated for unconnected ports and port decorators 
        /// will be translated as aliases of the stub code. Applicable only for C-function and TL-Stub 
        /// swc implementation.
        /// </summary>
        [Common.PropertyItem("RteTlStubGenerationMode", Common.PropertyItemVisibilityEnum.Private)]
        internal bool RteTlStubGenerationMode { get; set; }

        /// <summary>
        /// Enable/disable compiler abstraction.
        /// </summary>
        [Common.PropertyItem("RteCompilerAbstractionEnabled", Common.PropertyItemVisibilityEnum.Public)]
        internal bool RteCompilerAbstractionEnabled { get; set; }

        /// <summary>
        /// RTE option to export template file for ASCET-MD.
        /// </summary>
        [Common.PropertyItem("RteGenerateSwcTemplateFiles", Common.PropertyItemVisibilityEnum.Private)]
        internal bool RteGenerateSwcTemplateFiles { get; set; }

        /// <summary>
        /// Write calibration parameter file option.
        /// </summary>
        [Common.PropertyItem("RteWriteCalprmEnabled", Common.PropertyItemVisibilityEnum.Private)]
        internal bool RteWriteCalprmEnabled { get; set; }

        /// <summary>
        /// RTE option to indicate if calibration parameter data shall be written with indexes.
        /// </summary>
        [Common.PropertyItem("RteCalprmIndexed", Common.PropertyItemVisibilityEnum.Private)]
        internal bool RteCalprmIndexed { get; set; }

        /// <summary>
        /// Comma separated VFB ARFrame Function names.
        /// </summary>
        [Common.PropertyItem("PreferredArFrameFunctionNames", Common.PropertyItemVisibilityEnum.Private)]
        internal string PreferredArFrameFunctionNames { get; set; }

        /// <summary>
        /// Access shared calibration parameters via instance struct.
        /// </summary>
        [Common.PropertyItem("RteAccessSharedCalParmsViaInstanceStruct", Common.PropertyItemVisibilityEnum.Private)]
        internal bool RteAccessSharedCalParmsViaInstanceStruct { get; set;  }
        #endregion

        /// <summary>
        /// The file path of the data to read ad parse.
        /// </summary>
        internal string ArgumentDataDictionaryFilePath { get; set; }

        /// <summary>
        /// The message file path.
        /// </summary>
        internal string ArgumentMessageFilePath
        {
            // Derived on every read from the dictionary path and the target directory, so it
            // follows later changes to either of them. Example: dictionary "C:\dd\model.dd" and
            // target "C:\out" give "C:\out\model.xml".
            get
            {
                // ArgumentTargetSourceDirectory is not set by the constructor. Path.Combine throws
                // ArgumentNullException if it is still null when this getter is read.
                string messageFilePath;

                // the message file name is built as the dictionary file name (without file extension) plus file extension '.xml'
                string fileName = System.IO.Path.GetFileNameWithoutExtension(this.ArgumentDataDictionaryFilePath) + ".xml";
                // the message file is written to the target source directory
                messageFilePath = System.IO.Path.Combine(this.ArgumentTargetSourceDirectory, fileName);
                // If ArgumentDataDictionaryFilePath is null, the file name part is just ".xml".
                // GetFileNameWithoutExtension returns null, and concatenating null yields the
                // suffix alone.
                return messageFilePath;
            }
        }

        /// <summary>
        /// Is generating of a debug assembly requested?
        /// </summary>
        internal bool ArgumentDebugMode { get; set; }

        /// <summary>
        /// The target source directory.
        /// </summary>
        internal string ArgumentTargetSourceDirectory { get; set; }

        /// <summary>
        /// The subsystem to be generated.
        /// </summary>
        internal string[] ArgumentSubsystems { get; set; }

        /// <summary>
        /// The AUTOSAR version.
        /// </summary>
        internal string AutosarVersion { get; set; }
    }
}
