using System;
using System.Linq;
using System.Text;

using torneTec.TargetLink.DDAPI;

namespace torneTec.TargetLink.RteCodeGenerator
{
  internal class DefaultValueServer
  {
    private static DefaultValueServer singleInstance;


    #region Classes and structs

    /// <summary>
    /// Holds base type settings; BitSize is kept as a string.
    /// </summary>
    internal struct BaseTypeInfo
    {
      internal string Name { get; set; }
      internal string BitSize { get; set; }
      internal string Encoding { get; set; }
      internal string CodedType { get; set; }
      internal BaseTypeEnum DDBaseType { get; set; }
      internal string PlatformPackage { get; set; }
      internal string BaseTypePackage { get; set; }
    }

    /// <summary>The attribute DDPropertyNameForDefaultValueAttribute has to be used for accessors which
    /// shold be filled with a value from DD.
    /// 
    /// </summary>
    private class DDPropertyNameForDefaultValueAttribute : Common.PropertyItemAttribute
    {
      internal DDPropertyNameForDefaultValueAttribute(string propertyName)
        : base(propertyName, Common.PropertyItemVisibilityEnum.Private)
      {
      }
    }

    #endregion Classes and structs

    #region attributes starting with 'DD'

    /// <summary>The attributes with the attribute 'DD' can be set in the data dictionary (DD).
    /// 
    /// </summary>
    [DDPropertyNameForDefaultValue("StandardDdPathForStructuredTypedefs")]
    private string standardDdPathForStructuredTypedefs { get; set; } = "/Pool/Typedefs/IMPLICIT_STRUCT";

    internal string StandardDdPathForStructuredTypedefs
    {
      get { return standardDdPathForStructuredTypedefs; }
    }

    [DDPropertyNameForDefaultValue("VariableClassForExplicitIRV")]
    private string explicitIrvVariableClass { get; set; } = "/Pool/VariableClasses/AUTOSAR/EXPLICIT_IRV";

    internal string ExplicitIrvVariableClass
    {
      get { return explicitIrvVariableClass; }
    }

    [DDPropertyNameForDefaultValue("VariableClassForImplicitIRV")]
    private string implicitIrvVariableClass { get; set; } = "/Pool/VariableClasses/AUTOSAR/IMPLICIT_IRV";

    internal string ImplicitIrvVariableClass
    {
      get { return implicitIrvVariableClass; }
    }

    [DDPropertyNameForDefaultValue("VariableClassForDispExplicitIRV")]
    private string explicitDispIrvVariableClass { get; set; } = "/Pool/VariableClasses/AUTOSAR/DISP_EXPLICIT_IRV";

    internal string ExplicitDispIrvVariableClass
    {
      get { return explicitDispIrvVariableClass; }
    }

    [DDPropertyNameForDefaultValue("VariableClassForDispImplicitIRV")]
    private string implicitDispIrvVariableClass { get; set; } = "/Pool/VariableClasses/AUTOSAR/DISP_IMPLICIT_IRV";

    internal string ImplicitDispIrvVariableClass
    {
      get { return implicitDispIrvVariableClass; }
    }

    [DDPropertyNameForDefaultValue("VariableClassForPerInstanceMemory")]
    private string pimVariableClass { get; set; } = "/Pool/VariableClasses/AUTOSAR/PER_INSTANCE_MEMORY";

    internal string PimVariableClass
    {
      get { return pimVariableClass; }
    }

    [DDPropertyNameForDefaultValue("VariableClassForPrimitiveSharedCal")]
    private string sharedCalPrmVariableClass { get; set; } = "/Pool/VariableClasses/AUTOSAR/SHARED_CALPRM";

    /// <summary>The variable class for the <b>primitive</b> calibration parameter.
    /// 
    /// </summary>
    internal string SharedCalPrmVariableClass
    {
      get { return sharedCalPrmVariableClass; }
    }

    [DDPropertyNameForDefaultValue("VariableClassForCompositeSharedCal")]
    private string sharedCalPrmComponentVariableClass { get; set; } = "/Pool/VariableClasses/AUTOSAR/SHARED_CALPRM_COMPOSITE_TYPE";

    /// <summary>The variable class for the <b>composite</b> calibration parameter.
    /// 
    /// </summary>
    internal string SharedCalPrmComponentVariableClass
    {
      get { return sharedCalPrmComponentVariableClass; }
    }

    [DDPropertyNameForDefaultValue("DumpTraceFile")]
    private bool dumpTraceFile { get; set; } = false;

    [DDPropertyNameForDefaultValue("TraceFilePath")]
    private string traceFilePath { get; set; } = @".\Contoso_RteCodeGenTrace.log";

    [DDPropertyNameForDefaultValue("OmitDDMessages")]
    private string omitDDMessages { get; set; } = string.Empty;

    [DDPropertyNameForDefaultValue("FallbackDefaultFileName")]
    private string fallbackDefaultFileName { get; set; } = "DefaultFile.arxml";

    /// <summary>The property <i>TraceFile</i> is true than a trace log should be written and false than no
    /// trace log is generated.
    /// 
    /// </summary>
    internal bool DumpTraceFile
    {
      get { return dumpTraceFile; }
    }

    /// <summary>At this path all trace messages will be written to.
    /// 
    /// </summary>
    internal string TraceFilePath
    {
      get { return traceFilePath; }
    }

    /// <summary>You can buld a string of numbers representing the codes of messaages which should be
    /// ommitted. The numbers has to be separated by semicolon.
    /// 
    /// </summary>
    internal string OmitDDMessages
    {
      get { return omitDDMessages; }
    }

    /// <summary>
    /// The prefix for the fallback default arxml file
    /// </summary>
    internal string FallbackDefaultFileName
    {
      get { return fallbackDefaultFileName; }
    }

    #endregion attributes starting with 'DD'

    #region attributes starting with 'Lib'

    /// <summary>The attibutes starting with 'Lib' has to be not set with dd properties.
    /// 
    /// </summary>

    private string constantNameTemplate = "Const_{0}";

    private string defaultPackagePath = "/DefaultPackage";

    private string rteFramePoolModulePath = "/Pool/Modules/TLPredefinedModules/AUTOSAR/Rte_Frame";

    private string rteTypePoolModulePath = "/Pool/Modules/TLPredefinedModules/AUTOSAR/Rte_Type";

    /// <summary>The properties beginning with 'Lib' has to be set by the DefaultValueServer only.<br/>
    /// 
    /// And not to be set by the DD<br/>
    /// <br/>
    /// 
    /// </summary>
    internal string ConstantNameTemplate
    {
      get { return constantNameTemplate; }
    }

    internal string DefaultPackagePath
    {
      get { return defaultPackagePath; }
    }

    internal string RteFramePoolModulePath
    {
      get { return rteFramePoolModulePath; }
    }

    internal string RteTypePoolModulePath
    {
      get { return rteTypePoolModulePath; }
    }

    #endregion attributes starting with 'Lib'

    private DefaultValueServer()
    {
    }

    #region static interface methods

    /// <summary>The method creates the instance of the default value server.
    /// 
    /// </summary>
    internal static void Boot()
    {
      if (singleInstance == null)
      {
        singleInstance = new DefaultValueServer();
      }
    }

    internal static void Shutdown()
    {
      if (singleInstance != null)
      {
        singleInstance = null;
      }
    }

    /// <summary>Returns the instance of the default value server.<br/>
    /// <br/>
    /// 
    /// It is a singleton s. description of design patterns.<br/>
    /// <br/>
    /// 
    /// </summary>
    /// <returns>The instance of the default value server.</returns>
    internal static DefaultValueServer GetServer()
    {
      return singleInstance;
    }
    #endregion static interface methods
  }
}
