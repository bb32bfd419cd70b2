using System;
using System.Collections.Generic;
using System.Linq;
using RteView = torneTec.SystemDesk.Components.RteView.RteViewEntities;
using DDAPI = torneTec.TargetLink.DDAPI;

namespace torneTec.TargetLink.RteCodeGenerator.Transformation
{
    /// <summary>
    /// The hub of the translation that creates each RTE view entity once. An entity that stands for
    /// a DD object is looked up by the object's package path; when absent, it is created with the
    /// object's name, stored, and filled by the matching RteViewBuilder.Translate… method. A port
    /// stands for a DD port together with the element it carries, a calibration parameter for its
    /// element together with its frame variable, and each access or point that
    /// demands a port gets its connector from the one RteConnectorFactory of the translation.
    /// </summary>
    internal class DemandingServer
    {
        #region Fields

        /// <summary>
        /// The base types of the first subsystem by name; a base typedef of the same name in
        /// another subsystem gets the same RTE data type.
        /// </summary>
        private readonly Dictionary<string, RteView.RteDataType> rteBaseDataTypes = new Dictionary<string, RteView.RteDataType>();

        #endregion

        #region Constructor

        /// <summary>
        /// The builder receives the server during its own construction, so the server calls back
        /// into the builder's Translate methods.
        /// </summary>
        /// <param name="rteViewBuilder">The builder whose Translate methods fill the entities.</param>
        /// <param name="defaultValueServer">The default values of the translation.</param>
        internal DemandingServer(RteViewBuilder rteViewBuilder, DefaultValueServer defaultValueServer)
        {
            this.RteViewBuilder = rteViewBuilder;
            this.RteObjectDictionary = new RteObjectDictionary();
            // Every entity and connector of one translation goes through this one dictionary and
            // this one factory.
            this.RteConnectorFactory = new RteConnectorFactory();
        }

        #endregion

        #region Properties

        /// <summary>
        /// The one connector factory of this translation.
        /// </summary>
        internal RteConnectorFactory RteConnectorFactory { get; private set; }

        RteViewBuilder RteViewBuilder { get; set; }

        RteObjectDictionary RteObjectDictionary { get; set; }

        /// <summary>
        /// This stays null until PrepareBaseTypes sets it.
        /// </summary>
        RteView.RteViewRoot RteViewRoot { get; set; }

        #endregion

        #region Demanding and lookup

        /// <summary>
        /// Returns the entity stored under the package path. When none is stored, the entity is
        /// created and stored before it is filled, so a demand made while filling finds it; a fill
        /// that fails gives null.
        /// </summary>
        T Demand<T>(string packagePath, Func<T> create, Func<T, bool> translate) where T : RteView.RteNamedObject
        {
            RteView.RteNamedObject rteNamedObject = this.RteObjectDictionary.GetRteObject(packagePath);
            if (null != rteNamedObject)
            {
                // An entity stored under this path that is not a T gives null here. The
                // inter-runnable variable, per-instance memory and shared calibration parameter
                // demands all key by the frame variable's package path, so one variable demanded
                // as two of these kinds meets this case.
                return rteNamedObject as T;
            }

            T rteObject = create();
            // The entity is stored before it is filled, so a demand for the same path made while
            // filling returns this entity instead of creating a second one. For example, a
            // component is stored before its children are translated, so the children's demands
            // find it. An entity whose fill fails stays stored. This call gives null, but a later
            // demand of the same path returns the stored entity without filling it again.
            this.RteObjectDictionary.AddRteObject(packagePath, rteObject);
            return translate(rteObject) ? rteObject : null;
        }

        /// <summary>
        /// Demands the entity that stands for a DD object and keeps the DD object on it. A null DD
        /// object gives null.
        /// </summary>
        T Demand<T>(DDAPI.DDObject dsddObject, Func<T> create, Func<T, bool> translate) where T : RteView.RteNamedObject
        {
            if (null == dsddObject)
            {
                return null;
            }
            // Keep runs inside create, so the DD object is set before the entity is stored and
            // filled. An entity that is found is returned unchanged.
            return Demand(RteObjectDictionary.GetPackagePath(dsddObject), () => Keep(create(), dsddObject), translate);
        }

        /// <summary>
        /// Demands the port entity that stands for a DD port with one of its elements. A missing
        /// port or element gives null.
        /// </summary>
        T DemandPort<T>(DDAPI.DDObject dsddPort, DDAPI.DDObject dsddElement, Func<T> create, Func<T, bool> translate) where T : RteView.RteNamedObject
        {
            if (null == dsddPort || null == dsddElement)
            {
                return null;
            }
            // The entity keeps the DD port, not the element, so the entities for two elements of
            // one port both keep the same DD port.
            return Demand(GetPortPath(dsddPort, dsddElement), () => Keep(create(), dsddPort), translate);
        }

        static T Keep<T>(T rteObject, DDAPI.DDObject dsddObject) where T : RteView.RteNamedObject
        {
            rteObject.SystemDeskEntity = dsddObject;
            return rteObject;
        }

        static string GetPortPath(DDAPI.DDObject dsddPort, DDAPI.DDObject dsddElement)
        {
            // The element part of the key is the element's name, not its path. For a port at
            // "Pkg/Swc/RPort" and an element named "Speed", the key is "Pkg/Swc/RPort#Speed". Two
            // elements of the same name on one port therefore share one entity.
            return RteObjectDictionary.GetPackagePath(dsddPort) + "#" + dsddElement.Name;
        }

        T Get<T>(DDAPI.DDObject dsddObject) where T : RteView.RteNamedObject
        {
            return this.RteObjectDictionary.GetRteObject(RteObjectDictionary.GetPackagePath(dsddObject)) as T;
        }

        #endregion

        #region Software components, runnables and events

        internal RteView.RteSwc DemandRteSwc(DDAPI.SoftwareComponent dsddSoftwareComponent)
        {
            // The fill runs in order: properties, then the ECU, then the children. When the
            // properties fail, the component is neither added to the ECU nor given children, and
            // the demand gives null.
            return Demand(dsddSoftwareComponent, () => new RteView.RteSwc(dsddSoftwareComponent.Name, dsddSoftwareComponent.Name), rteSwc =>
            {
                if (!this.RteViewBuilder.TranslateRteSwcProperties(dsddSoftwareComponent, rteSwc))
                {
                    return false;
                }
                this.RteViewBuilder.AddSoftwareComponentToEcu(rteSwc);
                return this.RteViewBuilder.TranslateRteSwcChildren(dsddSoftwareComponent, rteSwc);
            });
        }

        /// <summary>
        /// Get never creates an entity. It returns the stored entity even when its fill failed, and
        /// null when nothing, or an entity of another type, is stored.
        /// </summary>
        internal RteView.RteSwc GetRteSwc(DDAPI.SoftwareComponent dsddSoftwareComponent)
        {
            return Get<RteView.RteSwc>(dsddSoftwareComponent);
        }

        internal RteView.RteRunnable DemandRteRunnable(DDAPI.Runnable dsddRunnable, RteView.RteSwc rteSwc)
        {
            // rteSwc is used only by the first demand of this runnable. A later demand returns the
            // runnable built with the component of that first demand.
            return Demand(dsddRunnable, () => new RteView.RteRunnable(dsddRunnable.Name, rteSwc), rteRunnable =>
                this.RteViewBuilder.TranslateRteRunnableProperties(dsddRunnable, rteRunnable, rteSwc) &&
                this.RteViewBuilder.TranslateRteRunnableChildren(dsddRunnable, rteRunnable, rteSwc));
        }

        internal RteView.RteRunnable GetRteRunnable(DDAPI.Runnable dsddRunnable)
        {
            return Get<RteView.RteRunnable>(dsddRunnable);
        }

        internal IEnumerable<RteView.RteRunnable> GetListOfDemandedRteRunnables()
        {
            return this.RteObjectDictionary.GetDemandedObjects<RteView.RteRunnable>().Cast<RteView.RteRunnable>();
        }

        /// <summary>
        /// Creates the RTE event for the kind that the DD event's Kind property names and attaches
        /// it to its runnable through the matching Translate overload. An event of another kind
        /// only gets its provided client-server port, and null is returned.
        /// </summary>
        internal RteView.RteViewEvent CreateRteViewEvent(DDAPI.RteEvent dsddRteEvent)
        {
            string kind = string.Empty;
            dsddRteEvent.ReadStringFromDDK("Kind", ref kind, 0);
            string name = dsddRteEvent.Name;
            // The kind is matched exactly and case-sensitively. Any other text, including a kind
            // that was never read, falls to the default branch.
            switch (kind)
            {
                case "TimingEvent":
                    // Events are not stored, so each call creates and fills a new event. The
                    // result of the fill is ignored.
                    return CreateRteViewEvent(new RteView.RteTimingEvent(name), e => this.RteViewBuilder.TranslateRteEvent(dsddRteEvent, e));
                case "DataReceivedEvent":
                    return CreateRteViewEvent(new RteView.RteDataReceivedEvent(name), e => this.RteViewBuilder.TranslateRteEvent(dsddRteEvent, e));
                case "DataReceiveErrorEvent":
                    return CreateRteViewEvent(new RteView.RteDataReceiveErrorEvent(name), e => this.RteViewBuilder.TranslateRteEvent(dsddRteEvent, e));
                case "DataSendCompletedEvent":
                    return CreateRteViewEvent(new RteView.RteDataSendCompletedEvent(name), e => this.RteViewBuilder.TranslateRteEvent(dsddRteEvent, e));
                case "AsynchronousServerCallReturnsEvent":
                    return CreateRteViewEvent(new RteView.RteAsynchronousServerCallReturnsEvent(name), e => this.RteViewBuilder.TranslateRteEvent(dsddRteEvent, e));
                case "ModeSwitchEvent":
                    return CreateRteViewEvent(new RteView.RteModeSwitchEvent(name), e => this.RteViewBuilder.TranslateRteEvent(dsddRteEvent, e));
                case "ModeSwitchedAckEvent":
                    return CreateRteViewEvent(new RteView.RteModeSwitchedAckEvent(name), e => this.RteViewBuilder.TranslateRteEvent(dsddRteEvent, e));
                case "OperationInvokedEvent":
                    // Operation invoked events go through their own Translate method rather than
                    // the shared TranslateRteEvent.
                    return CreateRteViewEvent(new RteView.RteOperationInvokedEvent(name), e => this.RteViewBuilder.TranslateRteOperationInvokedEvent(dsddRteEvent, e));
                default:
                    this.RteViewBuilder.TranslateRteEvent(dsddRteEvent);
                    return null;
            }
        }

        static T CreateRteViewEvent<T>(T rteViewEvent, Action<T> translate) where T : RteView.RteViewEvent
        {
            translate(rteViewEvent);
            return rteViewEvent;
        }

        internal RteView.RteWaitPoint DemandRteWaitPoint(DDAPI.WaitPoint dsddWaitPoint)
        {
            return Demand(dsddWaitPoint, () => new RteView.RteWaitPoint(dsddWaitPoint.Name), rteWaitPoint => this.RteViewBuilder.TranslateRteWaitPoint(dsddWaitPoint, rteWaitPoint));
        }

        internal RteView.RteExclusiveArea DemandRteExclusiveRteArea(DDAPI.ExclusiveArea dsddExclusiveArea)
        {
            return Demand(dsddExclusiveArea, () => new RteView.RteExclusiveArea(dsddExclusiveArea.Name), rteExclusiveArea => this.RteViewBuilder.TranslateRteExclusiveArea(dsddExclusiveArea, rteExclusiveArea));
        }

        #endregion

        #region Sender-receiver ports and data elements

        internal RteView.RteRequireSenderReceiverPort DemandRteRequireSenderReceiverPort(DDAPI.Runnable dsddRunnable, DDAPI.DataReadAccess dsddDataReadAccess)
        {
            RteView.RteRequireSenderReceiverPort rteRequireSenderReceiverPort = DemandRteRequireSenderReceiverPort(dsddDataReadAccess.GetReceiverPort(), dsddDataReadAccess.GetDataElement(), dsddDataReadAccess.GetRteFrameVariable());
            if (null != rteRequireSenderReceiverPort)
            {
                // A connector is built on every demand, also when the port was already stored. It
                // is skipped only when no port comes back.
                this.RteConnectorFactory.BuildRteConnector(dsddRunnable, dsddDataReadAccess, rteRequireSenderReceiverPort);
            }
            return rteRequireSenderReceiverPort;
        }

        internal RteView.RteRequireSenderReceiverPort DemandRteRequireSenderReceiverPort(DDAPI.Runnable dsddRunnable, DDAPI.DataReceivePoint dsddDataReceivePoint)
        {
            RteView.RteRequireSenderReceiverPort rteRequireSenderReceiverPort = DemandRteRequireSenderReceiverPort(dsddDataReceivePoint.GetReceiverPort(), dsddDataReceivePoint.GetDataElement(), dsddDataReceivePoint.GetRteFrameVariable());
            if (null != rteRequireSenderReceiverPort)
            {
                this.RteConnectorFactory.BuildRteConnector(dsddRunnable, dsddDataReceivePoint, rteRequireSenderReceiverPort);
            }
            return rteRequireSenderReceiverPort;
        }

        RteView.RteRequireSenderReceiverPort DemandRteRequireSenderReceiverPort(DDAPI.ReceiverPort dsddReceiverPort, DDAPI.DataElement dsddDataElement, DDAPI.Variable dsddVariableRteFrame)
        {
            return DemandPort(dsddReceiverPort, dsddDataElement, () => new RteView.RteRequireSenderReceiverPort(dsddReceiverPort.Name), rteRequireSenderReceiverPort =>
            {
                // The fill result is ignored, so this port is never null for a failed fill. It is
                // null only for a missing port or element, or when an entity of another type is
                // stored under the key.
                this.RteViewBuilder.TranslateRteRequireSenderReceiverPort(dsddReceiverPort, dsddDataElement, dsddVariableRteFrame, rteRequireSenderReceiverPort);
                return true;
            });
        }

        internal RteView.RteProvideSenderReceiverPort DemandRteProvideSenderReceiverPort(DDAPI.Runnable dsddRunnable, DDAPI.DataWriteAccess dsddDataWriteAccess)
        {
            RteView.RteProvideSenderReceiverPort rteProvideSenderReceiverPort = DemandRteProvideSenderReceiverPort(dsddDataWriteAccess.GetSenderPort(), dsddDataWriteAccess.GetDataElement(), dsddDataWriteAccess.GetRteFrameVariable());
            if (null != rteProvideSenderReceiverPort)
            {
                this.RteConnectorFactory.BuildRteConnector(dsddRunnable, dsddDataWriteAccess, rteProvideSenderReceiverPort);
            }
            return rteProvideSenderReceiverPort;
        }

        internal RteView.RteProvideSenderReceiverPort DemandRteProvideSenderReceiverPort(DDAPI.Runnable dsddRunnable, DDAPI.DataSendPoint dsddDataSendPoint)
        {
            RteView.RteProvideSenderReceiverPort rteProvideSenderReceiverPort = DemandRteProvideSenderReceiverPort(dsddDataSendPoint.GetSenderPort(), dsddDataSendPoint.GetDataElement(), dsddDataSendPoint.GetRteFrameVariable());
            if (null != rteProvideSenderReceiverPort)
            {
                this.RteConnectorFactory.BuildRteConnector(dsddRunnable, dsddDataSendPoint, rteProvideSenderReceiverPort);
            }
            return rteProvideSenderReceiverPort;
        }

        RteView.RteProvideSenderReceiverPort DemandRteProvideSenderReceiverPort(DDAPI.SenderPort dsddSenderPort, DDAPI.DataElement dsddDataElement, DDAPI.Variable dsddVariableRteFrame)
        {
            return DemandPort(dsddSenderPort, dsddDataElement, () => new RteView.RteProvideSenderReceiverPort(dsddSenderPort.Name), rteProvideSenderReceiverPort =>
            {
                this.RteViewBuilder.TranslateRteProvideSenderReceiverPort(dsddSenderPort, dsddDataElement, dsddVariableRteFrame, rteProvideSenderReceiverPort);
                return true;
            });
        }

        /// <summary>
        /// A queued DD data element becomes an RTE event element, any other one an RTE data
        /// element. The element's init value comes from the frame variable, so both are needed.
        /// </summary>
        internal RteView.RteDataElementBase DemandRtePortElement(DDAPI.DataElement dsddDataElement, DDAPI.Variable dsddVariableRteFrame)
        {
            if (null == dsddDataElement || null == dsddVariableRteFrame)
            {
                return null;
            }
            // The kind is decided by the element itself, so through this method a given element
            // always gets the same kind of entity.
            if (dsddDataElement.GetIsQueued())
            {
                return Demand(dsddDataElement, () => new RteView.RteEventElement(dsddDataElement.Name), rteEventElement => this.RteViewBuilder.TranslateRteEventElement(dsddDataElement, dsddVariableRteFrame, rteEventElement));
            }
            return DemandRteDataElement(dsddDataElement, dsddVariableRteFrame);
        }

        internal RteView.RteDataElement DemandRteDataElement(DDAPI.DataElement dsddDataElement, DDAPI.Variable dsddVariableRteFrame)
        {
            return Demand(dsddDataElement, () => new RteView.RteDataElement(dsddDataElement.Name), rteDataElement => this.RteViewBuilder.TranslateRteDataElement(dsddDataElement, dsddVariableRteFrame, rteDataElement));
        }

        #endregion

        #region Inter-runnable variables and per-instance memories

        internal RteView.RteDataElement DemandRteInterrunnableVariable(DDAPI.Variable dsddVariableRteFrame)
        {
            return Demand(dsddVariableRteFrame, () => new RteView.RteDataElement(dsddVariableRteFrame.Name), rteDataElement => this.RteViewBuilder.TranslateRteInterrunnableVariable(dsddVariableRteFrame, rteDataElement));
        }

        internal RteView.RteIrvInport DemandRteIrvInport(DDAPI.Runnable dsddRunnable, DDAPI.InterRunnableVariableReadAccess dsddInterRunnableVariableReadAccess)
        {
            // Inter-runnable ports are keyed by the access, not by the variable, so each access
            // has a port of its own.
            RteView.RteIrvInport rteIrvInport = Demand(dsddInterRunnableVariableReadAccess, () => new RteView.RteIrvInport(dsddInterRunnableVariableReadAccess.Name), port =>
            {
                this.RteViewBuilder.TranslateRteIrvInport(dsddInterRunnableVariableReadAccess, port);
                return true;
            });
            if (null != rteIrvInport)
            {
                this.RteConnectorFactory.BuildRteConnector(dsddRunnable, dsddInterRunnableVariableReadAccess, rteIrvInport);
            }
            return rteIrvInport;
        }

        internal RteView.RteIrvOutport DemandRteIrvOutport(DDAPI.Runnable dsddRunnable, DDAPI.InterRunnableVariableWriteAccess dsddInterRunnableVariableWriteAccess)
        {
            RteView.RteIrvOutport rteIrvOutport = Demand(dsddInterRunnableVariableWriteAccess, () => new RteView.RteIrvOutport(dsddInterRunnableVariableWriteAccess.Name), port =>
            {
                this.RteViewBuilder.TranslateRteIrvOutPort(dsddInterRunnableVariableWriteAccess, port);
                return true;
            });
            if (null != rteIrvOutport)
            {
                this.RteConnectorFactory.BuildRteConnector(dsddRunnable, dsddInterRunnableVariableWriteAccess, rteIrvOutport);
            }
            return rteIrvOutport;
        }

        internal RteView.RtePerInstanceMemory DemandRtePerInstanceMemory(DDAPI.Variable dsddVariableRteFrame, RteView.RteSwc rteSwc)
        {
            // rteSwc is used only by the first demand of this variable. A later demand with
            // another component returns the memory filled for the first one.
            return Demand(dsddVariableRteFrame, () => new RteView.RtePerInstanceMemory(dsddVariableRteFrame.Name), rtePerInstanceMemory =>
            {
                this.RteViewBuilder.TranslateRtePerInstanceMemory(dsddVariableRteFrame, rtePerInstanceMemory, dsddVariableRteFrame.Name, rteSwc);
                return true;
            });
        }

        #endregion

        #region Mode ports

        internal RteView.RteRequireModePort DemandRteRequireModePort(DDAPI.Runnable dsddRunnable, DDAPI.ModeAccessPoint dsddModeAccessPoint)
        {
            RteView.RteRequireModePort rteRequireModePort = DemandRteRequireModePort(dsddModeAccessPoint.GetModeReceiverPort(), dsddModeAccessPoint.GetModeElement());
            if (null != rteRequireModePort)
            {
                this.RteConnectorFactory.BuildRteConnector(dsddRunnable, dsddModeAccessPoint, rteRequireModePort);
            }
            return rteRequireModePort;
        }

        /// <summary>
        /// Gives a require mode port for a mode receiver port whose mode element no mode access
        /// point demanded, and null for a port that is in use or has no mode element.
        /// </summary>
        internal RteView.RteRequireModePort GetRteRequireModePortIfReceiverPortUnused(DDAPI.ModeReceiverPort dsddModeReceiverPort)
        {
            DDAPI.ModeSwitchInterface dsddModeSwitchInterface = dsddModeReceiverPort.GetModeSwitchInterface();
            // A port without a mode switch interface is treated like one without mode elements and
            // gives null.
            DDAPI.ModeElement[] dsddModeElements = null == dsddModeSwitchInterface ? new DDAPI.ModeElement[0] : dsddModeSwitchInterface.GetModeElements();
            // Any element of the port that was already demanded with it counts as use, whether or
            // not its fill succeeded. Only when none was is the port demanded, and then with the
            // first mode element alone.
            if (dsddModeElements.Length == 0 || dsddModeElements.Any(dsddModeElement => null != this.RteObjectDictionary.GetRteObject(GetPortPath(dsddModeReceiverPort, dsddModeElement))))
            {
                return null;
            }
            return DemandRteRequireModePort(dsddModeReceiverPort, dsddModeElements[0]);
        }

        RteView.RteRequireModePort DemandRteRequireModePort(DDAPI.ModeReceiverPort dsddModeReceiverPort, DDAPI.ModeElement dsddModeElement)
        {
            return DemandPort(dsddModeReceiverPort, dsddModeElement, () => new RteView.RteRequireModePort(dsddModeReceiverPort.Name), rteRequireModePort =>
            {
                this.RteViewBuilder.TranslateRteRequireModePort(dsddModeReceiverPort, dsddModeElement, rteRequireModePort);
                return true;
            });
        }

        internal RteView.RteProvideModePort DemandRteProvideModePort(DDAPI.Runnable dsddRunnable, DDAPI.ModeSwitchPoint dsddModeSwitchPoint)
        {
            DDAPI.ModeSenderPort dsddModeSenderPort = dsddModeSwitchPoint.GetModeSenderPort();
            DDAPI.ModeElement dsddModeElement = dsddModeSwitchPoint.GetModeElement();
            RteView.RteProvideModePort rteProvideModePort = DemandPort(dsddModeSenderPort, dsddModeElement, () => new RteView.RteProvideModePort(dsddModeSenderPort.Name), port =>
            {
                // The frame variable is read only by the first demand of this port and element.
                // Later switch points of the same pair reuse that fill.
                this.RteViewBuilder.TranslateRteProvideModePort(dsddModeSenderPort, dsddModeElement, dsddModeSwitchPoint.GetRteFrameVariable(), port);
                return true;
            });
            if (null != rteProvideModePort)
            {
                this.RteConnectorFactory.BuildRteConnector(dsddRunnable, dsddModeSwitchPoint, rteProvideModePort);
            }
            return rteProvideModePort;
        }

        internal RteView.RteModeDeclarationGroup DemandRteModeDeclarationGroup(DDAPI.ModeElement dsddModeElement)
        {
            // A null mode element, or an element without a group, gives null through Demand.
            DDAPI.ModeDeclarationGroup dsddModeDeclarationGroup = null == dsddModeElement ? null : dsddModeElement.GetModeDeclarationGroup();
            return Demand(dsddModeDeclarationGroup, () => new RteView.RteModeDeclarationGroup(dsddModeDeclarationGroup.Name), rteModeDeclarationGroup => this.RteViewBuilder.TranslateRteModeDeclarationGroup(dsddModeDeclarationGroup, rteModeDeclarationGroup));
        }

        #endregion

        #region Client-server ports and operations

        internal RteView.RteRequireClientServerPort DemandRteRequireClientServerPort(DDAPI.Runnable dsddRunnable, DDAPI.SynchronousServerCallPoint dsddSynchronousServerCallPoint)
        {
            // The provided port of a synchronous call comes from the operation call handler, which
            // also collects the call point's frame variables.
            RteView.RteProvideClientServerPort rteProvideClientServerPort = this.RteViewBuilder.RteOperationCallHandler.DemandProvideClientServerPort(dsddSynchronousServerCallPoint);
            RteView.RteRequireClientServerPort rteRequireClientServerPort = DemandRteRequireClientServerPort(dsddSynchronousServerCallPoint.GetClientPort(), dsddSynchronousServerCallPoint.GetOperation());
            if (null != rteRequireClientServerPort && null != rteProvideClientServerPort)
            {
                this.RteConnectorFactory.BuildRteConnector(dsddRunnable, dsddSynchronousServerCallPoint, rteRequireClientServerPort, rteProvideClientServerPort);
            }
            return rteRequireClientServerPort;
        }

        internal RteView.RteRequireClientServerPort DemandRteRequireClientServerPort(DDAPI.Runnable dsddRunnable, DDAPI.AsynchronousServerCallPoint dsddAsynchronousServerCallPoint)
        {
            DDAPI.ClientPort dsddClientPort = dsddAsynchronousServerCallPoint.GetClientPort();
            RteView.RteRequireClientServerPort rteRequireClientServerPort = DemandRteRequireClientServerPort(dsddClientPort, dsddAsynchronousServerCallPoint.GetOperation());
            if (null != rteRequireClientServerPort)
            {
                // Each call point gets a new dummy port that is not stored. All of these ports are
                // named "DummyServerPort" and take the require port's Element.
                this.RteConnectorFactory.BuildRteConnector(dsddRunnable, dsddAsynchronousServerCallPoint, rteRequireClientServerPort, CreateDummyServerPort(dsddClientPort, rteRequireClientServerPort));
            }
            return rteRequireClientServerPort;
        }

        /// <summary>
        /// A result point uses the port of the asynchronous call point it belongs to.
        /// </summary>
        internal RteView.RteRequireClientServerPort DemandRteRequireClientServerPort(DDAPI.Runnable dsddRunnable, DDAPI.AsynchronousServerCallResultPoint dsddAsynchronousServerCallResultPoint)
        {
            DDAPI.AsynchronousServerCallPoint dsddAsynchronousServerCallPoint = dsddAsynchronousServerCallResultPoint.GetAsynchronousServerCallPoint();
            // A result point without its call point gives null and builds no connector.
            if (null == dsddAsynchronousServerCallPoint)
            {
                return null;
            }
            DDAPI.ClientPort dsddClientPort = dsddAsynchronousServerCallPoint.GetClientPort();
            RteView.RteRequireClientServerPort rteRequireClientServerPort = DemandRteRequireClientServerPort(dsddClientPort, dsddAsynchronousServerCallPoint.GetOperation());
            if (null != rteRequireClientServerPort)
            {
                this.RteConnectorFactory.BuildRteConnector(dsddRunnable, dsddAsynchronousServerCallResultPoint, rteRequireClientServerPort, CreateDummyServerPort(dsddClientPort, rteRequireClientServerPort));
            }
            return rteRequireClientServerPort;
        }

        RteView.RteRequireClientServerPort DemandRteRequireClientServerPort(DDAPI.ClientPort dsddClientPort, DDAPI.Operation dsddOperation)
        {
            return DemandPort(dsddClientPort, dsddOperation, () => new RteView.RteRequireClientServerPort(dsddClientPort.Name), rteRequireClientServerPort =>
                this.RteViewBuilder.TranslateRteRequireClientServerPort(dsddOperation, dsddClientPort, null, rteRequireClientServerPort));
        }

        /// <summary>
        /// The server of an asynchronous call is not translated, so the call is served by a dummy
        /// port, as the operation call handler does for synchronous calls.
        /// </summary>
        static RteView.RteProvideClientServerPort CreateDummyServerPort(DDAPI.ClientPort dsddClientPort, RteView.RteRequireClientServerPort rteRequireClientServerPort)
        {
            DDAPI.ClientServerInterface dsddClientServerInterface = dsddClientPort.GetClientServerInterface();
            RteView.RteProvideClientServerPort rteProvideClientServerPort = new RteView.RteProvideClientServerPort("DummyServerPort", null == dsddClientServerInterface ? string.Empty : dsddClientServerInterface.Name);
            rteProvideClientServerPort.Element = rteRequireClientServerPort.Element;
            return rteProvideClientServerPort;
        }

        /// <summary>
        /// The provided port of a server runnable stands for the event's server port with the
        /// invoked operation.
        /// </summary>
        internal RteView.RteProvideClientServerPort DemandRteProvideClientServerPort(DDAPI.Runnable dsddRunnable, DDAPI.RteEvent dsddRteEvent)
        {
            DDAPI.ServerPort dsddServerPort = dsddRteEvent.GetServerPort();
            // The create function runs only when both the server port and the operation exist. The
            // interface name is empty when the port has no client-server interface.
            return DemandPort(dsddServerPort, dsddRteEvent.GetOperation(), () =>
            {
                DDAPI.ClientServerInterface dsddClientServerInterface = dsddServerPort.GetClientServerInterface();
                return new RteView.RteProvideClientServerPort(dsddServerPort.Name, null == dsddClientServerInterface ? string.Empty : dsddClientServerInterface.Name);
            }, rteProvideClientServerPort => this.RteViewBuilder.TranslateRteProvideClientServerPort(dsddRteEvent, rteProvideClientServerPort));
        }

        internal RteView.RteOperation DemandRteOperation(DDAPI.Operation dsddOperation)
        {
            return Demand(dsddOperation, () => new RteView.RteOperation(dsddOperation.Name), rteOperation => this.RteViewBuilder.TranslateRteOperation(dsddOperation, rteOperation));
        }

        internal RteView.RteArgument DemandRteArgument(DDAPI.OperationArgument dsddOperationArgument)
        {
            return Demand(dsddOperationArgument, () => new RteView.RteArgument(dsddOperationArgument.Name), rteArgument => this.RteViewBuilder.TranslateRteArgument(dsddOperationArgument, rteArgument));
        }

        internal RteView.RteApplicationError DemandRteApplicationError(DDAPI.ApplicationError dsddApplicationError)
        {
            return Demand(dsddApplicationError, () => new RteView.RteApplicationError(dsddApplicationError.Name), rteApplicationError =>
            {
                this.RteViewBuilder.TranslateRteApplicationError(dsddApplicationError, rteApplicationError);
                return true;
            });
        }

        internal RteView.RtePortDefinedArgument CreateRtePortDefinedArgument(DDAPI.PortDefinedArgument dsddPortDefinedArgument)
        {
            // Port-defined arguments are not stored, so each call gives a new entity that keeps
            // the DD argument.
            return Keep(new RteView.RtePortDefinedArgument(dsddPortDefinedArgument.Name), dsddPortDefinedArgument);
        }

        #endregion

        #region Calibration ports and parameters

        /// <summary>
        /// created tells whether the access point got a new connector, which happens once for each
        /// port and element; the caller then adds the port to its component.
        /// </summary>
        internal RteView.RteRequireCalprmPort DemandRteRequireCalPrmPort(DDAPI.Runnable dsddRunnable, DDAPI.CalPrmAccessPoint dsddCalPrmAccessPoint, out bool created)
        {
            // created stays false whenever no port comes back.
            created = false;
            DDAPI.RequireCalPrmPort dsddRequireCalPrmPort = dsddCalPrmAccessPoint.GetRequireCalPrmPort();
            RteView.RteRequireCalprmPort rteRequireCalprmPort = DemandPort(dsddRequireCalPrmPort, dsddCalPrmAccessPoint.GetCalPrmElement(), () => new RteView.RteRequireCalprmPort(dsddRequireCalPrmPort.Name), port => this.RteViewBuilder.TranslateRteRequireCalprmPort(dsddCalPrmAccessPoint, port));
            if (null != rteRequireCalprmPort)
            {
                created = this.RteConnectorFactory.BuildRteConnector(dsddRunnable, dsddCalPrmAccessPoint, rteRequireCalprmPort);
            }
            return rteRequireCalprmPort;
        }

        /// <summary>
        /// A calibration parameter stands for its element together with its frame variable, whose
        /// name is the parameter's ROM symbol; a missing element or frame variable gives null.
        /// </summary>
        internal RteView.RteCalParameter DemandRteCalParameter(DDAPI.CalPrmElement dsddCalPrmElement, DDAPI.Variable dsddVariableRteFrame)
        {
            if (null == dsddCalPrmElement || null == dsddVariableRteFrame)
            {
                return null;
            }
            // The key joins both package paths, for example "Pkg/Elem#Pkg/Var". One element read
            // through two frame variables therefore gives two parameters. The entity keeps the
            // element, not the variable.
            return Demand(RteObjectDictionary.GetPackagePath(dsddCalPrmElement) + "#" + RteObjectDictionary.GetPackagePath(dsddVariableRteFrame), () => Keep(new RteView.RteCalParameter(dsddCalPrmElement.Name), dsddCalPrmElement),
                rteCalParameter => this.RteViewBuilder.TranslateRteCalPrmElement(dsddCalPrmElement, dsddVariableRteFrame, rteCalParameter));
        }

        internal RteView.RteCalParameter DemandRteSharedCalParameter(DDAPI.Variable dsddVariableRteFrame)
        {
            return Demand(dsddVariableRteFrame, () => new RteView.RteCalParameter(dsddVariableRteFrame.Name), rteCalParameter => this.RteViewBuilder.TranslateRteSharedCalParameter(dsddVariableRteFrame, rteCalParameter));
        }

        /// <summary>
        /// Creates a new calibration parameter on each call, named as given.
        /// </summary>
        internal RteView.RteCalParameter CreateRteCalParameter(DDAPI.Variable dsddVariableRteFrame, string name)
        {
            // The parameter is not stored, so a later demand for the same variable does not find
            // it. The entity keeps the variable.
            RteView.RteCalParameter rteCalParameter = Keep(new RteView.RteCalParameter(name), dsddVariableRteFrame);
            this.RteViewBuilder.TranslateRteCalPrmElement(dsddVariableRteFrame, rteCalParameter, name);
            return rteCalParameter;
        }

        #endregion

        #region Data types, scalings and units

        /// <summary>
        /// Prepares the base types before the components are translated: each base typedef of the
        /// (first) subsystem stands for all base typedefs of its name.
        /// </summary>
        internal void PrepareBaseTypes(DDAPI.Subsystem dsddSubsystem, RteView.RteViewRoot rteViewRoot)
        {
            // DemandRteDataTypeForUnusedBaseType reads the root set here, so PrepareBaseTypes has
            // to run before it.
            this.RteViewRoot = rteViewRoot;
            foreach (DDAPI.Typedef dsddTypedef in new DDAPI.DDTreeTraversator<DDAPI.Typedef>(dsddSubsystem))
            {
                if (dsddTypedef.GetIsBaseType() && !this.rteBaseDataTypes.ContainsKey(dsddTypedef.Name))
                {
                    // Only the first base typedef of a name enters the map. The map entry is added
                    // after the demand returns, so this demand goes through Demand by the
                    // typedef's own path.
                    this.rteBaseDataTypes.Add(dsddTypedef.Name, DemandRteDataType(dsddTypedef, 1));
                }
            }
        }

        internal RteView.RteDataType DemandRteDataType(DDAPI.Typedef dsddTypedef, int indentLevel)
        {
            RteView.RteDataType rteBaseDataType;
            // The map is consulted only for base typedefs. A typedef that is not a base type but
            // shares a base type's name gets its own data type by its path. A null typedef falls
            // through to Demand and gives null.
            if (null != dsddTypedef && this.rteBaseDataTypes.TryGetValue(dsddTypedef.Name, out rteBaseDataType) && dsddTypedef.GetIsBaseType())
            {
                return rteBaseDataType;
            }
            return Demand(dsddTypedef, () => new RteView.RteDataType(dsddTypedef.Name), rteDataType => this.RteViewBuilder.TranslateRteDataType(dsddTypedef, null, null, rteDataType, indentLevel));
        }

        /// <summary>
        /// Gives the data type of a base typedef only when no data type of the same name is in the
        /// view's package data types yet.
        /// </summary>
        internal RteView.RteDataType DemandRteDataTypeForUnusedBaseType(DDAPI.Typedef dsddTypedef)
        {
            // The name comparison is ordinal and case-sensitive. A null typedef gives null.
            if (null == dsddTypedef || this.RteViewRoot.PackageDataTypes.Any(rteDataType => rteDataType.Name == dsddTypedef.Name))
            {
                return null;
            }
            return DemandRteDataType(dsddTypedef, 1);
        }

        /// <summary>
        /// A scaling with conversion strings becomes a symbolic scaling with its table, any other
        /// one a linear scaling. The scaling may be null.
        /// </summary>
        internal RteView.RteScaling DemandRteScaling(DDAPI.Scaling dsddScaling, int indentLevel)
        {
            // T is fixed to RteScaling so that one stored entity can be either kind.
            return Demand<RteView.RteScaling>(dsddScaling, () =>
            {
                List<string> conversionStrings = new List<string>();
                // A nonzero result from GetConversionStrings gives a linear scaling, even if
                // strings were added to the list. The kind is chosen once, when the entity is
                // created, and the stored entity keeps it.
                bool isSymbolic = dsddScaling.GetConversionStrings(ref conversionStrings) == 0 && conversionStrings.Count > 0;
                return isSymbolic ? new RteView.RteSymbolicScaling(dsddScaling.Name) : new RteView.RteScaling(dsddScaling.Name);
            }, rteScaling =>
            {
                // The common scaling fill runs first and the table fill second. Both results are
                // ignored, so a scaling fill always counts as success.
                this.RteViewBuilder.TranslateRteScaling(dsddScaling, rteScaling, indentLevel);
                RteView.RteSymbolicScaling rteSymbolicScaling = rteScaling as RteView.RteSymbolicScaling;
                if (null != rteSymbolicScaling)
                {
                    this.RteViewBuilder.TranslateRteSymbolicScaling(dsddScaling, rteSymbolicScaling);
                }
                return true;
            });
        }

        internal RteView.RteUnit DemandRteUnit(DDAPI.Unit dsddUnit, int indentLevel)
        {
            return Demand(dsddUnit, () => new RteView.RteUnit(dsddUnit.Name), rteUnit => this.RteViewBuilder.TranslateRteUnit(dsddUnit, rteUnit));
        }

        #endregion
    }
}
