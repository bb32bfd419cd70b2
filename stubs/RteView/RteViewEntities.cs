// Stand-in for torneTec.SystemDesk.Components.RteView.RteViewEntities, the RTE view model: plain entities with the
// properties and lists the RTE code generator fills. This file holds the root, ECU, tasks, components and runnables;
// RtePorts.cs holds the ports and connectors, RteDataEntities.cs the data types, elements and events.
using System.Collections.Generic;

namespace torneTec.SystemDesk.Components.RteView.RteViewEntities
{
    #region Enums

    public enum RteCalibrationSupportEnum { NONE, SINGLE_POINTERED, DOUBLE_POINTERED, INITIALIZED_RAM, OFFLINE }

    public enum RteTaskType { PERIODIC }

    public enum RteArgumentDirection { IN, INOUT, OUT }

    public enum RteInvalidHandlingEnum { NONE, KEEP, REPLACE }

    public enum RteLimitType { Linear }

    #endregion Enums

    /// <summary>Base of every named view entity.</summary>
    public class RteNamedObject
    {
        public RteNamedObject(string name) { Name = name; }
        public string Name { get; }
        /// <summary>The data dictionary object the entity was made from.</summary>
        public object SystemDeskEntity { get; set; }
    }

    public class RteViewRoot
    {
        public RteEcu Ecu { get; set; }
        public RteCalibrationSupportEnum CalibrationSupport { get; set; }
        public bool MeasurementSupportEnabled { get; set; }
        public string SystemName { get; set; }
        public string EcuConfigurationName { get; set; }
        public string TargetConfigurationFile { get; set; }
        public List<RteDataType> PackageDataTypes { get; } = new List<RteDataType>();
    }

    public class RteEcu : RteNamedObject
    {
        private readonly List<RteSwc> softwareComponents = new List<RteSwc>();
        public RteEcu(string name) : base(name) { }
        public IEnumerable<RteSwc> SoftwareComponents => softwareComponents;
        public List<string> UserIncludeFiles { get; } = new List<string>();
        public List<RteTask> Tasks { get; } = new List<RteTask>();
        public void AddSoftwareComponent(RteSwc swc) => softwareComponents.Add(swc);
        public void AddTask(RteTask task) => Tasks.Add(task);
        public void AddUserIncludeFile(string fileName) => UserIncludeFiles.Add(fileName);
    }

    public class RteTask : RteNamedObject
    {
        public RteTask(string name) : base(name) { }
        public RteTaskType TaskType { get; set; }
        public List<RteRunnable> Runnables { get; } = new List<RteRunnable>();
        public void AddRunnable(RteRunnable runnable) => Runnables.Add(runnable);
    }

    public class RteSwc : RteNamedObject
    {
        public RteSwc(string name, string swcTypeName) : base(name) { SwcTypeName = swcTypeName; }
        public string SwcTypeName { get; }
        public bool SwcSourceCodeAvailable { get; set; }
        public bool CalibrationSupportEnabled { get; set; }
        public bool SupportsMultipleInstantiation { get; set; }
        /// <summary>The runnables created for this component (filled by the RteRunnable constructor).</summary>
        public List<RteRunnable> Runnables { get; } = new List<RteRunnable>();
        /// <summary>The ports added to the component itself, in the order added.</summary>
        public List<RtePort> Ports { get; } = new List<RtePort>();
        public void AddRequireCalprmPort(RteRequireCalprmPort port) => Ports.Add(port);
        public void AddRequireModePort(RteRequireModePort port) => Ports.Add(port);
        public void AddExclusiveArea(RteExclusiveArea exclusiveArea) { }
        public void AddPerInstanceCalParameter(RteCalParameter calParameter) { }
        public void AddPerInstanceMemorySection(RtePerInstanceMemory perInstanceMemory) { }
        public void AddSharedCalParameter(RteCalParameter calParameter) { }
    }

    public class RteRunnable : RteNamedObject
    {
        /// <summary>Creates the runnable and registers it with <paramref name="swc"/>.</summary>
        public RteRunnable(string name, RteSwc swc) : base(name) { Swc = swc; swc?.Runnables.Add(this); }
        public RteSwc Swc { get; }
        public string SymbolName { get; set; }
        public bool CanBeInvokedConcurrently { get; set; }
        public List<RteProvideClientServerPort> ProvideClientServerPorts { get; } = new List<RteProvideClientServerPort>();
        /// <summary>All ports added to the runnable, of every kind, in the order added.</summary>
        public List<RtePort> Ports { get; } = new List<RtePort>();
        public void AddProvideClientServerPort(RteProvideClientServerPort port) { ProvideClientServerPorts.Add(port); Ports.Add(port); port.Runnable = this; }
        public void AddRequireClientServerPort(RteRequireClientServerPort port) => Ports.Add(port);
        public void AddProvideSenderReceiverPort(RteProvideSenderReceiverPort port) => Ports.Add(port);
        public void AddRequireSenderReceiverPort(RteRequireSenderReceiverPort port) => Ports.Add(port);
        public void AddProvideModePort(RteProvideModePort port) => Ports.Add(port);
        public void AddIrvInport(RteIrvInport port) => Ports.Add(port);
        public void AddIrvOutport(RteIrvOutport port) => Ports.Add(port);
        public void AddError(RteApplicationError error) { }
        public void AddEvent(RteViewEvent rteEvent) { }
        public void AddExclusiveArea(RteUseExclusiveArea exclusiveArea) { }
    }
}
