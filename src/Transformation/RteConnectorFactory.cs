/*
 * Turns VDD access points of runnables into RteConnector objects that tie RTE ports together and
 * carry RTE variable names as symbol names. The access points covered are data reads and writes,
 * send and receive points, inter-runnable variable accesses, mode accesses and switches,
 * calibration parameter accesses and client-server calls. Each BuildRteConnector overload obtains
 * a connector and attaches the given RTE port as an input on the providing or writing side, or as
 * an output on the requiring or reading side. Most overloads also copy frame, status or feedback
 * variable names onto the connector. The sender-receiver, calibration and server call overloads
 * look connectors up in one shared three-level map, so calls that resolve to the same key triple
 * reuse and extend one connector. All other overloads, and calls whose port or element cannot be
 * resolved, get a fresh connector every time.
 */
namespace torneTec.TargetLink.RteCodeGenerator.Transformation
{
    #region used namespaces

    using System.Collections.Generic;

    using torneTec.SystemDesk.Components.RteView.RteViewEntities;
    using torneTec.TargetLink.DDAPI;

    #endregion

    /// <summary>
    ///   This class builds RteConnectors according to Composition level VDD objects
    /// </summary>
    internal class RteConnectorFactory
    {
        /// <summary>
        /// Created once per factory and only handed out through TLExternSoftwareComponent; no
        /// method of this class attaches ports or connectors to it.
        /// </summary>
        private readonly RteSwc externSwcForDummyOperationCalls;

        /// <summary>
        /// Map from an outer key, to a port package path, to an element package path (data element,
        /// calibration element or operation), to a connector. The outer key is the runnable's
        /// package path for DataReadAccess and DataWriteAccess, and the port's own package path for
        /// every other cached overload. Entries are only ever added, so every connector stored here
        /// lives as long as the factory.
        /// </summary>
        private readonly Dictionary<string, Dictionary<string, Dictionary<string, RteConnector>>>
            dictionaryRteConnectors;

        /// <summary>
        /// Starts with an empty connector map; sharing only happens between calls made on the same
        /// factory instance, so accesses meant to share a connector must go through one instance.
        /// </summary>
        internal RteConnectorFactory()
        {
            this.externSwcForDummyOperationCalls = new RteSwc("TL_FRAME", "TL_FRAME");  // Generator swc
            // Set before the component can be obtained through TLExternSoftwareComponent, so every
            // caller sees it flagged as having its source code available.
            this.externSwcForDummyOperationCalls.SwcSourceCodeAvailable = true;

            // Dictionary<VDD-Runnable-packagepath, Dictionary<PortPath,Dictionary<SignalPath, RteConnector>>
            this.dictionaryRteConnectors = new Dictionary<string, Dictionary<string, Dictionary<string, RteConnector>>>();
        }

        /// <summary>
        /// Returns the same instance on every call, so a change one caller makes to it is seen by
        /// all others.
        /// </summary>
        internal RteSwc TLExternSoftwareComponent { get { return this.externSwcForDummyOperationCalls; } }

        /// <summary>
        ///   This method is called while building a RteRunnableEntity.
        ///   It adds a new RteConnector with handles a DataReadAccess Element to an existing RteRunnableEntity.
        /// </summary>
        /// <param name = "dsddRunnable">The VDD Runnable.</param>
        /// <param name = "dsddDataReadAccess">The VDD-DataReadAccess.</param>
        /// <param name = "rteRequireSenderReceiverPort">The RTE Port.</param>
        internal void BuildRteConnector(Runnable dsddRunnable, DataReadAccess dsddDataReadAccess, RteRequireSenderReceiverPort rteRequireSenderReceiverPort)
        {
            // Assigned on every branch below, either to an unstored new connector or to one taken
            // from or added to the map, so the code after the branches always has a connector to
            // work on.
            RteConnector rteConnector;
            // Without a receiver port there is no key to share by, so the branch below creates a
            // connector that is not stored and that later calls can never find again.
            ReceiverPort dsddReceiverPort = dsddDataReadAccess.GetReceiverPort();
            if (dsddReceiverPort == null)
            {
                rteConnector = new RteConnector();
            }
            else
            {
                // Same fallback as for a missing port: without a data element the connector is
                // created but not stored.
                DataElement parentElement = dsddDataReadAccess.GetDataElement();
                if (parentElement == null)
                {
                    rteConnector = new RteConnector();
                }
                else
                {
                    // VDD-Objects: DataElement
                    // RTE-Objects: SWC-port and SWC-connector

                    string dataElementPath = RteObjectDictionary.GetPackagePath(parentElement);
                    // The runnable path becomes the outer key, the receiver port path the middle
                    // key and the data element path the innermost key.
                    string rteRequirePortPath = RteObjectDictionary.GetPackagePath(dsddReceiverPort);
                    string vddRunnablePath = RteObjectDictionary.GetPackagePath(dsddRunnable);

                    Dictionary<string, Dictionary<string, RteConnector>> dictionaryRequiredPortConnectors;
                    // Each map level is created on first use: the first access of a runnable adds
                    // its port map, and the first access through a port adds its element map.
                    if (!this.dictionaryRteConnectors.TryGetValue(vddRunnablePath, out dictionaryRequiredPortConnectors))
                    {
                        dictionaryRequiredPortConnectors = new Dictionary<string, Dictionary<string, RteConnector>>();
                        this.dictionaryRteConnectors.Add(vddRunnablePath, dictionaryRequiredPortConnectors);
                    }

                    Dictionary<string, RteConnector> dictionaryConnectors;
                    if (!dictionaryRequiredPortConnectors.TryGetValue(rteRequirePortPath, out dictionaryConnectors))
                    {
                        dictionaryConnectors = new Dictionary<string, RteConnector>();
                        dictionaryRequiredPortConnectors.Add(rteRequirePortPath, dictionaryConnectors);
                    }
                    // Example: two read accesses in one runnable through the same receiver port on
                    // the same data element. The first call finds no entry and stores a new
                    // connector; the second finds it, so both require ports are handed to
                    // AddOutput on one connector. The same access in another runnable gets its own
                    // connector because the outer key differs.
                    if (!dictionaryConnectors.TryGetValue(dataElementPath, out rteConnector))
                    {
                        rteConnector = new RteConnector();
                        dictionaryConnectors.Add(dataElementPath, rteConnector);
                    }
                }
            }

            // Read side: the require port is attached as an output, whether the connector is new,
            // shared or unstored.
            rteConnector.AddOutput(rteRequireSenderReceiverPort);

            // A name is only written when the variable exists. On a shared connector the last
            // access with a frame variable sets the name, and an access without one leaves an
            // earlier name in place.
            Variable dsddFrame = dsddDataReadAccess.GetRteFrameVariable();
            if (dsddFrame != null)
            {
                rteConnector.SignalSymbolName = dsddFrame.Name;
            }

            // The status name follows the same rule independently of the frame name, so on a
            // shared connector the two names can come from different accesses.
            Variable dsddStatus = dsddDataReadAccess.GetRteStatusVariable();
            if (dsddStatus != null)
            {
                rteConnector.SignalStatusSymbolName = dsddStatus.Name;
            }
        }

        /// <summary>
        ///   This method is called while building a RteRunnableEntity.
        ///   It adds a new RteConnector which handles a DataWriteAccess Element to an existing RteRunnableEntity.
        /// </summary>
        /// <param name = "dsddRunnable">The VDD Runnable.</param>
        /// <param name = "dsddDataWriteAccess">The VDD-DataWriteAccess.</param>
        /// <param name = "rteProvideSenderReceiverPort">The RTE Port.</param>
        internal void BuildRteConnector(Runnable dsddRunnable, DataWriteAccess dsddDataWriteAccess, RteProvideSenderReceiverPort rteProvideSenderReceiverPort)
        {
            // Same steps as the read-access overload, with the sender port as the middle key and
            // the RTE port attached as an input instead of an output.
            RteConnector rteConnector;
            // A missing sender port or data element leads to an unstored connector that holds only
            // this call's port.
            SenderPort dsddSenderPort = dsddDataWriteAccess.GetSenderPort();
            if (dsddSenderPort == null)
            {
                rteConnector = new RteConnector();
            }
            else
            {
                DataElement parentElement = dsddDataWriteAccess.GetDataElement();
                if (parentElement == null)
                {
                    rteConnector = new RteConnector();
                }
                else
                {
                    // VDD-Objects: DataElement
                    // RTE-Objects: SWC-port and SWC-connector

                    string dataElementPath = RteObjectDictionary.GetPackagePath(parentElement);
                    string rteProvidePortPath = RteObjectDictionary.GetPackagePath(dsddSenderPort);
                    // The keys are runnable path, sender port path and data element path, in that
                    // order from outer to inner.
                    string vddRunnablePath = RteObjectDictionary.GetPackagePath(dsddRunnable);

                    Dictionary<string, Dictionary<string, RteConnector>> dictionaryProvidedPortConnectors;
                    if (!this.dictionaryRteConnectors.TryGetValue(vddRunnablePath, out dictionaryProvidedPortConnectors))
                    {
                        dictionaryProvidedPortConnectors = new Dictionary<string, Dictionary<string, RteConnector>>();
                        this.dictionaryRteConnectors.Add(vddRunnablePath, dictionaryProvidedPortConnectors);
                    }

                    Dictionary<string, RteConnector> dictionaryConnectors;
                    if (!dictionaryProvidedPortConnectors.TryGetValue(rteProvidePortPath, out dictionaryConnectors))
                    {
                        dictionaryConnectors = new Dictionary<string, RteConnector>();
                        dictionaryProvidedPortConnectors.Add(rteProvidePortPath, dictionaryConnectors);
                    }
                    // Repeated write accesses of one runnable through the same port on the same
                    // data element reuse the connector stored by the first of them.
                    if (!dictionaryConnectors.TryGetValue(dataElementPath, out rteConnector))
                    {
                        rteConnector = new RteConnector();
                        dictionaryConnectors.Add(dataElementPath, rteConnector);
                    }
                }
            }

            // Write side: the provide port becomes an input of the connector.
            rteConnector.AddInput(rteProvideSenderReceiverPort);

            // The frame and status names are taken over only when the variables exist, as in the
            // read-access overload.
            Variable dsddFrame = dsddDataWriteAccess.GetRteFrameVariable();
            if (dsddFrame != null)
            {
                rteConnector.SignalSymbolName = dsddFrame.Name;
            }

            Variable dsddStatus = dsddDataWriteAccess.GetRteStatusVariable();
            if (dsddStatus != null)
            {
                rteConnector.SignalStatusSymbolName = dsddStatus.Name;
            }
        }

        /// <summary>
        ///   This method is called while building a RteRunnableEntity.
        ///   It adds a new RteConnector which handles a InterRunnableVariableWriteAccess Element to an existing RteRunnableEntity.
        /// </summary>
        /// <param name = "dsddRunnable">The VDD Runnable.</param>
        /// <param name = "dsddInterRunnableVariableWriteAccess">The VDD-InterRunnableVariableWriteAccess.</param>
        /// <param name = "rteIrvOutport">The RTE Port.</param>
        internal void BuildRteConnector(Runnable dsddRunnable, InterRunnableVariableWriteAccess dsddInterRunnableVariableWriteAccess, RteIrvOutport rteIrvOutport)
        {
            // IRV accesses are never cached: each call gets its own connector holding only this
            // outport as input.
            RteConnector rteConnector = new RteConnector();
            rteConnector.AddInput(rteIrvOutport);

            // Only a frame name is copied for IRV accesses; no status name is set.
            Variable dsddFrame = dsddInterRunnableVariableWriteAccess.GetRteFrameVariable();
            if (dsddFrame != null)
            {
                rteConnector.SignalSymbolName = dsddFrame.Name;
            }
        }

        /// <summary>
        ///   This method is called while building a RteRunnableEntity.
        ///   It adds a new RteConnector which handles a InterRunnableVariableReadAccess Element to an existing RteRunnableEntity.
        /// </summary>
        /// <param name = "dsddRunnable">The VDD Runnable.</param>
        /// <param name = "dsddInterRunnableVariableReadAccess">The VDD-InterRunnableVariableReadAccess.</param>
        /// <param name = "rteIrvInport">The RTE Port.</param>
        internal void BuildRteConnector(Runnable dsddRunnable, InterRunnableVariableReadAccess dsddInterRunnableVariableReadAccess, RteIrvInport rteIrvInport)
        {
            // Mirror of the IRV write overload: a fresh connector every call, with the inport
            // attached as an output.
            RteConnector rteConnector = new RteConnector();
            rteConnector.AddOutput(rteIrvInport);

            // A missing frame variable leaves the connector without a name copied from this
            // access.
            Variable dsddFrame = dsddInterRunnableVariableReadAccess.GetRteFrameVariable();
            if (dsddFrame != null)
            {
                rteConnector.SignalSymbolName = dsddFrame.Name;
            }
        }

        /// <summary>
        ///   This method is called while building a RteRunnableEntity.
        ///   It adds a new RteConnector with handles a DataReceivePoint Element to an existing RteRunnableEntity.
        /// </summary>
        /// <param name = "dsddRunnable">The VDD Runnable.</param>
        /// <param name = "dsddDataReceivePoint">The VDD-DataReceivePoint.</param>
        /// <param name = "rteRequireSenderReceiverPort">The RTE Port.</param>
        internal void BuildRteConnector(Runnable dsddRunnable, DataReceivePoint dsddDataReceivePoint, RteRequireSenderReceiverPort rteRequireSenderReceiverPort)
        {
            RteConnector rteConnector;
            // A missing receiver port or data element again leads to a connector that is not
            // stored in the map.
            ReceiverPort dsddReceiverPort = dsddDataReceivePoint.GetReceiverPort();
            if (dsddReceiverPort == null)
            {
                rteConnector = new RteConnector();
            }
            else
            {
                DataElement parentElement = dsddDataReceivePoint.GetDataElement();
                if (parentElement == null)
                {
                    rteConnector = new RteConnector();
                }
                else
                {
                    // VDD-Objects: DataElement
                    // RTE-Objects: SWC-port and SWC-connector

                    string dataElementPath = RteObjectDictionary.GetPackagePath(parentElement);
                    // With no runnable path involved, the outer and middle keys are the same port
                    // path string: a port path P and element path E give the entry under P, P, E.
                    string rteRequirePortPath = RteObjectDictionary.GetPackagePath(dsddReceiverPort);

                    // no runnable required: connectors are grouped by port path
                    string vddPortPath = rteRequirePortPath;

                    Dictionary<string, Dictionary<string, RteConnector>> dictionaryRequiredPortConnectors;
                    if (!this.dictionaryRteConnectors.TryGetValue(vddPortPath, out dictionaryRequiredPortConnectors))
                    {
                        dictionaryRequiredPortConnectors = new Dictionary<string, Dictionary<string, RteConnector>>();
                        this.dictionaryRteConnectors.Add(vddPortPath, dictionaryRequiredPortConnectors);
                    }

                    Dictionary<string, RteConnector> dictionaryConnectors;
                    if (!dictionaryRequiredPortConnectors.TryGetValue(rteRequirePortPath, out dictionaryConnectors))
                    {
                        dictionaryConnectors = new Dictionary<string, RteConnector>();
                        dictionaryRequiredPortConnectors.Add(rteRequirePortPath, dictionaryConnectors);
                    }
                    // Example: two runnables each have a receive point on port P for element E.
                    // The first call stores a connector under P, P, E; the second finds it and
                    // hands its require port to AddOutput on that connector as well.
                    if (!dictionaryConnectors.TryGetValue(dataElementPath, out rteConnector))
                    {
                        rteConnector = new RteConnector();
                        dictionaryConnectors.Add(dataElementPath, rteConnector);
                    }
                }
            }

            // Receive side: the require port is attached as an output.
            rteConnector.AddOutput(rteRequireSenderReceiverPort);

            Variable dsddFrame = dsddDataReceivePoint.GetRteFrameVariable();
            if (dsddFrame != null)
            {
                rteConnector.SignalSymbolName = dsddFrame.Name;
            }

            // As with data accesses, a status name is written only when a status variable exists
            // and may overwrite one set by an earlier call.
            Variable dsddStatus = dsddDataReceivePoint.GetRteStatusVariable();
            if (dsddStatus != null)
            {
                rteConnector.SignalStatusSymbolName = dsddStatus.Name;
            }
        }

        /// <summary>
        ///   This method is called while building a RteRunnableEntity.
        ///   It adds a new RteConnector which handles a DataSendPoint Element to an existing RteRunnableEntity.
        /// </summary>
        /// <param name = "dsddRunnable">The VDD Runnable.</param>
        /// <param name = "dsddDataSendPoint">The VDD-DataSendPoint.</param>
        /// <param name = "rteProvideSenderReceiverPort">The RTE SenderReceiverPort.</param>
        internal void BuildRteConnector(Runnable dsddRunnable, DataSendPoint dsddDataSendPoint, RteProvideSenderReceiverPort rteProvideSenderReceiverPort)
        {
            RteConnector rteConnector;
            // Same lookup as the receive-point overload, keyed by the sender port path twice and
            // the data element path innermost.
            SenderPort dsddSenderPort = dsddDataSendPoint.GetSenderPort();
            if (dsddSenderPort == null)
            {
                rteConnector = new RteConnector();
            }
            else
            {
                DataElement parentElement = dsddDataSendPoint.GetDataElement();
                if (parentElement == null)
                {
                    rteConnector = new RteConnector();
                }
                else
                {
                    // VDD-Objects: DataElement
                    // RTE-Objects: SWC-port and SWC-connector

                    string dataElementPath = RteObjectDictionary.GetPackagePath(parentElement);
                    // Because no runnable path is used, send points on the same sender port and
                    // data element share one connector across runnables.
                    string rteProvidePortPath = RteObjectDictionary.GetPackagePath(dsddSenderPort);

                    // no runnable required: connectors are grouped by port path
                    string vddPortPath = rteProvidePortPath;

                    Dictionary<string, Dictionary<string, RteConnector>> dictionaryProvidedPortConnectors;
                    if (!this.dictionaryRteConnectors.TryGetValue(vddPortPath, out dictionaryProvidedPortConnectors))
                    {
                        dictionaryProvidedPortConnectors = new Dictionary<string, Dictionary<string, RteConnector>>();
                        this.dictionaryRteConnectors.Add(vddPortPath, dictionaryProvidedPortConnectors);
                    }

                    Dictionary<string, RteConnector> dictionaryConnectors;
                    if (!dictionaryProvidedPortConnectors.TryGetValue(rteProvidePortPath, out dictionaryConnectors))
                    {
                        dictionaryConnectors = new Dictionary<string, RteConnector>();
                        dictionaryProvidedPortConnectors.Add(rteProvidePortPath, dictionaryConnectors);
                    }
                    // A new connector is stored only when no entry exists for this port and data
                    // element yet.
                    if (!dictionaryConnectors.TryGetValue(dataElementPath, out rteConnector))
                    {
                        rteConnector = new RteConnector();
                        dictionaryConnectors.Add(dataElementPath, rteConnector);
                    }
                }
            }

            // Send side: the provide port becomes an input.
            rteConnector.AddInput(rteProvideSenderReceiverPort);

            Variable dsddFrame = dsddDataSendPoint.GetRteFrameVariable();
            if (dsddFrame != null)
            {
                rteConnector.SignalSymbolName = dsddFrame.Name;
            }

            Variable dsddStatus = dsddDataSendPoint.GetRteStatusVariable();
            if (dsddStatus != null)
            {
                rteConnector.SignalStatusSymbolName = dsddStatus.Name;
            }

            // Only send points copy a feedback variable name. It is stored apart from the signal
            // and status names and, like them, is left untouched when the variable is absent.
            Variable dsddFeedback = dsddDataSendPoint.GetRteFeedbackVariable();
            if (dsddFeedback != null)
            {
                rteConnector.FeedbackStatusSymbolName = dsddFeedback.Name;
            }
        }

        /// <summary>
        ///   This method is called while building a RteRunnableEntity.
        ///   It adds a new RteConnector to an existing RteRunnableEntity.
        /// </summary>
        /// <param name = "dsddRunnable">The VDD Runnable.</param>
        /// <param name = "dsddModeAccessPoint">The VDD-ModeAccessPoint.</param>
        /// <param name = "rteRequireModePort">The RTE requireModePort.</param>
        internal void BuildRteConnector(Runnable dsddRunnable, ModeAccessPoint dsddModeAccessPoint, RteRequireModePort rteRequireModePort)
        {
            // Mode access connectors are never cached: each call builds one connector with a
            // single output.
            RteConnector rteConnector = new RteConnector();

            Variable dsddFrame = dsddModeAccessPoint.GetRteFrameVariable();
            if (dsddFrame != null)
            {
                rteConnector.SignalSymbolName = dsddFrame.Name;
            }

            // Traced after the name is set, so the message shows the frame variable name when
            // there is one; if there is none, the text shows the connector's initial name.
            Diagnostic.Service.Trace(5, "Connector " + rteConnector.SignalSymbolName + " was created");
            rteConnector.AddOutput(rteRequireModePort);
            Diagnostic.Service.Trace(6, "Output " + rteRequireModePort.Name + " was added to connector");
        }

        /// <summary>
        ///   This method is called while building a ModeDeclaration.
        ///   It adds a new RteConnector to an existing RteRunnableEntity.
        /// </summary>
        /// <param name = "dsddModeAccessPoint">The VDD-ModeAccessPoint.</param>
        /// <param name = "rteRequireModePort">The RTE requireModePort.</param>
        internal void BuildRteConnector(ModeAccessPoint dsddModeAccessPoint, RteRequireModePort rteRequireModePort)
        {
            // Same steps as the runnable overload above: a fresh, unstored connector each call,
            // named from the frame variable if present, with the require mode port as its output.
            RteConnector rteConnector = new RteConnector();

            Variable dsddFrame = dsddModeAccessPoint.GetRteFrameVariable();
            if (dsddFrame != null)
            {
                rteConnector.SignalSymbolName = dsddFrame.Name;
            }

            Diagnostic.Service.Trace(5, "Connector " + rteConnector.SignalSymbolName + " was created");
            rteConnector.AddOutput(rteRequireModePort);
            Diagnostic.Service.Trace(6, "Output " + rteRequireModePort.Name + " was added to connector");
        }

        /// <summary>
        ///   This method is called while building a RteRunnableEntity.
        ///   It adds a new RteConnector to an existing RteRunnableEntity.
        /// </summary>
        /// <param name = "dsddRunnable">The VDD Runnable.</param>
        /// <param name = "dsddModeSwitchPoint">The VDD-ModeSwitchPoint.</param>
        /// <param name = "rteProvideModePort">The RTE provideModePort.</param>
        internal void BuildRteConnector(Runnable dsddRunnable, ModeSwitchPoint dsddModeSwitchPoint, RteProvideModePort rteProvideModePort)
        {
            // Switch side: a fresh connector each call, with the provide mode port attached as an
            // input rather than an output.
            RteConnector rteConnector = new RteConnector();
            Variable dsddFrame = dsddModeSwitchPoint.GetRteFrameVariable();
            if (dsddFrame != null)
            {
                rteConnector.SignalSymbolName = dsddFrame.Name;
            }

            Diagnostic.Service.Trace(5, "Connector " + rteConnector.SignalSymbolName + " was created");
            rteConnector.AddInput(rteProvideModePort);
            Diagnostic.Service.Trace(6, "Input " + rteProvideModePort.Name + " was added to connector");
        }

        /// <summary>
        ///   This method is called while building a RteSWC or RteRunnableEntity.
        ///   It adds a new RteConnector to an existing RteSWC or RteRunnableEntity.
        /// </summary>
        /// <param name = "dsddRunnable">The VDD Runnable.</param>
        /// <param name = "dsddCalPrmAccessPoint">The VDD-CalprmAccessPoint.</param>
        /// <param name = "rteRequireCalprmPort">The RTE requireCalprmPort.</param>
        internal bool BuildRteConnector(Runnable dsddRunnable, CalPrmAccessPoint dsddCalPrmAccessPoint, RteRequireCalprmPort rteRequireCalprmPort)
        {
            // Tells the caller whether this call created a connector. It is true for both unstored
            // fallbacks and for a new map entry, and false only when a connector already stored
            // under the same port and calibration element is reused.
            bool newCalprmConnectorAdded = false;
            RteConnector rteConnector;
            // Without a require calibration port, or without a calibration element, the connector
            // is created but not stored, and the method still returns true.
            RequireCalPrmPort dsddRequireCalprmPort = dsddCalPrmAccessPoint.GetRequireCalPrmPort();
            if (dsddRequireCalprmPort == null)
            {
                rteConnector = new RteConnector();
                Diagnostic.Service.Trace(5, "Connector was created");
                newCalprmConnectorAdded = true;
            }
            else
            {
                CalPrmElement calPrmElement = dsddCalPrmAccessPoint.GetCalPrmElement();                
                if (calPrmElement == null)
                {
                    rteConnector = new RteConnector();
                    Diagnostic.Service.Trace(5, "Connector was created");
                    newCalprmConnectorAdded = true;
                }
                else
                {
                    string calPrmElementPath = RteObjectDictionary.GetPackagePath(calPrmElement);                    
                    string rteRequiresPortPath = RteObjectDictionary.GetPackagePath(dsddRequireCalprmPort);
                    // As with send and receive points, the require port path serves as both the
                    // outer and the middle key; the calibration element path is the innermost key.
                    string vddPortPath = rteRequiresPortPath;

                    Dictionary<string, Dictionary<string, RteConnector>> dictionaryRequiredPortConnectors;
                    if (!this.dictionaryRteConnectors.TryGetValue(vddPortPath, out dictionaryRequiredPortConnectors))
                    {
                        dictionaryRequiredPortConnectors = new Dictionary<string, Dictionary<string, RteConnector>>();
                        this.dictionaryRteConnectors.Add(vddPortPath, dictionaryRequiredPortConnectors);
                    }

                    Dictionary<string, RteConnector> dictionaryConnectors;
                    if (!dictionaryRequiredPortConnectors.TryGetValue(rteRequiresPortPath, out dictionaryConnectors))
                    {
                        dictionaryConnectors = new Dictionary<string, RteConnector>();
                        dictionaryRequiredPortConnectors.Add(rteRequiresPortPath, dictionaryConnectors);
                    }

                    // Reuse case: the port joins a connector from an earlier call and the method
                    // returns false. Example: two accesses to element C through port R. The first
                    // returns true, the second false, and both require ports are passed to
                    // AddOutput on the one connector.
                    if (dictionaryConnectors.TryGetValue(calPrmElementPath, out rteConnector))
                    {                        
                        Diagnostic.Service.Trace(5, "_Connector was found for " + rteRequiresPortPath + " & " + rteRequiresPortPath);
                    }
                    else
                    {
                        rteConnector = new RteConnector();
                        Diagnostic.Service.Trace(5, "Connector was created for " + rteRequiresPortPath + " & " + rteRequiresPortPath);
                        dictionaryConnectors.Add(calPrmElementPath, rteConnector);
                        newCalprmConnectorAdded = true;
                    }
                }
            }

            // The output is added on every path, including the reuse case.
            rteConnector.AddOutput(rteRequireCalprmPort);
            Diagnostic.Service.Trace(6, "Output " + rteRequireCalprmPort.Name + " was added to connector");
            return newCalprmConnectorAdded;
        }

        /// <summary>
        /// This method is called while building a RteRunnableEntity.
        /// It adds a new RteConnector with handles a SynchronousServerCallPoint Element to an existing RteRunnableEntity.
        /// </summary>
        /// <param name="dsddRunnable">The VDD Runnable.</param>
        /// <param name="dsddSynchronousServerCallPoint">The VDD-SynchronousServerCallPoint.</param>
        /// <param name="rteRequireClientServerPort">The RTE Port.</param>
        internal void BuildRteConnector(Runnable dsddRunnable, SynchronousServerCallPoint dsddSynchronousServerCallPoint, RteRequireClientServerPort rteRequireClientServerPort, RteProvideClientServerPort rteProvideClientServerPort)
        {
            RteConnector rteConnector;
            // A missing client port or operation yields an unstored connector, which is then
            // filled in the same way as a stored one.
            ClientPort dsddClientPort = dsddSynchronousServerCallPoint.GetClientPort();         
            if (dsddClientPort == null)
            {
                rteConnector = new RteConnector();
                Diagnostic.Service.Trace(5, "Connector was created");
            }
            else
            {
                Operation operation = dsddSynchronousServerCallPoint.GetOperation();
                if (operation == null)
                {
                    rteConnector = new RteConnector();
                    Diagnostic.Service.Trace(5, "Connector was created");
                }
                else
                {
                    // VDD-Objects: ServerCallPoint
                    // RTE-Objects: SWC-port and SWC-connector

                    string operationPath = RteObjectDictionary.GetPackagePath(operation);
                    string dsddClientPortPath = RteObjectDictionary.GetPackagePath(dsddClientPort);
                    // Keyed by the client port path twice and the operation path innermost, so
                    // every call point on the same client port and operation shares one connector,
                    // in any runnable.
                    string vddPortPath = dsddClientPortPath;

                    Dictionary<string, Dictionary<string, RteConnector>> dictionaryClientPortConnectors;
                    if (!this.dictionaryRteConnectors.TryGetValue(vddPortPath, out dictionaryClientPortConnectors))
                    {
                        dictionaryClientPortConnectors = new Dictionary<string, Dictionary<string, RteConnector>>();
                        this.dictionaryRteConnectors.Add(vddPortPath, dictionaryClientPortConnectors);
                    }

                    Dictionary<string, RteConnector> dictionaryConnectors;
                    if (!dictionaryClientPortConnectors.TryGetValue(dsddClientPortPath, out dictionaryConnectors))
                    {
                        dictionaryConnectors = new Dictionary<string, RteConnector>();
                        dictionaryClientPortConnectors.Add(dsddClientPortPath, dictionaryConnectors);
                    }

                    // A found connector already carries the server port attached by an earlier
                    // call, which the input check below relies on.
                    if (dictionaryConnectors.TryGetValue(operationPath, out rteConnector))
                    {
                        Diagnostic.Service.Trace(5, "_Connector was found for " + dsddClientPortPath + " & " + operationPath);
                    }
                    else
                    {
                        rteConnector = new RteConnector();
                        dictionaryConnectors.Add(operationPath, rteConnector);
                        Diagnostic.Service.Trace(5, "Connector was created for " + dsddClientPortPath + " & " + operationPath);
                    }
                }
            }

            // Only the first call on a connector attaches a server port; if the connector already
            // has any input, the given provide port is only traced. Example: call points A then B
            // on port P and operation O, passing provide ports S1 and S2. After A the inputs hold
            // S1; B finds Inputs.Count at 1, so S2 is skipped, while both require ports are added
            // as outputs.
            if (rteConnector.Inputs.Count < 1)
            {
              rteConnector.AddInput(rteProvideClientServerPort);
              Diagnostic.Service.Trace(6, "Input " + rteProvideClientServerPort.Name + " was added to connector");
            }
            else
            {
              Diagnostic.Service.Trace(6, "Input " + rteProvideClientServerPort.Name + " was NOT added to connector");
            }

            // Every call adds its require port as an output, whether or not the provide port was
            // taken.
            rteConnector.AddOutput(rteRequireClientServerPort);
            Diagnostic.Service.Trace(6, "Output " + rteRequireClientServerPort.Name + " was added to connector");            
        }

        /// <summary>
        /// This method is called while building a RteSWC.
        /// It adds a new RteConnector with handles a AsynchronousServerCallPoint Element to an existing RteSWC.
        /// </summary>
        /// <param name="dsddRunnable">The VDD Runnable.</param>
        /// <param name="dsddAsynchronousServerCallPoint">The VDD-AsynchronousServerCallPoint.</param>
        /// <param name="rteRequireClientServerPort">The RTE Port.</param>
        internal void BuildRteConnector(Runnable dsddRunnable, AsynchronousServerCallPoint dsddAsynchronousServerCallPoint, RteRequireClientServerPort rteRequireClientServerPort, RteProvideClientServerPort rteProvideClientServerPort)
        {
            RteConnector rteConnector;
            // Uses the same key scheme and the same map as the synchronous overload, so a
            // synchronous and an asynchronous call point on the same client port and operation
            // reach one shared connector.
            ClientPort dsddClientPort = dsddAsynchronousServerCallPoint.GetClientPort();
            if (dsddClientPort == null)
            {
                rteConnector = new RteConnector();
                Diagnostic.Service.Trace(5, "Connector was created");
            }
            else
            {
                Operation operation = dsddAsynchronousServerCallPoint.GetOperation();
                if (operation == null)
                {
                    rteConnector = new RteConnector();
                    Diagnostic.Service.Trace(5, "Connector was created");
                }
                else
                {
                    // VDD-Objects: ServerCallPoint
                    // RTE-Objects: SWC-port and SWC-connector

                    string operationPath = RteObjectDictionary.GetPackagePath(operation);
                    string dsddClientPortPath = RteObjectDictionary.GetPackagePath(dsddClientPort);
                    string vddPortPath = dsddClientPortPath;

                    Dictionary<string, Dictionary<string, RteConnector>> dictionaryClientPortConnectors;
                    if (!this.dictionaryRteConnectors.TryGetValue(vddPortPath, out dictionaryClientPortConnectors))
                    {
                        dictionaryClientPortConnectors = new Dictionary<string, Dictionary<string, RteConnector>>();
                        this.dictionaryRteConnectors.Add(vddPortPath, dictionaryClientPortConnectors);
                    }

                    Dictionary<string, RteConnector> dictionaryConnectors;
                    if (!dictionaryClientPortConnectors.TryGetValue(dsddClientPortPath, out dictionaryConnectors))
                    {
                        dictionaryConnectors = new Dictionary<string, RteConnector>();
                        dictionaryClientPortConnectors.Add(dsddClientPortPath, dictionaryConnectors);
                    }

                    // Found connectors keep the inputs and outputs attached by earlier call
                    // points, synchronous or asynchronous.
                    if (dictionaryConnectors.TryGetValue(operationPath, out rteConnector))
                    {
                        Diagnostic.Service.Trace(5, "_Connector was found for " + dsddClientPortPath + " & " + operationPath);
                    }
                    else
                    {
                        rteConnector = new RteConnector();
                        dictionaryConnectors.Add(operationPath, rteConnector);
                        Diagnostic.Service.Trace(5, "Connector was created for " + dsddClientPortPath + " & " + operationPath);
                    }
                }
            }

            // As in the synchronous overload, the server side is attached only once: a shared
            // connector that already has a provide port keeps it.
            rteConnector.AddOutput(rteRequireClientServerPort);
            Diagnostic.Service.Trace(6, "Output " + rteRequireClientServerPort.Name + " was added to connector");
            if (rteConnector.Inputs.Count < 1)
            {
              rteConnector.AddInput(rteProvideClientServerPort);
              Diagnostic.Service.Trace(6, "Input " + rteProvideClientServerPort.Name + " was added to connector");
            }
            else
            {
              Diagnostic.Service.Trace(6, "Input " + rteProvideClientServerPort.Name + " was NOT added to connector");
            }
        }

        /// <summary>
        /// This method is called while building a RteRunnableEntity.
        /// It adds a new RteConnector to an existing RteRunnable.
        /// </summary>
        /// <param name="dsddRunnable">The VDD Runnable.</param>
        /// <param name="dsddAsynchronousServerCallResultPoint">The VDD-AsynchronousServerCallResultPoint.</param>
        /// <param name="rteRequireClientServerPort">The RTE requireClientServerPort.</param>
        /// <param name="rteProvideClientServerPort">The RTE provideClientServerPort.</param>
        internal void BuildRteConnector(Runnable dsddRunnable, AsynchronousServerCallResultPoint dsddAsynchronousServerCallResultPoint, RteRequireClientServerPort rteRequireClientServerPort, RteProvideClientServerPort rteProvideClientServerPort)
        {
            // Result points are never cached: each call builds a connector linking one require
            // port (output) to one provide port (input), with no symbol names set.
            RteConnector rteConnector = new RteConnector();
            Diagnostic.Service.Trace(5, "Connector was created");

            rteConnector.AddOutput(rteRequireClientServerPort);
            Diagnostic.Service.Trace(6, "Output " + rteRequireClientServerPort.Name + " was added to connector");

            rteConnector.AddInput(rteProvideClientServerPort);
            Diagnostic.Service.Trace(6, "Input " + rteProvideClientServerPort.Name + " was added to connector");
        }

        /// <summary>
        /// This method is called while building a RteSWC.
        /// It adds a new RteConnector to an existing RteSWC.
        /// </summary>
        /// <param name="dsddRunnable">The VDD Runnable.</param>        
        /// <param name="rteProvideClientServerPort">The RTE provideClientServerPort.</param>
        internal void BuildRteConnector(Runnable dsddRunnable, RteProvideClientServerPort rteProvideClientServerPort, RteRequireClientServerPort rteRequireClientServerPort)
        {
            // Links two RTE ports directly, without any VDD access point. A fresh, unstored
            // connector is built on every call, and no symbol names are set.
            RteConnector rteConnector = new RteConnector();
            Diagnostic.Service.Trace(5, "Connector was created");

            // The parameters come in provide-then-require order, but the require port is attached
            // first, as the output.
            rteConnector.AddOutput(rteRequireClientServerPort);
            Diagnostic.Service.Trace(6, "Output " + rteRequireClientServerPort.Name + " was added to connector");

            rteConnector.AddInput(rteProvideClientServerPort);
            Diagnostic.Service.Trace(6, "Input " + rteProvideClientServerPort.Name + " was added to connector");
        }
    }
}
