// Stand-in for the data side of torneTec.SystemDesk.Components.RteView.RteViewEntities: data types, scalings, units,
// data elements, operations, calibration parameters, constants, exclusive areas and the RTE events. Add… methods whose
// content nothing reads take the value and drop it.
using System.Collections.Generic;

namespace torneTec.SystemDesk.Components.RteView.RteViewEntities
{
    #region Data types, scalings, ranges

    public class RteDataType : RteNamedObject
    {
        public RteDataType(string name) : base(name) { }
        /// <summary>The element type of an array type.</summary>
        public RteDataType ArrayDataType { get; set; }
        public Dictionary<string, RteDataType> Components { get; } = new Dictionary<string, RteDataType>();
        public double InvalidValue { get; set; }
        public uint Width { get; set; }
        public void AddComponent(string name, RteDataType dataType) => Components[name] = dataType;
        public void AddScaling(RteScaling scaling) { }
    }

    public class RteScaling : RteNamedObject
    {
        public RteScaling(string name) : base(name) { }
        public string DefaultValue { get; set; }
        public RteRange Range { get; set; }
        public RteUnit Unit { get; set; }
    }

    public class RteSymbolicScaling : RteScaling
    {
        public RteSymbolicScaling(string name) : base(name) { }
        public Dictionary<string, RteRange> SymbolicTable { get; } = new Dictionary<string, RteRange>();
    }

    public class RteUnit : RteNamedObject { public RteUnit(string name) : base(name) { } }

    public class RteRange { public RteRange(RteLimit min, RteLimit max) { } }

    public class RteLimit { public RteLimit(RteLimitType limitType, double value) { } }

    public class RteConstant : RteNamedObject
    {
        public RteConstant(string name) : base(name) { }
        public List<double> Values { get; } = new List<double>();
        public void AddConstantValue(double value) => Values.Add(value);
        public void AddComponent(RteConstant component) { }
    }

    #endregion Data types, scalings, ranges

    #region Elements, operations, parameters

    /// <summary>Base of the sender-receiver port elements (RteDataElement, RteEventElement).</summary>
    public abstract class RteDataElementBase : RteNamedObject
    {
        protected RteDataElementBase(string name) : base(name) { }
        public RteDataType DataType { get; set; }
        public string InterfaceName { get; set; }
        public double Min { get; set; }
        public double Max { get; set; }
        public uint Width { get; set; }
        public void AddScaling(RteScaling scaling) { }
    }

    public class RteDataElement : RteDataElementBase
    {
        public RteDataElement(string name) : base(name) { }
        public RteConstant InitValue { get; set; }
        public void AddComponent(RteDataElement component) { }
    }

    public class RteEventElement : RteDataElementBase
    {
        public RteEventElement(string name) : base(name) { }
        public void AddComponent(RteEventElement component) { }
    }

    public class RteOperation : RteNamedObject
    {
        public RteOperation(string name) : base(name) { }
        public string InterfaceName { get; set; }
        public void AddArgument(RteArgument argument) { }
    }

    public class RteArgument : RteNamedObject
    {
        public RteArgument(string name) : base(name) { }
        public RteDataType DataType { get; set; }
        public RteArgumentDirection Direction { get; set; }
        public double Min { get; set; }
        public double Max { get; set; }
        public uint Width { get; set; }
        public void AddComponent(RteArgument component) { }
        public void AddScaling(RteScaling scaling) { }
    }

    public class RtePortDefinedArgument : RteNamedObject { public RtePortDefinedArgument(string name) : base(name) { } }

    public class RteModeDeclarationGroup : RteNamedObject
    {
        public RteModeDeclarationGroup(string name) : base(name) { }
        public string InitialMode { get; set; }
        public void AddMode(string modeName) { }
    }

    public class RteCalParameter : RteNamedObject
    {
        public RteCalParameter(string name) : base(name) { }
        public RteDataType DataType { get; set; }
        public RteConstant InitValue { get; set; }
        public string InterfaceName { get; set; }
        public double Min { get; set; }
        public double Max { get; set; }
        public uint Width { get; set; }
        public RtePerInstanceMemory PerInstanceMemory { get; set; }
        public string RomSymbol { get; set; }
        public void AddComponent(RteCalParameter component) { }
        public void AddScaling(RteScaling scaling) { }
    }

    public class RtePerInstanceMemory : RteNamedObject
    {
        public RtePerInstanceMemory(string name) : base(name) { }
        public RteDataType DataType { get; set; }
        public string RamSymbol { get; set; }
        public string TypeDefinition { get; set; }
        public string TypeInCode { get; set; }
    }

    public class RteApplicationError : RteNamedObject { public RteApplicationError(string name) : base(name) { } }

    public class RteExclusiveArea : RteNamedObject { public RteExclusiveArea(string name) : base(name) { } }

    public class RteUseExclusiveArea
    {
        public RteUseExclusiveArea(RteExclusiveArea exclusiveArea, bool runsInside) { }
        public object SystemDeskEntity { get; set; }
    }

    public class RteWaitPoint : RteNamedObject { public RteWaitPoint(string name) : base(name) { } }

    #endregion Elements, operations, parameters

    #region Events

    /// <summary>Base of the RTE events.</summary>
    public class RteViewEvent : RteNamedObject { protected RteViewEvent(string name) : base(name) { } }

    public class RteTimingEvent : RteViewEvent { public RteTimingEvent(string name) : base(name) { } }

    public class RteDataReceiveErrorEvent : RteViewEvent { public RteDataReceiveErrorEvent(string name) : base(name) { } }

    public class RteOperationInvokedEvent : RteViewEvent { public RteOperationInvokedEvent(string name) : base(name) { } }

    public class RteModeSwitchEvent : RteViewEvent { public RteModeSwitchEvent(string name) : base(name) { } }

    public class RteDataReceivedEvent : RteViewEvent
    {
        public RteDataReceivedEvent(string name) : base(name) { }
        public RteWaitPoint WaitPoint { get; set; }
    }

    public class RteDataSendCompletedEvent : RteViewEvent
    {
        public RteDataSendCompletedEvent(string name) : base(name) { }
        public RteWaitPoint WaitPoint { get; set; }
    }

    public class RteAsynchronousServerCallReturnsEvent : RteViewEvent
    {
        public RteAsynchronousServerCallReturnsEvent(string name) : base(name) { }
        public RteWaitPoint WaitPoint { get; set; }
    }

    public class RteModeSwitchedAckEvent : RteViewEvent
    {
        public RteModeSwitchedAckEvent(string name) : base(name) { }
        public RteWaitPoint WaitPoint { get; set; }
    }

    #endregion Events
}
