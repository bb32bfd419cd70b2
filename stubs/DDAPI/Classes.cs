// Stand-in for torneTec.TargetLink.DDAPI: the typed DD classes. Each wraps a loaded object whose
// element name is the class name; the members follow the rule stated at DDObject in
// DataDictionary.cs (GetX → property X, GetXRefTarget → reference in property XRef, GetXs → child Xs).
namespace torneTec.TargetLink.DDAPI
{
  using System.Collections.Generic;
  using System.Globalization;
  using System.Linq;

  #region Root, pool, subsystems, modules

  public class DDRoot : DDObject
  {
    public Pool GetPool(ref ushort errorCode) => Child<Pool>("Pool", out errorCode);
    public DDObject GetSubsystems(ref ushort errorCode) => Child<DDObject>("Subsystems", out errorCode);
  }

  public class Pool : DDObject
  {
    public Autosar GetAutosar(ref ushort errorCode) => Child<Autosar>("Autosar", out errorCode);
  }

  public class Autosar : DDObject
  {
    public ushort GetConfigAutosarVersion(ref string version) => Value("ConfigAutosarVersion", ref version);
  }

  public class Subsystem : DDObject
  {
    internal Subsystem() { }
    public Subsystem(uint handle) => ConnectToDDObject(handle);
    public Autosar GetAutosar(ref ushort errorCode) => Child<Autosar>("Autosar", out errorCode);
    public string GetObjectKindID() => Node?.Kind ?? string.Empty;

    /// <summary>The properties of the child "SubsystemInfoCreatorOptions" (null when absent); length = their number.</summary>
    public PropertyValueList GetSubsystemInfoCreatorOptions(ref ushort length)
    {
      DDObject options = Child<DDObject>("SubsystemInfoCreatorOptions", out _);
      length = (ushort)(options?.Node.Properties.Count ?? 0);
      return options == null ? null : new PropertyValueList(options.Handle);
    }
  }

  public class Module : DDObject
  {
    public Module() { }
    public DDObject GetDependencies(ref ushort errorCode) => Child<DDObject>("Dependencies", out errorCode);
    public DDObject GetIncludedFiles(out ushort errorCode) => Child<DDObject>("IncludedFiles", out errorCode);
    public Module GetModuleInfoPoolRefTarget(out ushort errorCode) => Target<Module>("ModuleInfoPoolRef", out errorCode);
  }

  public class FileInfo : DDObject
  {
    public ushort GetFileName(out string value) => ValueOut("FileName", out value);
    public ushort GetFileType(ref FileTypeEnum fileType) => Value("FileType", ref fileType);
  }

  public class IncludedCodeFile : DDObject
  {
    public Module GetModuleRefTarget(out ushort errorCode) => Target<Module>("ModuleRef", out errorCode);
  }

  #endregion

  #region Functions

  public class Function : DDObject
  {
    public InterfaceVariable GetReturnValueTarget(out ushort errorCode) => Target<InterfaceVariable>("ReturnValue", out errorCode);
  }

  public class FunctionInstance : DDObject
  {
    public DDObject GetCallers(out ushort errorCode) => Child<DDObject>("Callers", out errorCode);
    public DDObject GetSubfunctions(out ushort errorCode) => Child<DDObject>("Subfunctions", out errorCode);

    /// <summary>Resolves the reference held in property <paramref name="propertyName"/> of the child "Callers".</summary>
    public FunctionInstance GetCallerInstanceRefTarget(string propertyName, out ushort errorCode) =>
      GetCallers(out errorCode)?.Target<FunctionInstance>(propertyName, out errorCode);
  }

  public class Subfunction : DDObject { }

  public class InterfaceVariable : DDObject
  {
    public Typedef GetTypeTarget(out ushort errorCode) => Target<Typedef>("Type", out errorCode);
    public Variable GetVariableTarget(out ushort errorCode) => Target<Variable>("Variable", out errorCode);
  }

  #endregion

  #region Types, scalings, units, variables

  public class Typedef : DDObject
  {
    internal Typedef() { }
    public Typedef(uint handle) => ConnectToDDObject(handle);
    public Typedef(string path, out ushort errorCode) => errorCode = ConnectToDDObject(path);
    public ushort GetBaseType(out BaseTypeEnum baseType) => ValueOut("BaseType", out baseType);
    public DDObject GetComponents(out ushort errorCode) => Child<DDObject>("Components", out errorCode);
    public Scaling GetConstraintsScalingRefTarget(out ushort errorCode) => Target<Scaling>("ConstraintsScalingRef", out errorCode);
    public ushort GetCreateTypedef(out bool value) => ValueOut("CreateTypedef", out value);
    public ushort GetInvalidValue(ref double value) => Value("InvalidValue", ref value);
    public ushort GetIsBaseType(out bool value) => ValueOut("IsBaseType", out value);
  }

  public class TypedefComponent : DDObject
  {
    public Typedef GetTypeTarget(out ushort errorCode) => Target<Typedef>("Type", out errorCode);
    public ushort GetWidth(out uint[] widths) => ValueOut("Width", out widths);
  }

  public class ApplicationDataType : DDObject
  {
    public ushort GetApplicationDataTypeKind(out ApplicationDataTypeKindEnum kind) => ValueOut("ApplicationDataTypeKind", out kind);
    public ApplicationDataType GetApplicationDataTypeRefTarget(out ushort errorCode) => Target<ApplicationDataType>("ApplicationDataTypeRef", out errorCode);
    public DDObject GetComponents(out ushort errorCode) => Child<DDObject>("Components", out errorCode);
    public Scaling GetScalingRefTarget(out ushort errorCode) => Target<Scaling>("ScalingRef", out errorCode);
    public ushort GetWidth(out uint[] widths) => ValueOut("Width", out widths);
  }

  public class ApplicationDataTypeComponent : DDObject
  {
    public ApplicationDataType GetApplicationDataTypeRefTarget(out ushort errorCode) => Target<ApplicationDataType>("ApplicationDataTypeRef", out errorCode);
  }

  public class Scaling : DDObject
  {
    public ushort GetConversionStrings(ref List<string> strings) => Value("ConversionStrings", ref strings);
    public ushort GetConversionTable(ref double[,] table) => Value("ConversionTable", ref table);
    public ushort GetDefaultValue(ref string value) => Value("DefaultValue", ref value);
    public ushort GetLSB(out double value) => ValueOut("LSB", out value);
    public ushort GetLinearMax(ref double value) => Value("LinearMax", ref value);
    public ushort GetLinearMin(ref double value) => Value("LinearMin", ref value);
    public ushort GetOffset(out double value) => ValueOut("Offset", out value);
    public Unit GetUnitRefTarget(ref ushort errorCode) => Target<Unit>("UnitRef", out errorCode);
  }

  public class Unit : DDObject
  {
    public ushort GetSI_Exponents(ref int[] exponents) => Value("SI_Exponents", ref exponents);
    public ushort GetUnitType(ref UnitTypeEnum unitType) => Value("UnitType", ref unitType);
  }

  public class Variable : DDObject
  {
    public ApplicationDataType GetApplicationDataTypeRefTarget(out ushort errorCode) => Target<ApplicationDataType>("ApplicationDataTypeRef", out errorCode);
    public ushort GetMax(ref double value, ushort variant) => Value("Max", ref value, variant);
    public ushort GetMin(ref double value, ushort variant) => Value("Min", ref value, variant);
    public Variable GetPoolRefTarget(out ushort errorCode) => Target<Variable>("PoolRef", out errorCode);
    public Scaling GetScalingTarget(out ushort errorCode, ushort variant) => Target<Scaling>("Scaling", out errorCode, 0, variant);
    public Typedef GetTypeTarget(out ushort errorCode, ushort variant) => Target<Typedef>("Type", out errorCode, 0, variant);

    /// <summary>Value as a matrix; a scalar or vector reads as one row.</summary>
    public ushort GetValue(out double[,] values, ushort variant = 0) => ValueOut("Value", out values, variant);

    /// <summary>Value as a vector; fails for a matrix with several rows.</summary>
    public ushort GetValue(out double[] values, ushort variant) => ValueOut("Value", out values, variant);

    public ushort GetWidth(out uint[] widths, ushort variant) => ValueOut("Width", out widths, variant);
    public ushort SetType(string typedefPath) => WriteReference("Type", typedefPath, typeof(Typedef));
    public ushort SetWidth(uint[] widths) => Write("Width", widths == null ? null : string.Join(" ", widths.Select(w => w.ToString(CultureInfo.InvariantCulture))));

    /// <summary>Returns the child "Components", creating it when it is missing.</summary>
    public DDObject AddComponents(out ushort errorCode) =>
      Child<DDObject>("Components", out errorCode) ?? Wrap<DDObject>(DDNode.Add(Node, nameof(DDObject), "Components", out errorCode));

    /// <summary>
    /// Adds a Variable named <paramref name="componentName"/> to the child <paramref name="containerName"/>;
    /// <paramref name="createContainer"/> creates that child when it is missing.
    /// </summary>
    public Variable AddComponent(string containerName, string componentName, out ushort errorCode, bool createContainer)
    {
      DDObject container = Child<DDObject>(containerName, out errorCode);
      if (container == null && createContainer && errorCode == DDStatus.NotFound)
        container = Wrap<DDObject>(DDNode.Add(Node, nameof(DDObject), containerName, out errorCode));
      return container == null ? null : Wrap<Variable>(DDNode.Add(container.Node, nameof(Variable), componentName, out errorCode));
    }
  }

  #endregion

  #region Components, runnables, events, exclusive areas

  public class SoftwareComponent : DDObject
  {
    public DDObject GetExclusiveAreas(ref ushort errorCode) => Child<DDObject>("ExclusiveAreas", out errorCode);
    public DDObject GetRteEvents(ref ushort errorCode) => Child<DDObject>("RteEvents", out errorCode);
    public DDObject GetRunnables(ref ushort errorCode) => Child<DDObject>("Runnables", out errorCode);
    public ushort GetSupportsMultipleInstantiation(ref bool value) => Value("SupportsMultipleInstantiation", ref value);
  }

  public class ExclusiveArea : DDObject { }

  public class Runnable : DDObject
  {
    public DDObject GetAsynchronousServerCallPoints(ref ushort errorCode) => Child<DDObject>("AsynchronousServerCallPoints", out errorCode);
    public DDObject GetAsynchronousServerCallResultPoints(ref ushort errorCode) => Child<DDObject>("AsynchronousServerCallResultPoints", out errorCode);
    public DDObject GetCalPrmAccessPoints(ref ushort errorCode) => Child<DDObject>("CalPrmAccessPoints", out errorCode);
    public DDObject GetDataReadAccesses(ref ushort errorCode) => Child<DDObject>("DataReadAccesses", out errorCode);
    public DDObject GetDataReceivePoints(ref ushort errorCode) => Child<DDObject>("DataReceivePoints", out errorCode);
    public DDObject GetDataSendPoints(ref ushort errorCode) => Child<DDObject>("DataSendPoints", out errorCode);
    public DDObject GetDataWriteAccesses(ref ushort errorCode) => Child<DDObject>("DataWriteAccesses", out errorCode);
    public DDObject GetInterRunnableVariableReadAccesses(ref ushort errorCode) => Child<DDObject>("InterRunnableVariableReadAccesses", out errorCode);
    public DDObject GetInterRunnableVariableWriteAccesses(ref ushort errorCode) => Child<DDObject>("InterRunnableVariableWriteAccesses", out errorCode);
    public DDObject GetModeAccessPoints(ref ushort errorCode) => Child<DDObject>("ModeAccessPoints", out errorCode);
    public DDObject GetModeSwitchPoints(ref ushort errorCode) => Child<DDObject>("ModeSwitchPoints", out errorCode);
    public DDObject GetPerInstanceMemoryVariableAccesses(ref ushort errorCode) => Child<DDObject>("PerInstanceMemoryVariableAccesses", out errorCode);
    public DDObject GetSharedCalPrmVariableAccesses(ref ushort errorCode) => Child<DDObject>("SharedCalPrmVariableAccesses", out errorCode);
    public DDObject GetSynchronousServerCallPoints(ref ushort errorCode) => Child<DDObject>("SynchronousServerCallPoints", out errorCode);
    public DDObject GetWaitPoints(out ushort errorCode) => Child<DDObject>("WaitPoints", out errorCode);
    public ExclusiveArea GetCanEnterExclusiveAreaRefTarget(int index, out ushort errorCode) => Target<ExclusiveArea>("CanEnterExclusiveAreaRef", out errorCode, index);
    public ExclusiveArea GetRunsInExclusiveAreaRefTarget(int index, out ushort errorCode) => Target<ExclusiveArea>("RunsInExclusiveArea", out errorCode, index);
    public FunctionInstance GetFunctionInstanceRefTarget(out ushort errorCode) => Target<FunctionInstance>("FunctionInstanceRef", out errorCode);
    public ushort GetKind(out RunnableKindEnum kind) => ValueOut("Kind", out kind);
  }

  public class RteEvent : DDObject
  {
    public Operation GetOperationRefTarget(out ushort errorCode) => Target<Operation>("OperationRef", out errorCode);
    public Runnable GetRunnableRefTarget(ref ushort errorCode) => Target<Runnable>("RunnableRef", out errorCode);
    public ServerPort GetServerPortRefTarget(out ushort errorCode) => Target<ServerPort>("ServerPortRef", out errorCode);
  }

  public class WaitPoint : DDObject
  {
    public RteEvent GetRteEventRefTarget(out ushort errorCode) => Target<RteEvent>("RteEventRef", out errorCode);
  }

  #endregion

  #region Sender-receiver

  public class DataElement : DDObject
  {
    public ApplicationDataType GetApplicationDataTypeRefTarget(out ushort errorCode) => Target<ApplicationDataType>("ApplicationDataTypeRef", out errorCode);
    public ushort GetHandleInvalid(out HandleInvalidEnum value) => ValueOut("HandleInvalid", out value);
    public ushort GetIsQueued(out bool value) => ValueOut("IsQueued", out value);
    public ushort GetMax(ref double value) => Value("Max", ref value);
    public ushort GetMin(ref double value) => Value("Min", ref value);
    public Scaling GetScalingTarget(out ushort errorCode) => Target<Scaling>("Scaling", out errorCode);
    public Typedef GetTypeTarget(out ushort errorCode) => Target<Typedef>("Type", out errorCode);
    public ushort GetWidth(out uint[] widths) => ValueOut("Width", out widths);
  }

  public class SenderPort : DDObject
  {
    public List<uint> GetDataSenderComSpec(out ushort errorCode) => ComSpecs<DataSenderComSpec>(out errorCode);
    public List<uint> GetEventSenderComSpec(out ushort errorCode) => ComSpecs<EventSenderComSpec>(out errorCode);
    public ushort GetEnableTakeAddress(out bool value) => ValueOut("EnableTakeAddress", out value);
    public ushort GetIndirectAPI(out bool value) => ValueOut("IndirectAPI", out value);
  }

  public class ReceiverPort : DDObject
  {
    public List<uint> GetDataReceiverComSpec(out ushort errorCode) => ComSpecs<DataReceiverComSpec>(out errorCode);
    public List<uint> GetEventReceiverComSpec(out ushort errorCode) => ComSpecs<EventReceiverComSpec>(out errorCode);
    public ushort GetEnableTakeAddress(out bool value) => ValueOut("EnableTakeAddress", out value);
    public ushort GetIndirectAPI(out bool value) => ValueOut("IndirectAPI", out value);
  }

  public class DataSenderComSpec : DDObject
  {
    internal DataSenderComSpec() { }
    public DataSenderComSpec(uint handle) => ConnectToDDObject(handle);
    public Acknowledgement GetAcknowledgement(ref ushort errorCode) => Child<Acknowledgement>("Acknowledgement", out errorCode);
    public ushort GetCanInvalidate(ref bool value) => Value("CanInvalidate", ref value);
    public DataElement GetDataElementRefTarget(out ushort errorCode) => Target<DataElement>("DataElementRef", out errorCode);
  }

  public class EventSenderComSpec : DDObject
  {
    internal EventSenderComSpec() { }
    public EventSenderComSpec(uint handle) => ConnectToDDObject(handle);
    public Acknowledgement GetAcknowledgement(ref ushort errorCode) => Child<Acknowledgement>("Acknowledgement", out errorCode);
    public DataElement GetDataElementRefTarget(out ushort errorCode) => Target<DataElement>("DataElementRef", out errorCode);
  }

  public class DataReceiverComSpec : DDObject
  {
    internal DataReceiverComSpec() { }
    public DataReceiverComSpec(uint handle) => ConnectToDDObject(handle);
    public ushort GetAliveTimeout(ref double value) => Value("AliveTimeout", ref value);
    public DataElement GetDataElementRefTarget(out ushort errorCode) => Target<DataElement>("DataElementRef", out errorCode);
    public ushort GetEnableNeverReceived(ref bool value) => Value("EnableNeverReceived", ref value);
    public ushort GetHandleInvalid(ref HandleInvalidEnum value) => Value("HandleInvalid", ref value);
  }

  public class EventReceiverComSpec : DDObject
  {
    internal EventReceiverComSpec() { }
    public EventReceiverComSpec(uint handle) => ConnectToDDObject(handle);
    public DataElement GetDataElementRefTarget(out ushort errorCode) => Target<DataElement>("DataElementRef", out errorCode);
  }

  public class Acknowledgement : DDObject
  {
    public ushort GetTimeout(ref double timeout) => Value("Timeout", ref timeout);
  }

  public class DataReadAccess : DDObject
  {
    public DataElement GetDataElementRefTarget(out ushort errorCode) => Target<DataElement>("DataElementRef", out errorCode);
    public ReceiverPort GetReceiverPortRefTarget(out ushort errorCode) => Target<ReceiverPort>("ReceiverPortRef", out errorCode);
    public Variable GetRteFrameVariableRefTarget(out ushort errorCode) => Target<Variable>("RteFrameVariableRef", out errorCode);
    public Variable GetRteStatusVariableRefTarget(out ushort errorCode) => Target<Variable>("RteStatusVariableRef", out errorCode);
  }

  public class DataReceivePoint : DDObject
  {
    public DataElement GetDataElementRefTarget(out ushort errorCode) => Target<DataElement>("DataElementRef", out errorCode);
    public ReceiverPort GetReceiverPortRefTarget(out ushort errorCode) => Target<ReceiverPort>("ReceiverPortRef", out errorCode);
    public Variable GetRteFrameVariableRefTarget(out ushort errorCode) => Target<Variable>("RteFrameVariableRef", out errorCode);
    public Variable GetRteStatusVariableRefTarget(out ushort errorCode) => Target<Variable>("RteStatusVariableRef", out errorCode);
  }

  public class DataWriteAccess : DDObject
  {
    public DataElement GetDataElementRefTarget(out ushort errorCode) => Target<DataElement>("DataElementRef", out errorCode);
    public Variable GetRteFrameVariableRefTarget(out ushort errorCode) => Target<Variable>("RteFrameVariableRef", out errorCode);
    public Variable GetRteStatusVariableRefTarget(out ushort errorCode) => Target<Variable>("RteStatusVariableRef", out errorCode);
    public SenderPort GetSenderPortRefTarget(out ushort errorCode) => Target<SenderPort>("SenderPortRef", out errorCode);
  }

  public class DataSendPoint : DDObject
  {
    public DataElement GetDataElementRefTarget(out ushort errorCode) => Target<DataElement>("DataElementRef", out errorCode);
    public Variable GetRteFeedbackVariableRefTarget(out ushort errorCode) => Target<Variable>("RteFeedbackVariableRef", out errorCode);
    public Variable GetRteFrameVariableRefTarget(out ushort errorCode) => Target<Variable>("RteFrameVariableRef", out errorCode);
    public Variable GetRteStatusVariableRefTarget(out ushort errorCode) => Target<Variable>("RteStatusVariableRef", out errorCode);
    public SenderPort GetSenderPortRefTarget(out ushort errorCode) => Target<SenderPort>("SenderPortRef", out errorCode);
  }

  #endregion

  #region Client-server

  public class ClientServerInterface : DDObject { }

  public class Operation : DDObject
  {
    public DDObject GetOperationArguments(ref ushort errorCode) => Child<DDObject>("OperationArguments", out errorCode);
    public ApplicationError GetPossibleErrorRefTarget(int index, out ushort errorCode) => Target<ApplicationError>("PossibleErrorRef", out errorCode, index);
  }

  public class OperationArgument : DDObject
  {
    public ApplicationDataType GetApplicationDataTypeRefTarget(out ushort errorCode) => Target<ApplicationDataType>("ApplicationDataTypeRef", out errorCode);
    public ushort GetKind(ref OperationArgumentKindEnum kind) => Value("Kind", ref kind);
    public ushort GetMax(ref double value) => Value("Max", ref value);
    public ushort GetMin(ref double value) => Value("Min", ref value);
    public Scaling GetScalingTarget(out ushort errorCode) => Target<Scaling>("Scaling", out errorCode);
    public Typedef GetTypeTarget(out ushort errorCode) => Target<Typedef>("Type", out errorCode);
    public ushort GetWidth(out uint[] widths) => ValueOut("Width", out widths);
  }

  public class ApplicationError : DDObject
  {
    public ushort GetErrorCode(out int errorCode) => ValueOut("ErrorCode", out errorCode);
  }

  public class ClientPort : DDObject
  {
    public ClientServerInterface GetClientServerInterfaceRefTarget(out ushort errorCode) => Target<ClientServerInterface>("ClientServerInterfaceRef", out errorCode);
    public ushort GetEnableTakeAddress(out bool value) => ValueOut("EnableTakeAddress", out value);
    public ushort GetIndirectAPI(out bool value) => ValueOut("IndirectAPI", out value);
  }

  public class ServerPort : DDObject
  {
    public ClientServerInterface GetClientServerInterfaceRefTarget(out ushort errorCode) => Target<ClientServerInterface>("ClientServerInterfaceRef", out errorCode);
    public ushort GetEnableTakeAddress(out bool value) => ValueOut("EnableTakeAddress", out value);
    public ushort GetIndirectAPI(out bool value) => ValueOut("IndirectAPI", out value);
    public DDObject GetPortDefinedArguments(out ushort errorCode) => Child<DDObject>("PortDefinedArguments", out errorCode);
  }

  public class PortDefinedArgument : DDObject
  {
    public Typedef GetTypeTarget(out ushort errorCode) => Target<Typedef>("Type", out errorCode);
  }

  public class SynchronousServerCallPoint : DDObject
  {
    public ClientPort GetClientPortRefTarget(out ushort errorCode) => Target<ClientPort>("ClientPortRef", out errorCode);
    public Operation GetOperationRefTarget(out ushort errorCode) => Target<Operation>("OperationRef", out errorCode);
    public FunctionInstance GetRteCallFunctionInstanceRefTarget(out ushort errorCode) => Target<FunctionInstance>("RteCallFunctionInstanceRef", out errorCode);
    public FunctionInstance GetRteCallMacroFunctionInstanceRefTarget(out ushort errorCode) => Target<FunctionInstance>("RteCallMacroFunctionInstanceRef", out errorCode);
    public Variable GetRteFrameVariableRefTarget(int index, out ushort errorCode) => Target<Variable>("RteFrameVariableRef", out errorCode, index);
  }

  public class AsynchronousServerCallPoint : DDObject
  {
    public ClientPort GetClientPortRefTarget(out ushort errorCode) => Target<ClientPort>("ClientPortRef", out errorCode);
    public Operation GetOperationRefTarget(out ushort errorCode) => Target<Operation>("OperationRef", out errorCode);
  }

  public class AsynchronousServerCallResultPoint : DDObject
  {
    public AsynchronousServerCallPoint GetAsynchronousServerCallPointRefTarget(out ushort errorCode) => Target<AsynchronousServerCallPoint>("AsynchronousServerCallPointRef", out errorCode);
  }

  #endregion

  #region Modes

  public class ModeSwitchInterface : DDObject
  {
    public DDObject GetModeElements(out ushort errorCode) => Child<DDObject>("ModeElements", out errorCode);
  }

  public class ModeElement : DDObject
  {
    public ModeDeclarationGroup GetModeDeclarationGroupRefTarget(out ushort errorCode) => Target<ModeDeclarationGroup>("ModeDeclarationGroupRef", out errorCode);
    public Typedef GetTypeTarget(out ushort errorCode) => Target<Typedef>("Type", out errorCode);
  }

  public class ModeDeclarationGroup : DDObject
  {
    public ModeDeclaration GetInitialModeRefTarget(out ushort errorCode) => Target<ModeDeclaration>("InitialModeRef", out errorCode);
    public DDObject GetModes(out ushort errorCode) => Child<DDObject>("Modes", out errorCode);
  }

  public class ModeDeclaration : DDObject { }

  public class ModeSenderPort : DDObject
  {
    public List<uint> GetModeSenderComSpec(out ushort errorCode) => ComSpecs<ModeSenderComSpec>(out errorCode);
    public ModeSwitchInterface GetModeSwitchInterfaceRefTarget(out ushort errorCode) => Target<ModeSwitchInterface>("ModeSwitchInterfaceRef", out errorCode);
  }

  public class ModeReceiverPort : DDObject
  {
    public List<uint> GetModeReceiverComSpec(out ushort errorCode) => ComSpecs<ModeReceiverComSpec>(out errorCode);
    public ModeSwitchInterface GetModeSwitchInterfaceRefTarget(out ushort errorCode) => Target<ModeSwitchInterface>("ModeSwitchInterfaceRef", out errorCode);
  }

  public class ModeSenderComSpec : DDObject
  {
    internal ModeSenderComSpec() { }
    public ModeSenderComSpec(uint handle) => ConnectToDDObject(handle);
    public Acknowledgement GetAcknowledgement(ref ushort errorCode) => Child<Acknowledgement>("Acknowledgement", out errorCode);
    public ModeElement GetModeElementRefTarget(out ushort errorCode) => Target<ModeElement>("ModeElementRef", out errorCode);
    public ushort GetQueueLength(ref uint value) => Value("QueueLength", ref value);
  }

  public class ModeReceiverComSpec : DDObject
  {
    internal ModeReceiverComSpec() { }
    public ModeReceiverComSpec(uint handle) => ConnectToDDObject(handle);
    public ModeElement GetModeElementRefTarget(out ushort errorCode) => Target<ModeElement>("ModeElementRef", out errorCode);
    public ushort GetSupportsAsynchronousModeSwitch(ref bool value) => Value("SupportsAsynchronousModeSwitch", ref value);
  }

  public class ModeSwitchPoint : DDObject
  {
    public ModeElement GetModeElementRefTarget(out ushort errorCode) => Target<ModeElement>("ModeElementRef", out errorCode);
    public ModeSenderPort GetModeSenderPortRefTarget(out ushort errorCode) => Target<ModeSenderPort>("ModeSenderPortRef", out errorCode);
    public Variable GetRteFrameVariableRefTarget(out ushort errorCode) => Target<Variable>("RteFrameVariableRef", out errorCode);
  }

  public class ModeAccessPoint : DDObject
  {
    public ModeElement GetModeElementRefTarget(out ushort errorCode) => Target<ModeElement>("ModeElementRef", out errorCode);
    public ModeReceiverPort GetModeReceiverPortRefTarget(out ushort errorCode) => Target<ModeReceiverPort>("ModeReceiverPortRef", out errorCode);
    public Variable GetRteFrameVariableRefTarget(out ushort errorCode) => Target<Variable>("RteFrameVariableRef", out errorCode);
  }

  #endregion

  #region Calibration, inter-runnable variables, per-instance memory

  public class CalPrmInterface : DDObject { }

  public class CalPrmElement : DDObject
  {
    public ApplicationDataType GetApplicationDataTypeRefTarget(out ushort errorCode) => Target<ApplicationDataType>("ApplicationDataTypeRef", out errorCode);
    public ushort GetMax(ref double value) => Value("Max", ref value);
    public ushort GetMin(ref double value) => Value("Min", ref value);
    public Scaling GetScalingTarget(out ushort errorCode) => Target<Scaling>("Scaling", out errorCode);
    public Typedef GetTypeTarget(out ushort errorCode) => Target<Typedef>("Type", out errorCode);
    public ushort GetWidth(out uint[] widths) => ValueOut("Width", out widths);
  }

  public class RequireCalPrmPort : DDObject
  {
    public CalPrmInterface GetCalPrmInterfaceRefTarget(out ushort errorCode) => Target<CalPrmInterface>("CalPrmInterfaceRef", out errorCode);
  }

  public class CalPrmAccessPoint : DDObject
  {
    public CalPrmElement GetCalPrmElementRefTarget(out ushort errorCode) => Target<CalPrmElement>("CalPrmElementRef", out errorCode);
    public RequireCalPrmPort GetRequireCalPrmPortRefTarget(out ushort errorCode) => Target<RequireCalPrmPort>("RequireCalPrmPortRef", out errorCode);
    public Variable GetRteFrameVariableRefTarget(out ushort errorCode) => Target<Variable>("RteFrameVariableRef", out errorCode);
  }

  public class SharedCalPrmVariableAccess : DDObject
  {
    public Variable GetRteFrameVariableRefTarget(out ushort errorCode) => Target<Variable>("RteFrameVariableRef", out errorCode);
  }

  public class InterRunnableVariableReadAccess : DDObject
  {
    public Variable GetRteFrameVariableRefTarget(out ushort errorCode) => Target<Variable>("RteFrameVariableRef", out errorCode);
  }

  public class InterRunnableVariableWriteAccess : DDObject
  {
    public Variable GetRteFrameVariableRefTarget(out ushort errorCode) => Target<Variable>("RteFrameVariableRef", out errorCode);
  }

  public class PerInstanceMemoryVariableAccess : DDObject
  {
    public Variable GetRteFrameVariableRefTarget(out ushort errorCode) => Target<Variable>("RteFrameVariableRef", out errorCode);
  }

  #endregion
}
