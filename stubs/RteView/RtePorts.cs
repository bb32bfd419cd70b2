// Stand-in for the ports and connectors of torneTec.SystemDesk.Components.RteView.RteViewEntities: plain port entities
// that know their element and the connector holding them.
using System.Collections.Generic;

namespace torneTec.SystemDesk.Components.RteView.RteViewEntities
{
    #region Port bases

    /// <summary>Base of all ports.</summary>
    public abstract class RtePort : RteNamedObject
    {
        protected RtePort(string name) : base(name) { }
        /// <summary>The connector holding the port (the first one it was added to), or null when it is unconnected.</summary>
        public RteConnector Connector { get; internal set; }
        internal abstract RteNamedObject ElementObject { get; }
    }

    /// <summary>Base of the ports whose element is a <typeparamref name="TElement"/>.</summary>
    public abstract class RtePort<TElement> : RtePort where TElement : RteNamedObject
    {
        protected RtePort(string name) : base(name) { }
        public TElement Element { get; set; }
        internal override RteNamedObject ElementObject => Element;
    }

    #endregion Port bases

    #region Ports

    public class RteRequireSenderReceiverPort : RtePort<RteDataElementBase>
    {
        public RteRequireSenderReceiverPort(string name) : base(name) { }
        public double AliveTimeout { get; set; }
        public bool EnableTakeAddress { get; set; }
        public RteInvalidHandlingEnum HandleInvalid { get; set; }
        public bool HandleNeverReceived { get; set; }
        public bool IndirectApi { get; set; }
    }

    public class RteProvideSenderReceiverPort : RtePort<RteDataElementBase>
    {
        public RteProvideSenderReceiverPort(string name) : base(name) { }
        public bool CanInvalidate { get; set; }
        public bool EnableTakeAddress { get; set; }
        public bool IndirectApi { get; set; }
        public double TXAckRequestTimeout { get; set; }
    }

    public class RteRequireModePort : RtePort<RteModeDeclarationGroup>
    {
        public RteRequireModePort(string name) : base(name) { }
    }

    public class RteProvideModePort : RtePort<RteModeDeclarationGroup>
    {
        public RteProvideModePort(string name) : base(name) { }
        public double ModeSwitchedAckTimeout { get; set; }
        public uint QueueLength { get; set; }
    }

    public class RteRequireClientServerPort : RtePort<RteOperation>
    {
        public RteRequireClientServerPort(string name) : base(name) { }
        public bool EnableTakeAddress { get; set; }
        public bool IndirectApi { get; set; }
    }

    public class RteProvideClientServerPort : RtePort<RteOperation>
    {
        public RteProvideClientServerPort(string name, string interfaceName) : base(name) { }
        /// <summary>The runnable that the port was added to, which serves the calls.</summary>
        internal RteRunnable Runnable { get; set; }
        public bool EnableTakeAddress { get; set; }
        public bool IndirectApi { get; set; }
        public void AddPortDefinedArgument(RtePortDefinedArgument argument) { }
    }

    public class RteRequireCalprmPort : RtePort<RteCalParameter>
    {
        public RteRequireCalprmPort(string name) : base(name) { }
    }

    public class RteIrvInport : RtePort<RteDataElement>
    {
        public RteIrvInport(string name) : base(name) { }
    }

    public class RteIrvOutport : RtePort<RteDataElement>
    {
        public RteIrvOutport(string name) : base(name) { }
    }

    #endregion Ports

    /// <summary>Connects provide-side ports (inputs) with require-side ports (outputs).</summary>
    public class RteConnector
    {
        public List<RteProvideClientServerPort> Inputs { get; } = new List<RteProvideClientServerPort>();
        public string SignalSymbolName { get; set; }
        public string SignalStatusSymbolName { get; set; }
        public string FeedbackStatusSymbolName { get; set; }
        public void AddInput(RteProvideClientServerPort port) { Inputs.Add(port); Hold(port); }
        public void AddInput(RteProvideSenderReceiverPort port) => Hold(port);
        public void AddInput(RteProvideModePort port) => Hold(port);
        public void AddInput(RteIrvOutport port) => Hold(port);
        public void AddOutput(RteRequireSenderReceiverPort port) => Hold(port);
        public void AddOutput(RteRequireModePort port) => Hold(port);
        public void AddOutput(RteRequireClientServerPort port) => Hold(port);
        public void AddOutput(RteRequireCalprmPort port) => Hold(port);
        public void AddOutput(RteIrvInport port) => Hold(port);

        private void Hold(RtePort port)
        {
            if (port != null && port.Connector == null)
            {
                port.Connector = this;
            }
        }
    }
}
