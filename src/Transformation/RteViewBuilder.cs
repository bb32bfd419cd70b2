/*
 * Translates objects read through the DD API into entities of the RTE view model: software
 * components, runnables, events, ports, data elements, calibration parameters, data types,
 * scalings and mode groups, plus tasks, unused types and custom include files at subsystem level.
 * Each Translate method fills an RTE object it is handed, and the Demand, Get and Create calls on
 * the shared DemandingServer supply the RTE objects for related DD objects. The DemandingServer is
 * built with a reference to this builder. At subsystem level TranslateSubsystemComponents demands
 * every software component under the AUTOSAR root. TranslateRteSwcChildren demands runnables
 * before events, and TranslateRteRunnableChildren walks each kind of access and call point of a
 * runnable. DD reads report their outcome as a ushort result where zero means success, and most
 * properties here are copied only when that result is zero.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using RteView = torneTec.SystemDesk.Components.RteView.RteViewEntities;
using DDAPI = torneTec.TargetLink.DDAPI;
using Messages = torneTec.TargetLink.RteCodeGenerator.Messages;

namespace torneTec.TargetLink.RteCodeGenerator.Transformation
{
    /// <summary>
    /// Holds the view root, the DemandingServer and the operation call handler set up in the
    /// constructor. Beyond these, all translation state lives in the RTE objects being filled and
    /// in the server.
    /// </summary>
    class RteViewBuilder
    {
        /// <summary>
        /// Matches the Scaling.GetLinearMin and GetLinearMax method groups: the limit is written
        /// through the ref argument, and the returned ushort is the result code, zero on success.
        /// </summary>
        delegate ushort GetLinearMinMaxDelegate(ref double value);

        /// <summary>
        /// Fills an RTE scaling from a DD scaling. The unit is demanded one indent level deeper,
        /// and only when its reference resolves without error to an object. The default value is
        /// copied only when it reads successfully and is non-empty. The range is always assigned,
        /// so it ends up null unless both linear limits could be read.
        /// </summary>
        internal void TranslateRteScaling(DDAPI.Scaling dsddScaling, RteView.RteScaling rteScaling, int indentLevel)
        {
            ushort errorCode = 0;

            DDAPI.Unit dsddUnitRef = dsddScaling.GetUnitRefTarget(ref errorCode);
            if (errorCode == 0)
            {
                if (dsddUnitRef != null)
                {
                    rteScaling.Unit = DemandingServer.DemandRteUnit(dsddUnitRef, indentLevel + 1);
                }
            }

            string defaultValue = string.Empty;
            // errorCode is reassigned here, so a failed unit lookup above has no effect on whether
            // the default value is taken.
            errorCode = dsddScaling.GetDefaultValue(ref defaultValue);
            if (errorCode == 0)
            {
                if (!String.IsNullOrEmpty(defaultValue))
                {
                    rteScaling.DefaultValue = defaultValue;
                }
            }

            // GetRteRange reads both linear limits through the delegate helper; a single failed
            // read leaves Range null.
            rteScaling.Range = GetRteRange(dsddScaling);
        }

        /// <summary>
        /// Translates a DD Scaling to a Symbolic Scaling. The conversion table entries are combined with the conversion strings. When the
        /// DD enumeration is translated, for each entry a symbolic value with the corresponding string is created.
        /// </summary>
        /// <param name="dsddScaling">DD Scaling with conversion table & conversion strings</param>
        /// <param name="rteSymbolicScaling">Symbolic Scaling to be filled.</param>
        internal void TranslateRteSymbolicScaling(DDAPI.Scaling dsddScaling, RteView.RteSymbolicScaling rteSymbolicScaling)
        {
            ushort errorCode = 0;
            // An empty array is passed in so GetConversionTable has a non-null reference to
            // replace. A nonzero result, a null table or a table with no cells returns early and
            // leaves the symbolic table untouched.
            double[,] conversionTable = new double[0, 0];
            errorCode = dsddScaling.GetConversionTable(ref conversionTable);
            if (errorCode != 0 || conversionTable == null || conversionTable.Length == 0)
            {
                return;
            }
            List<double> valueList = new List<double>();
            // foreach over a two-dimensional array visits cells in row-major order, so a 2x2 table
            // {{a,b},{c,d}} becomes the list a, b, c, d. This flattened order is what pairs with
            // the conversion strings below.
            foreach (double value in conversionTable)
            {
                valueList.Add(value);
            }
            int count = valueList.Count;
            if (count < 1)
            {
                return;
            }
            List<string> conversionStringList = new List<string>();
            errorCode = dsddScaling.GetConversionStrings(ref conversionStringList);
            // The strings must match the flattened values one to one. With 3 values and 2 strings
            // nothing is added at all, rather than a partial table.
            if (errorCode != 0 || conversionStringList.Count != count)
            {
                return;
            }

            for (int i = 0; i < count; i++)
            {
                // Each string maps to a point range whose minimum and maximum are both the paired
                // value. For values {0,1,2} and strings {Off,On,Err}, Off gets the range 0..0 and
                // Err gets 2..2.
                rteSymbolicScaling.SymbolicTable.Add(conversionStringList[i], GetRteRange(valueList[i]));
            }
        }
        
        /// <summary>
        /// Reports whether a DD unit can be used. For an SI unit it returns false when the SI
        /// exponents cannot be read or the returned array does not hold exactly seven entries.
        /// Every other unit kind returns true.
        /// </summary>
        internal bool TranslateRteUnit(DDAPI.Unit dsddUnit, RteView.RteUnit rteUnit)
        {
            ushort errorCode = 0;

            DDAPI.UnitTypeEnum dsddUnitTypeEnum = (DDAPI.UnitTypeEnum)0;
            errorCode = dsddUnit.GetUnitType(ref dsddUnitTypeEnum);

            switch (dsddUnitTypeEnum)
            {
                case DDAPI.UnitTypeEnum.SI:
                    // The seven-entry array is only the buffer passed by ref. The length test
                    // after the call checks what GetSI_Exponents hands back, not this initial
                    // array.
                    int[] exponents = new int[7];
                    errorCode = dsddUnit.GetSI_Exponents(ref exponents);
                    if (errorCode != 0 || exponents == null || exponents.Length != 7)
                    {
                        return false;
                    }
                    break;
                case DDAPI.UnitTypeEnum.ASAM_TransferFormat:
                    // No properties are set for the unit. Only the name is used to reference the unit.
                    break;
                default:
                    break;
            }
            return true;
        }

        /// <summary>
        /// Builds a linear range from the scaling's linear minimum and maximum. If either read
        /// fails the whole range is null, so callers never receive a range with only one limit.
        /// </summary>
        RteView.RteRange GetRteRange(DDAPI.Scaling dsddScaling)
        {
            // The method groups convert to GetLinearMinMaxDelegate, so one helper can read either
            // limit and check its result code.
            RteView.RteLimit min = GetRteLimit(dsddScaling.GetLinearMin);
            RteView.RteLimit max = GetRteLimit(dsddScaling.GetLinearMax);

            if (null != min && null != max)
            {
                return new RteView.RteRange(min, max);
            }

            return null;
        }

        /// <summary>
        /// Builds a degenerate range whose minimum and maximum are the same value, used for single
        /// symbolic table entries. A value of 5.0 gives the range 5.0..5.0.
        /// </summary>
        RteView.RteRange GetRteRange(double value)
        {
            RteView.RteLimit min = GetRteLimit(value);
            // Two separate limit objects are created, rather than one instance shared by both ends
            // of the range.
            RteView.RteLimit max = GetRteLimit(value);
            return new RteView.RteRange(min, max);
        }

        /// <summary>
        /// Calls the supplied reader with a zero-initialised value and wraps the result as a linear
        /// limit only when the reader returns zero. Any nonzero code yields null, which GetRteRange
        /// turns into a missing range.
        /// </summary>
        RteView.RteLimit GetRteLimit(GetLinearMinMaxDelegate dsddScaling_GetLinearMinMax)
        {
            double value = 0.0;
            if (0 == dsddScaling_GetLinearMinMax(ref value))
            {
                return new RteView.RteLimit(RteView.RteLimitType.Linear, value);
            }
            return null;
        }

        /// <summary>
        /// Wraps a known value as a linear limit without any DD read, so this overload never
        /// returns null.
        /// </summary>
        RteView.RteLimit GetRteLimit(double value)
        {
            return new RteView.RteLimit(RteView.RteLimitType.Linear, value);
        }
        

        /// <summary>
        /// Fills an RTE data type from a DD typedef: the view entity link, invalid value, scaling,
        /// width and array element type, then one demanded data type per component. Callers may
        /// pass the widths and array element typedef they already know; when these are null they
        /// are read from the typedef itself. Nested demands use indentLevel + 1, and the method
        /// returns true in every case.
        /// </summary>
        internal bool TranslateRteDataType(DDAPI.Typedef dsddTypedef, uint[] widths, DDAPI.Typedef dsddTypedefArrayElement, RteView.RteDataType rteDataType, int indentLevel)  
        {
            // The link back to the typedef is set first. Port translation later reads
            // DataType.SystemDeskEntity as a Typedef to check for invalid values.
            rteDataType.SystemDeskEntity = dsddTypedef;

            // AUTOSAR: is InvalidValue defined?
            if (dsddTypedef.HasProperty("InvalidValue"))
            {
                double dsddTypedefInvalidValue = 0.0;
                dsddTypedef.GetInvalidValue(ref dsddTypedefInvalidValue);
                rteDataType.InvalidValue = dsddTypedefInvalidValue;
            }

            // AUTOSAR: is Scaling defined?
            DDAPI.Scaling dsddScaling = dsddTypedef.GetScaling();
            if (null != dsddScaling)
            {
                // A scaling demand that yields null is simply not added; the rest of the data type
                // is still filled.
                RteView.RteScaling rteScaling = DemandingServer.DemandRteScaling(dsddScaling, indentLevel + 1);
                if (null != rteScaling)
                {
                    rteDataType.AddScaling(rteScaling);
                }
            }

            // AUTOSAR: is Width defined?
            if (null == widths)
            {
                widths = dsddTypedef.GetWidths(true);
            }
            if (null != widths && widths.Length > 0)
            {
                // One dimension gives its length as the width, and two dimensions give their
                // product, so {3, 4} gives 12. With three or more dimensions Width is left as it
                // was.
                if (widths.Length == 1)
                {
                    rteDataType.Width = widths[0];
                }
                else if (widths.Length == 2)
                {
                    rteDataType.Width = widths[0] * widths[1];
                }
                
                // The element type lookup runs only when some width is present, so a typedef
                // without widths never gets an ArrayDataType, even when an element reference
                // exists.
                if (null == dsddTypedefArrayElement)
                {
                    dsddTypedefArrayElement = dsddTypedef.GetAutosarArrayElementRef();
                }
                if (null != dsddTypedefArrayElement)
                {
                    // The array element type is demanded one indent level deeper and is assigned
                    // only when the demand returns an object.
                    RteView.RteDataType rteDataTypeArrayElement = DemandingServer.DemandRteDataType(dsddTypedefArrayElement, indentLevel + 1);
                    if (null != rteDataTypeArrayElement)
                    {
                        rteDataType.ArrayDataType = rteDataTypeArrayElement;
                    }
                }
            }

            // Each component with a resolvable typedef becomes a named child. Components without a
            // typedef are skipped without a message.
            foreach (DDAPI.TypedefComponent dsddTypedefComponent in dsddTypedef.GetComponents())
            {
                DDAPI.Typedef dsddTypedefComponentTypedef = dsddTypedefComponent.GetTypedef();
                if (null != dsddTypedefComponentTypedef)
                {
                    // The width declared on the component itself and the width of its typedef are
                    // read separately so that the two can be compared.
                    uint[] dsddTypedefComponentWidths = dsddTypedefComponent.GetWidths(); // related to the component
                    uint[] dsddTypedefComponentTypedefWidths = dsddTypedefComponentTypedef.GetWidths(true); // related to the component 

                    // A mismatch only submits an error message. The component is still demanded
                    // and added below, using the typedef's type.
                    if (!dsddTypedefComponentWidths.IsEqual(dsddTypedefComponentTypedefWidths))
                    {
                        new Messages.TypedefComponentsContainsWidthErrorMessage(dsddTypedefComponent, dsddTypedef.NormalizedPath, dsddTypedefComponent.Name, dsddTypedefComponentTypedef.NormalizedPath).Submit();
                    }

                    RteView.RteDataType rteDataTypeChild = DemandingServer.DemandRteDataType(dsddTypedefComponentTypedef, indentLevel + 1);
                    if (null != rteDataTypeChild)
                    {
                        // Components are added under the component name, in the order
                        // GetComponents returns them.
                        rteDataType.AddComponent(dsddTypedefComponent.Name, rteDataTypeChild);
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Fills the specified Rte event with event kind and wait point if possible.
        /// </summary>
        /// <param name="dsddRteEvent">The original event.</param>
        /// <param name="rteAsynchronousServerCallReturnsEvent">The event to get the wait point.</param>
        internal void TranslateRteEvent(DDAPI.RteEvent dsddRteEvent, RteView.RteAsynchronousServerCallReturnsEvent rteAsynchronousServerCallReturnsEvent)
        {
            // The wait point is looked up on the runnable that owns the event and then demanded as
            // an RTE wait point. Without a runnable or a wait point the event gets no WaitPoint,
            // but it is still attached to its runnable below.
            DDAPI.Runnable dsddRunnable = dsddRteEvent.GetRunnable();
            if (null != dsddRunnable)
            {
                DDAPI.WaitPoint dsddWaitPoint = dsddRunnable.GetWaitPoint(dsddRteEvent);
                if (null != dsddWaitPoint)
                {
                    rteAsynchronousServerCallReturnsEvent.WaitPoint = DemandingServer.DemandRteWaitPoint(dsddWaitPoint);
                }
            }

            // GetRunnableRefTarget is passed as a method group, so AddEventToRunnable can resolve
            // the runnable and check the result code itself.
            AddEventToRunnable(dsddRteEvent.GetRunnableRefTarget, rteAsynchronousServerCallReturnsEvent);
        }

        /// <summary>
        /// Data receive error events carry no wait point; they are only attached to their runnable.
        /// </summary>
        internal void TranslateRteEvent(DDAPI.RteEvent dsddRteEvent, RteView.RteDataReceiveErrorEvent rteDataReceivedErrorEvent)
        {
            AddEventToRunnable(dsddRteEvent.GetRunnableRefTarget, rteDataReceivedErrorEvent);
        }

        /// <summary>
        /// Fills the specified Rte event with event kind and wait point if possible.
        /// </summary>
        /// <param name="dsddRteEvent">The original event.</param>
        /// <param name="rteDataReceivedEvent">The event to get the wait point.</param>
        internal void TranslateRteEvent(DDAPI.RteEvent dsddRteEvent, RteView.RteDataReceivedEvent rteDataReceivedEvent)
        {
            // Same wait point lookup as for asynchronous server call returns events: the runnable
            // first, then the wait point tied to this event, with each step skipped when it yields
            // null.
            DDAPI.Runnable dsddRunnable = dsddRteEvent.GetRunnable();
            if (null != dsddRunnable)
            {
                DDAPI.WaitPoint dsddWaitPoint = dsddRunnable.GetWaitPoint(dsddRteEvent);
                if (null != dsddWaitPoint)
                {
                    rteDataReceivedEvent.WaitPoint = DemandingServer.DemandRteWaitPoint(dsddWaitPoint);
                }
            }

            AddEventToRunnable(dsddRteEvent.GetRunnableRefTarget, rteDataReceivedEvent);
        }

        /// <summary>
        /// Fills the specified Rte event with event kind and wait point if possible.
        /// Adding the event to the runnable supported calleds.
        /// </summary>
        /// <param name="dsddRteEvent">The original event.</param>
        /// <param name="rteDataSendCompletedEvent">The event to get the wait point.</param>
        internal void TranslateRteEvent(DDAPI.RteEvent dsddRteEvent, RteView.RteDataSendCompletedEvent rteDataSendCompletedEvent)
        {
            // Here the event is attached before its wait point is resolved, the reverse order of
            // the other overloads. The wait point is then set on the same event object.
            AddEventToRunnable(dsddRteEvent.GetRunnableRefTarget, rteDataSendCompletedEvent);

            DDAPI.Runnable dsddRunnable = dsddRteEvent.GetRunnable();
            if (null != dsddRunnable)
            {
                DDAPI.WaitPoint dsddWaitPoint = dsddRunnable.GetWaitPoint(dsddRteEvent);
                if (null != dsddWaitPoint)
                {
                    rteDataSendCompletedEvent.WaitPoint = DemandingServer.DemandRteWaitPoint(dsddWaitPoint);
                }
            }
        }

        /// <summary>
        /// Demands a provide client-server port for the event's runnable and adds it to the RTE
        /// runnable; no RTE event object is attached. The method returns early when the event has
        /// no runnable, or when that runnable is not yet in the view.
        /// </summary>
        internal void TranslateRteEvent(DDAPI.RteEvent dsddRteEvent)
        {
            DDAPI.Runnable dsddRunnable = dsddRteEvent.GetRunnable();
            if (null == dsddRunnable)
            {
                return;
            }
            // GetRteRunnable is used here instead of a Demand call, and a null result ends the
            // method, so nothing is added for a runnable that is not yet in the view.
            RteView.RteRunnable rteRunnable = DemandingServer.GetRteRunnable(dsddRunnable);
            if (null == rteRunnable)
            {
                return;
            }
            RteView.RteProvideClientServerPort rteProvideClientServerPort = DemandingServer.DemandRteProvideClientServerPort(dsddRunnable, dsddRteEvent);
            if (null != rteProvideClientServerPort)
            {
                rteRunnable.AddProvideClientServerPort(rteProvideClientServerPort);
            }
        }

        /// <summary>
        /// Mode switch events are only attached to their runnable; no wait point is resolved for
        /// them.
        /// </summary>
        internal void TranslateRteEvent(DDAPI.RteEvent dsddRteEvent, RteView.RteModeSwitchEvent rteModeSwitchEvent)
        {
            AddEventToRunnable(dsddRteEvent.GetRunnableRefTarget, rteModeSwitchEvent);
        }

        /// <summary>
        /// Timing events are only attached to their runnable, with no wait point lookup.
        /// </summary>
        internal void TranslateRteEvent(DDAPI.RteEvent dsddRteEvent, RteView.RteTimingEvent rteTimingEvent)
        {
            AddEventToRunnable(dsddRteEvent.GetRunnableRefTarget, rteTimingEvent);
        }

        /// <summary>
        /// Mode switched ack events take the wait point tied to the event on its runnable, like
        /// data received events, and are then attached.
        /// </summary>
        internal void TranslateRteEvent(DDAPI.RteEvent dsddRteEvent, RteView.RteModeSwitchedAckEvent rteModeSwitchedAckEvent)
        {
            DDAPI.Runnable dsddRunnable = dsddRteEvent.GetRunnable();
            if (null != dsddRunnable)
            {
                DDAPI.WaitPoint dsddWaitPoint = dsddRunnable.GetWaitPoint(dsddRteEvent);
                if (null != dsddWaitPoint)
                {
                    rteModeSwitchedAckEvent.WaitPoint = DemandingServer.DemandRteWaitPoint(dsddWaitPoint);
                }
            }

            AddEventToRunnable(dsddRteEvent.GetRunnableRefTarget, rteModeSwitchedAckEvent);
        }

        /// <summary>
        /// Matches RteEvent.GetRunnableRefTarget: the runnable is returned, and the result code
        /// comes back through the ref argument.
        /// </summary>
        delegate DDAPI.Runnable GetRunnableRefTargetDelegate(ref ushort errorCode);
        /// <summary>
        /// Attaches an RTE event to the RTE runnable of the DD runnable the event references.
        /// Nothing happens in three cases: the reference fails, it resolves to null, or it points
        /// to a runnable not yet in the view. In each case the event is left unattached, without a
        /// trace or message.
        /// </summary>
        void AddEventToRunnable(GetRunnableRefTargetDelegate dsddRteEvent_GetRunnableRefTarget, RteView.RteViewEvent rteViewEvent)
        {
            ushort errorCode = 0;
            DDAPI.Runnable dsddRunnable = dsddRteEvent_GetRunnableRefTarget(ref errorCode);
            if ((errorCode != 0) || (dsddRunnable == null))
            {
                return;
            }
            RteView.RteRunnable rteRunnable = DemandingServer.GetRteRunnable(dsddRunnable);
            if (null == rteRunnable)
            {
                return;
            }
            rteRunnable.AddEvent(rteViewEvent);
        }
        
        internal bool TranslateRteWaitPoint(DDAPI.WaitPoint dsddWaitPoint, RteView.RteWaitPoint rteWaitPoint)
        {
            return true;
        }

        /// <summary>
        /// Walks the per instance memory accesses of a runnable. Each access's frame variable is
        /// demanded as per instance memory of the runnable's component and added to that component,
        /// not to the runnable. A nonzero result from the container read means there is nothing to
        /// walk.
        /// </summary>
        internal void FindAndDemandPerInstanceMemoryVariableAccesses(DDAPI.Runnable dsddRunnable, RteView.RteRunnable rteRunnable)
        {
            ushort errorCode = 0;
            DDAPI.DDObject dsddPerInstanceMemoryVariableAccessContainer = dsddRunnable.GetPerInstanceMemoryVariableAccesses(ref errorCode);
            if (errorCode == 0)
            {
                DDAPI.ChildObjectIterator<DDAPI.PerInstanceMemoryVariableAccess> dsddPerInstanceMemoryVariableAccessIterator = new DDAPI.ChildObjectIterator<DDAPI.PerInstanceMemoryVariableAccess>(dsddPerInstanceMemoryVariableAccessContainer);
                foreach (DDAPI.PerInstanceMemoryVariableAccess dsddPerInstanceMemoryVariableAccess in dsddPerInstanceMemoryVariableAccessIterator)
                {
                    // Each access is traced at debug level and made the active diagnostic object
                    // before it is demanded. The other finders below follow the same pattern.
                    Diagnostic.Service.Trace(Diagnostic.EventLevels.Debug, "PerInstanceMemoryVariableAccess", dsddPerInstanceMemoryVariableAccess.Name);
                    Diagnostic.Service.SetActiveObject(dsddPerInstanceMemoryVariableAccess);

                    DDAPI.Variable dsddVariableRteFrame = dsddPerInstanceMemoryVariableAccess.GetRteFrameVariable();
                    if (dsddVariableRteFrame == null)
                    {
                        Diagnostic.Service.Trace(Diagnostic.EventLevels.Error, "ERROR: No DD RteFrameVariable was got for DD PerInstanceMemoryVariableAccess " + dsddPerInstanceMemoryVariableAccess.NormalizedPath);
                        return;
                    }

                    // The component passed is rteRunnable.Swc, so the runnable must already belong
                    // to a component when this runs.
                    RteView.RtePerInstanceMemory rtePerInstanceMemory = DemandingServer.DemandRtePerInstanceMemory(dsddVariableRteFrame, rteRunnable.Swc);
                    if (null == rtePerInstanceMemory)
                    {
                        return;
                    }
                    rteRunnable.Swc.AddPerInstanceMemorySection(rtePerInstanceMemory);
                }
            }
        }

        /// <summary>
        /// Each inter-runnable variable read access becomes an IRV inport, demanded for the
        /// runnable and the access and added to the runnable.
        /// </summary>
        internal void FindAndDemandInterRunnableVariableReadAccesses(DDAPI.Runnable dsddRunnable, RteView.RteRunnable rteRunnable)
        {
            ushort errorCode = 0;
            DDAPI.DDObject dsddInterRunnableVariableReadAccessContainer = dsddRunnable.GetInterRunnableVariableReadAccesses(ref errorCode);
            if (errorCode == 0)
            {
                DDAPI.ChildObjectIterator<DDAPI.InterRunnableVariableReadAccess> dsddInterRunnableVariableReadAccessIterator = new DDAPI.ChildObjectIterator<DDAPI.InterRunnableVariableReadAccess>(dsddInterRunnableVariableReadAccessContainer);
                foreach (DDAPI.InterRunnableVariableReadAccess dsddInterRunnableVariableReadAccess in dsddInterRunnableVariableReadAccessIterator)
                {
                    Diagnostic.Service.Trace(Diagnostic.EventLevels.Debug, "InterRunnableVariableReadAccess", dsddInterRunnableVariableReadAccess.Name);
                    Diagnostic.Service.SetActiveObject(dsddInterRunnableVariableReadAccess);

                    RteView.RteIrvInport rteIrvInport = DemandingServer.DemandRteIrvInport(dsddRunnable, dsddInterRunnableVariableReadAccess);

                    rteRunnable.AddIrvInport(rteIrvInport);
                }
            }
        }

        /// <summary>
        /// Complete a RTE InterRunnableVariable within an IRV Sender Port using DD InterRunnableVariableReadAccess .
        /// </summary>
        /// <param name="dsddInterRunnableVariableReadAccess">The DD InterRunnableVariableReadAccess containing the values related to the IRV Sender Port and IRV Interrunnable Variable.</param>
        /// <param name="rteIrvInport">The RTE IRV Sender Port containing the InterRunnableVariable to get completed.</param>
        internal void TranslateRteIrvInport(DDAPI.InterRunnableVariableReadAccess dsddInterRunnableVariableReadAccess, RteView.RteIrvInport rteIrvInport)
        {
            // Without a frame variable the inport keeps its previous Element. Otherwise its
            // element is the inter-runnable variable demanded from that frame variable.
            DDAPI.Variable dsddVariableRteFrame = dsddInterRunnableVariableReadAccess.GetRteFrameVariable();
            if (dsddVariableRteFrame == null)
            {
                return;
            }
            RteView.RteDataElement rteDataElement = DemandingServer.DemandRteInterrunnableVariable(dsddVariableRteFrame);
            rteIrvInport.Element = rteDataElement;
        }

        /// <summary>
        /// Mirror of the read access finder for write accesses: each write access becomes an IRV
        /// outport on the runnable.
        /// </summary>
        internal void FindAndDemandInterRunnableVariableWriteAccesses(DDAPI.Runnable dsddRunnable, RteView.RteRunnable rteRunnable)
        {
            ushort errorCode = 0;
            DDAPI.DDObject dsddInterRunnableVariableWriteAccessContainer = dsddRunnable.GetInterRunnableVariableWriteAccesses(ref errorCode);
            if (errorCode == 0)
            {
                DDAPI.ChildObjectIterator<DDAPI.InterRunnableVariableWriteAccess> dsddInterRunnableVariableWriteAccessIterator = new DDAPI.ChildObjectIterator<DDAPI.InterRunnableVariableWriteAccess>(dsddInterRunnableVariableWriteAccessContainer);
                foreach (DDAPI.InterRunnableVariableWriteAccess dsddInterRunnableVariableWriteAccess in dsddInterRunnableVariableWriteAccessIterator)
                {
                    Diagnostic.Service.Trace(Diagnostic.EventLevels.Debug, "InterRunnableVariableWriteAccess", dsddInterRunnableVariableWriteAccess.Name);
                    Diagnostic.Service.SetActiveObject(dsddInterRunnableVariableWriteAccess);

                    RteView.RteIrvOutport rteIrvOutport = DemandingServer.DemandRteIrvOutport(dsddRunnable, dsddInterRunnableVariableWriteAccess);

                    rteRunnable.AddIrvOutport(rteIrvOutport);
                }
            }
        }

        /// <summary>
        /// Writing side of TranslateRteIrvInport: the outport's Element is the inter-runnable
        /// variable demanded from the access's frame variable, and it is left unset when there is
        /// no frame variable.
        /// </summary>
        internal void TranslateRteIrvOutPort(DDAPI.InterRunnableVariableWriteAccess dsddInterRunnableVariableWriteAccess, RteView.RteIrvOutport rteIrvOutport)
        {
            DDAPI.Variable dsddVariableRteFrame = dsddInterRunnableVariableWriteAccess.GetRteFrameVariable();
            if (dsddVariableRteFrame == null)
            {
                return;
            }
            RteView.RteDataElement rteDataElement = DemandingServer.DemandRteInterrunnableVariable(dsddVariableRteFrame);
            rteIrvOutport.Element = rteDataElement;
        }

        /// <summary>
        /// Each data read access yields a require sender-receiver port demanded for the runnable
        /// and the access. A null port is traced as an error and skipped, so one bad access does
        /// not stop the rest; the ports found are added to the runnable.
        /// </summary>
        internal void FindAndDemandDataReadAccesses(DDAPI.Runnable dsddRunnable, RteView.RteRunnable rteRunnable)
        {
            ushort errorCode = 0;
            DDAPI.DDObject dsddDataReadAccessContainer = dsddRunnable.GetDataReadAccesses(ref errorCode);
            if (errorCode == 0)
            {
                DDAPI.ChildObjectIterator<DDAPI.DataReadAccess> dsddDataReadAccessIterator = new DDAPI.ChildObjectIterator<DDAPI.DataReadAccess>(dsddDataReadAccessContainer);
                foreach (DDAPI.DataReadAccess dsddDataReadAccess in dsddDataReadAccessIterator)
                {
                    Diagnostic.Service.Trace(Diagnostic.EventLevels.Debug, "DataReadAccess", dsddDataReadAccess.Name);
                    Diagnostic.Service.SetActiveObject(dsddDataReadAccess);

                    RteView.RteRequireSenderReceiverPort rteRequireSenderReceivePort = DemandingServer.DemandRteRequireSenderReceiverPort(dsddRunnable, dsddDataReadAccess);
                    if (null == rteRequireSenderReceivePort)
                    {
                        Diagnostic.Service.Trace(Diagnostic.EventLevels.Error, "ERROR: No RTE RequireSenderReceiverPort was demanded for DD DataReadAccess " + dsddDataReadAccess.NormalizedPath);
                        continue;
                    }

                    rteRunnable.AddRequireSenderReceiverPort(rteRequireSenderReceivePort);
                }
            }
        }

        /// <summary>
        /// Sets the properties of the specified RTE RequireSenderReceiverPort using the results which are compatible with the RTE specification.
        /// </summary>
        /// <param name="dsddDataReceiverComSpec">The DD DataReceiverComSpec.</param>
        /// <param name="dsddHandleInvalidEnumDataElement">The value of the HandleInvalid property of the related DD DataElement.</param>
        /// <param name="rteRequireSenderReceiverPort">The RTE RequireSenderReceiverPort.</param>
        void TransferProperties_DataReceiverComSpec_To_RteRequireSenderReceiverPort(DDAPI.DataReceiverComSpec dsddDataReceiverComSpec, DDAPI.HandleInvalidEnum? dsddHandleInvalidEnumDataElement, RteView.RteRequireSenderReceiverPort rteRequireSenderReceiverPort)
        {
            // Either argument being null ends the method without changing the port.
            if (dsddDataReceiverComSpec == null || rteRequireSenderReceiverPort == null)
            {
                return;
            }

            bool forceFallBackValues = false; // Is used when the API will be created manually as a fallback because it was not created automatically with the expected results.

            ushort errorCode = 0;

            // AliveTimeout is copied only when it can be read; otherwise the port keeps its
            // current value.
            double aliveTimeout = 0;
            errorCode = dsddDataReceiverComSpec.GetAliveTimeout(ref aliveTimeout);
            if (errorCode == 0)
            {
                rteRequireSenderReceiverPort.AliveTimeout = aliveTimeout;
                forceFallBackValues = true;
            }

            bool enableNeverReceived = false;
            // HandleNeverReceived is always assigned: the read value on success, false when the
            // property cannot be read.
            errorCode = dsddDataReceiverComSpec.GetEnableNeverReceived(ref enableNeverReceived);
            if (errorCode == 0)
            {
                rteRequireSenderReceiverPort.HandleNeverReceived = enableNeverReceived;
                forceFallBackValues = true;
            }
            else
            {
                // Is the default value when the property does not exist.
                rteRequireSenderReceiverPort.HandleNeverReceived = false;
            }
            
            // When the ComSpec has no readable HandleInvalid the port gets NONE.
            // TranslateRteRequireSenderReceiverPort later treats NONE as unset and may replace it
            // with the DataElement's setting.
            DDAPI.HandleInvalidEnum kindofHandleInvalidEnum = (DDAPI.HandleInvalidEnum)0;
            errorCode = dsddDataReceiverComSpec.GetHandleInvalid(ref kindofHandleInvalidEnum); // might be missing.
            if (errorCode == 0)
            {
                // Only keep and replace are mapped. Any other value that reads successfully leaves
                // HandleInvalid as it already was on the port.
                switch (kindofHandleInvalidEnum)
                {
                    case DDAPI.HandleInvalidEnum.keep:
                        rteRequireSenderReceiverPort.HandleInvalid = RteView.RteInvalidHandlingEnum.KEEP;
                        break;
                    case DDAPI.HandleInvalidEnum.replace:
                        rteRequireSenderReceiverPort.HandleInvalid = RteView.RteInvalidHandlingEnum.REPLACE;
                        break;
                }
                forceFallBackValues = true;
            }
            else
            {
                // Is the default value when the property does not exist.
                rteRequireSenderReceiverPort.HandleInvalid = RteView.RteInvalidHandlingEnum.NONE;

                // If HandleInvalid does not exists but the HandleInvalid of the related DD DataElement a fallback using this is possible.
                if (dsddHandleInvalidEnumDataElement != null)
                {
                    forceFallBackValues = true;
                }
            }
        }


        /// <summary>
        /// Translates the specified DD ReceiverPort into an RTE RequireSenderReceiverPort.
        /// </summary>
        /// <param name="dsddReceiverPort">The DD ReceiverPort.</param>
        /// <param name="dsddDataElement">The DD DataElement related to the ReceiverPort.</param>
        /// <param name="dsddVariableRteFrame">The DD Variable related to the DataElement.</param>
        /// <param name="rteRequireSenderReceiverPort">The related RTE RequireSenderReceiverPort to be filled.</param>
        internal void TranslateRteRequireSenderReceiverPort(DDAPI.ReceiverPort dsddReceiverPort, DDAPI.DataElement dsddDataElement, DDAPI.Variable dsddVariableRteFrame, RteView.RteRequireSenderReceiverPort rteRequireSenderReceiverPort)
        {
            // A null DataElement leaves the port unfilled. Past this check, the element, the
            // indirect API flag and the take-address flag are always set.
            if (null == dsddDataElement)
            {
                return;
            }

            // The element is assigned before the HandleInvalid checks below, which read its
            // DataType to reach the DD typedef.
            rteRequireSenderReceiverPort.Element = DemandingServer.DemandRtePortElement(dsddDataElement, dsddVariableRteFrame);

            rteRequireSenderReceiverPort.IndirectApi = dsddReceiverPort.GetIndirectAPI();

            rteRequireSenderReceiverPort.EnableTakeAddress = dsddReceiverPort.GetEnableTakeAddress();

            // Queued data elements take their settings from the event receiver ComSpec. Other
            // elements use the data receiver ComSpec together with the DataElement's own
            // HandleInvalid.
            if (dsddDataElement.GetIsQueued()) // Is queued
            {
                DDAPI.EventReceiverComSpec dsddEventReceiverComSpec = dsddReceiverPort.GetEventReceiverComSpec(dsddDataElement );
                if (null != dsddEventReceiverComSpec)
                {
                    TransferProperties_EventReceiverComSpec_To_RteRequireSenderReceiverPort(dsddEventReceiverComSpec, rteRequireSenderReceiverPort);
                }
            }
            else // Is not queued
            {
                // The DataElement's HandleInvalid is nullable. Null means the element defines
                // none, and the ComSpec value then stands alone.
                DDAPI.HandleInvalidEnum? dsddHandleInvalidEnumDataElement = dsddDataElement.GetHandleInvalid();

                // The path starts empty so that the inconsistency message below can still be built
                // when the port has no data receiver ComSpec.
                string dsddDataReceiverComSpecNormalizedPath = string.Empty;
                DDAPI.DataReceiverComSpec dsddDataReceiverComSpec = dsddReceiverPort.GetDataReceiverComSpec(dsddDataElement);
                if (dsddDataReceiverComSpec != null)
                {
                    dsddDataReceiverComSpecNormalizedPath = dsddDataReceiverComSpec.NormalizedPath;
                    TransferProperties_DataReceiverComSpec_To_RteRequireSenderReceiverPort(dsddDataReceiverComSpec, dsddHandleInvalidEnumDataElement, rteRequireSenderReceiverPort);
                }

                // Reconciles the two sources of HandleInvalid. Example: the DataElement says
                // replace and the ComSpec has no HandleInvalid, so the transfer step left NONE,
                // and the port becomes REPLACE. If the ComSpec says KEEP instead, an inconsistency
                // message is submitted and the port keeps the ComSpec's KEEP.
                if (dsddHandleInvalidEnumDataElement != null)
                {
                    switch (dsddHandleInvalidEnumDataElement.Value)
                    {
                        case DDAPI.HandleInvalidEnum.keep: // RteInvalidHandlingEnum.KEEP
                            switch (rteRequireSenderReceiverPort.HandleInvalid) // DataReceiverComSpec.
                            {
                                case RteView.RteInvalidHandlingEnum.REPLACE: // REPLACE is wrong!
                                    new Messages.InconsistentPropertyErrorMessage(dsddDataReceiverComSpec, "DataReceiverComSpec", dsddDataReceiverComSpecNormalizedPath, "HandleInvalid", rteRequireSenderReceiverPort.HandleInvalid.ToString(), "DataElement", dsddDataElement.NormalizedPath, "HandleInvalid", "KEEP").Submit();
                                    break;
                                case RteView.RteInvalidHandlingEnum.NONE: // KEEP is missing.
                                    rteRequireSenderReceiverPort.HandleInvalid = RteView.RteInvalidHandlingEnum.KEEP;
                                    break;
                            }
                            break;
                        case DDAPI.HandleInvalidEnum.replace: // RteInvalidHandlingEnum.REPLACE
                            switch (rteRequireSenderReceiverPort.HandleInvalid) // DataReceiverComSpec.
                            {
                                case RteView.RteInvalidHandlingEnum.KEEP: // KEEP is wrong!
                                    new Messages.InconsistentPropertyErrorMessage(dsddDataReceiverComSpec, "DataReceiverComSpec", dsddDataReceiverComSpecNormalizedPath, "HandleInvalid", rteRequireSenderReceiverPort.HandleInvalid.ToString(), "DataElement", dsddDataElement.NormalizedPath, "HandleInvalid", "REPLACE").Submit();
                                    break;
                                case RteView.RteInvalidHandlingEnum.NONE: // REPLACE is missing.
                                    rteRequireSenderReceiverPort.HandleInvalid = RteView.RteInvalidHandlingEnum.REPLACE;
                                    break;
                            }
                            break;
                    }
                }
                // Type is specified by the DataElement.
                if (rteRequireSenderReceiverPort.HandleInvalid != RteView.RteInvalidHandlingEnum.NONE)
                {
                    // The typedef is reached through the element's data type, whose
                    // SystemDeskEntity TranslateRteDataType set to the DD typedef. Any other
                    // element kind or entity type skips the check silently.
                    RteView.RteDataElementBase rteDataElement = rteRequireSenderReceiverPort.Element as RteView.RteDataElementBase;
                    if (rteDataElement != null && rteDataElement.DataType != null)
                    {
                        DDAPI.Typedef dsddTypedefDataElement = rteDataElement.DataType.SystemDeskEntity as DDAPI.Typedef;
                        if (dsddTypedefDataElement != null)
                        {
                            if (!dsddTypedefDataElement.HasInvalidValues(true))
                            {
                                // The message is attached to the DataElement when the port has no
                                // ComSpec, since the handling then came from the element alone.
                                // Otherwise it is attached to the ComSpec.
                                if (dsddDataReceiverComSpec == null)
                                {
                                    new Messages.MissingPropertyErrorMessage(dsddDataElement, "DataElement", dsddDataElement.NormalizedPath, "HandleInvalid", rteRequireSenderReceiverPort.HandleInvalid.ToString(), "Typedef", dsddTypedefDataElement.NormalizedPath, "InvalidValue").Submit();
                                }
                                else
                                {
                                    new Messages.MissingPropertyErrorMessage(dsddDataReceiverComSpec, "DataReceiverComSpec", dsddDataReceiverComSpec.NormalizedPath, "HandleInvalid", rteRequireSenderReceiverPort.HandleInvalid.ToString(), "Typedef", dsddTypedefDataElement.NormalizedPath, "InvalidValue").Submit();
                                }

                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Counterpart of the read access finder: each data write access yields a provide
        /// sender-receiver port on the runnable, and null results are traced and skipped.
        /// </summary>
        internal void FildAndDemandDataWriteAccesses(DDAPI.Runnable dsddRunnable, RteView.RteRunnable rteRunnable)
        {
            ushort errorCode = 0;
            DDAPI.DDObject dsddDataWriteAccessContainer = dsddRunnable.GetDataWriteAccesses(ref errorCode);
            if (errorCode == 0)
            {
                DDAPI.ChildObjectIterator<DDAPI.DataWriteAccess> dsddDataWriteAccessIterator = new DDAPI.ChildObjectIterator<DDAPI.DataWriteAccess>(dsddDataWriteAccessContainer);
                foreach (DDAPI.DataWriteAccess dsddDataWriteAccess in dsddDataWriteAccessIterator)
                {
                    Diagnostic.Service.Trace(Diagnostic.EventLevels.Debug, "DataWriteAccess", dsddDataWriteAccess.Name);
                    Diagnostic.Service.SetActiveObject(dsddDataWriteAccess);

                    RteView.RteProvideSenderReceiverPort rteProvideSenderReceivePort = DemandingServer.DemandRteProvideSenderReceiverPort(dsddRunnable, dsddDataWriteAccess);
                    if (null == rteProvideSenderReceivePort)
                    {
                        Diagnostic.Service.Trace(Diagnostic.EventLevels.Error, "ERROR: No RTE ProvideSenderReceiverPort was demanded for DD DataWriteAccess " + dsddDataWriteAccess.NormalizedPath);
                        continue;
                    }

                    rteRunnable.AddProvideSenderReceiverPort(rteProvideSenderReceivePort);
                }
            }
        }

        /// <summary>
        /// Sets the properties of the specified RTE ProvideSenderReceiverPort using the results which are compatible with the RTE specification.
        /// </summary>
        /// <param name="dsddDataSenderComSpec">The DD DataSenderComSpec.</param>
        /// <param name="rteProvideSenderReceiverPort">The RTE ProvideSenderReceiverPort.</param>
        void TransferProperties_DataSenderComSpec_To_RteProvideSenderReceiverPort(DDAPI.DataSenderComSpec dsddDataSenderComSpec, RteView.RteProvideSenderReceiverPort rteProvideSenderReceiverPort)
        {
            // Either argument being null ends the method with no changes.
            if (dsddDataSenderComSpec == null || rteProvideSenderReceiverPort == null)
            {
                return;
            }

            ushort errorCode = 0;
            // The acknowledgement timeout is copied only when three things hold: the
            // acknowledgement reads with result zero, it is present, and its timeout also reads
            // with result zero. Otherwise TXAckRequestTimeout keeps its value.
            DDAPI.Acknowledgement dsddAcknowledgement = dsddDataSenderComSpec.GetAcknowledgement(ref errorCode);
            if (errorCode == 0)
            {
                if (dsddAcknowledgement != null)
                {
                    double acknowledgementTimeout = 0.0;
                    if (dsddAcknowledgement.GetTimeout(ref acknowledgementTimeout) == 0)
                    {
                        rteProvideSenderReceiverPort.TXAckRequestTimeout = acknowledgementTimeout;
                    }
                }
            }

            // canInvalidate starts false and is set on the port only when the read succeeds. A
            // failed read therefore also skips the invalid value check below.
            bool canInvalidate = false;
            if (dsddDataSenderComSpec.GetCanInvalidate(ref canInvalidate) == 0)
            {
                rteProvideSenderReceiverPort.CanInvalidate = canInvalidate;
            }

            if (canInvalidate) // only need to have a Typedef in this case 
            {
                // The check needs the element's DD typedef, found through its data type's
                // SystemDeskEntity. Without an element, a data type or a typedef, no message is
                // submitted.
                RteView.RteDataElementBase dataElement = rteProvideSenderReceiverPort.Element as RteView.RteDataElementBase;
                if (dataElement != null && dataElement.DataType != null)
                {
                    DDAPI.Typedef typedef = dataElement.DataType.SystemDeskEntity as DDAPI.Typedef;
                    if (typedef != null && !typedef.HasInvalidValues(true))
                    {
                        new Messages.MissingPropertyErrorMessage(dsddDataSenderComSpec, "DataSenderComSpec", dsddDataSenderComSpec.NormalizedPath, "CanInvalidate", canInvalidate.ToString(), "Typedef", typedef.NormalizedPath, "InvalidValue").Submit();
                    }
                }
            }
        }

        /// <summary>
        /// Fills a provide sender-receiver port from a sender port and a data element. The element,
        /// indirect API and take-address flag are always set, then the ComSpec settings for queued
        /// or unqueued data. A null sender port or data element leaves the port unfilled.
        /// </summary>
        internal void TranslateRteProvideSenderReceiverPort(DDAPI.SenderPort dsddSenderPort, DDAPI.DataElement dsddDataElement, DDAPI.Variable dsddVariableRteFrame, RteView.RteProvideSenderReceiverPort rteProvideSenderReceiverPort)
        {
            if (null == dsddDataElement || null == dsddSenderPort)
            {
                return;
            }

            // The element must be set before the data sender transfer runs, because its
            // CanInvalidate check reads the element's data type.
            rteProvideSenderReceiverPort.Element = DemandingServer.DemandRtePortElement(dsddDataElement, dsddVariableRteFrame);

            rteProvideSenderReceiverPort.IndirectApi = dsddSenderPort.GetIndirectAPI();

            rteProvideSenderReceiverPort.EnableTakeAddress = dsddSenderPort.GetEnableTakeAddress();
            
            // Queued elements use the event sender ComSpec, which supplies only the
            // acknowledgement timeout. Unqueued elements use the data sender ComSpec, which
            // supplies the timeout and CanInvalidate. A null ComSpec is handled inside the
            // transfer methods.
            if (dsddDataElement.GetIsQueued()) // Is queued
            {
                DDAPI.EventSenderComSpec dsddEventSenderComSpec = dsddSenderPort.GetEventSenderComSpec(dsddDataElement);
                TransferProperties_EventSenderComSpec_To_RteProvideSenderReceiverPort(dsddEventSenderComSpec, rteProvideSenderReceiverPort);
            }
            else // Is not queued
            {
                DDAPI.DataSenderComSpec dsddDataSenderComSpec = dsddSenderPort.GetDataSenderComSpec(dsddDataElement);
                TransferProperties_DataSenderComSpec_To_RteProvideSenderReceiverPort(dsddDataSenderComSpec, rteProvideSenderReceiverPort);
            }
        }

        /// <summary>
        /// Data receive points are handled like data read accesses: each yields a require
        /// sender-receiver port on the runnable, and null demands are traced and skipped.
        /// </summary>
        internal void FindAndDemandDataReceivePoints(DDAPI.Runnable dsddRunnable, RteView.RteRunnable rteRunnable)
        {
            ushort errorCode = 0;
            DDAPI.DDObject dsddDataReceivePointContainer = dsddRunnable.GetDataReceivePoints(ref errorCode);
            if (errorCode == 0)
            {
                DDAPI.ChildObjectIterator<DDAPI.DataReceivePoint> dsddDataReceivePointIterator = new DDAPI.ChildObjectIterator<DDAPI.DataReceivePoint>(dsddDataReceivePointContainer);
                foreach (DDAPI.DataReceivePoint dsddDataReceivePoint in dsddDataReceivePointIterator)
                {
                    Diagnostic.Service.Trace(Diagnostic.EventLevels.Debug, "DataReceivePoint", dsddDataReceivePoint.Name);
                    Diagnostic.Service.SetActiveObject(dsddDataReceivePoint);

                    RteView.RteRequireSenderReceiverPort rteRequireSenderReceivePort = DemandingServer.DemandRteRequireSenderReceiverPort(dsddRunnable, dsddDataReceivePoint);
                    if (null == rteRequireSenderReceivePort)
                    {
                        Diagnostic.Service.Trace(Diagnostic.EventLevels.Error, "ERROR: No RTE RequireSenderReceiverPort was demanded for DD DataReceivePoint " + dsddDataReceivePoint.NormalizedPath);
                        continue;
                    }

                    rteRunnable.AddRequireSenderReceiverPort(rteRequireSenderReceivePort);
                }
            }
        }

        /// <summary>
        /// Sets the properties of the specified RTE RequireSenderReceiverPort using the results which are compatible with the RTE specification.
        /// </summary>
        /// <param name="dsddEventReceiverComSpec">The DD EventReceiverComSpec.</param>
        /// <param name="rteRequireSenderReceiverPort">The RTE RequireSenderReceiverPort.</param>
        void TransferProperties_EventReceiverComSpec_To_RteRequireSenderReceiverPort(DDAPI.EventReceiverComSpec dsddEventReceiverComSpec, RteView.RteRequireSenderReceiverPort rteRequireSenderReceiverPort)
        {
            if (dsddEventReceiverComSpec == null)
            {
                return;
            }
        }

        /// <summary>
        /// Data send points mirror the data write accesses, adding provide sender-receiver ports to
        /// the runnable and tracing and skipping null demands.
        /// </summary>
        internal void FindAndDemandDataSendPoints(DDAPI.Runnable dsddRunnable, RteView.RteRunnable rteRunnable)
        {
            ushort errorCode = 0;
            DDAPI.DDObject dsddDataSendPointContainer = dsddRunnable.GetDataSendPoints(ref errorCode);
            if (errorCode == 0)
            {
                DDAPI.ChildObjectIterator<DDAPI.DataSendPoint> dsddDataSendPointIterator = new DDAPI.ChildObjectIterator<DDAPI.DataSendPoint>(dsddDataSendPointContainer);
                foreach (DDAPI.DataSendPoint dsddDataSendPoint in dsddDataSendPointIterator)
                {
                    Diagnostic.Service.Trace(Diagnostic.EventLevels.Debug, "DataSendPoint", dsddDataSendPoint.Name);
                    Diagnostic.Service.SetActiveObject(dsddDataSendPoint);

                    RteView.RteProvideSenderReceiverPort rteProvideSenderReceivePort = DemandingServer.DemandRteProvideSenderReceiverPort(dsddRunnable, dsddDataSendPoint);
                    if (null == rteProvideSenderReceivePort)
                    {
                        Diagnostic.Service.Trace(Diagnostic.EventLevels.Error, "ERROR: No RTE ProvideSenderReceiverPort was demanded for DD DataSendPoint " + dsddDataSendPoint.NormalizedPath);
                        continue;
                    }

                    rteRunnable.AddProvideSenderReceiverPort(rteProvideSenderReceivePort);
                }
            }
        }

        /// <summary>
        /// Sets the properties of the specified RTE ProvideSenderReceiverPort using the results which are compatible with the RTE specification.
        /// </summary>
        /// <param name="dsddEventSenderComSpec">The DD EventSenderComSpec.</param>
        /// <param name="rteProvideSenderReceiverPort">The RTE ProvideSenderReceiverPort.</param>
        void TransferProperties_EventSenderComSpec_To_RteProvideSenderReceiverPort(DDAPI.EventSenderComSpec dsddEventSenderComSpec, RteView.RteProvideSenderReceiverPort rteProvideSenderReceiverPort)
        {
            // Only the acknowledgement timeout is taken from an event sender ComSpec. It is set
            // when the acknowledgement is present and both reads return zero.
            if (dsddEventSenderComSpec == null || rteProvideSenderReceiverPort == null)
            {
                return;
            }

            ushort errorCode = 0;
            DDAPI.Acknowledgement dsddAcknowledgement = dsddEventSenderComSpec.GetAcknowledgement(ref errorCode);
            if (errorCode == 0 && dsddAcknowledgement != null)
            {
                double acknowledgementTimeout = 0.0;
                if (dsddAcknowledgement.GetTimeout(ref acknowledgementTimeout) == 0)
                {
                    rteProvideSenderReceiverPort.TXAckRequestTimeout = acknowledgementTimeout;
                }
            }
        }

        /// <summary>
        /// Each mode access point yields a require mode port. Unlike the other finders, the port is
        /// added to the runnable's component through rteRunnable.Swc, not to the runnable itself.
        /// </summary>
        internal void FindAndDemandModeAccessPoints(DDAPI.Runnable dsddRunnable, RteView.RteRunnable rteRunnable)
        {
            ushort errorCode = 0;
            DDAPI.DDObject dsddModeAccessPointContainer = dsddRunnable.GetModeAccessPoints(ref errorCode);
            if (errorCode == 0)
            {
                DDAPI.ChildObjectIterator<DDAPI.ModeAccessPoint> dsddModeAccessPointIterator = new DDAPI.ChildObjectIterator<DDAPI.ModeAccessPoint>(dsddModeAccessPointContainer);
                foreach (DDAPI.ModeAccessPoint dsddModeAccessPoint in dsddModeAccessPointIterator)
                {
                    Diagnostic.Service.Trace(Diagnostic.EventLevels.Debug, "ModeAccessPoint", dsddModeAccessPoint.Name);
                    Diagnostic.Service.SetActiveObject(dsddModeAccessPoint);

                    RteView.RteRequireModePort rteRequireModePort = DemandingServer.DemandRteRequireModePort(dsddRunnable, dsddModeAccessPoint);
                    if (null == rteRequireModePort)
                    {
                        Diagnostic.Service.Trace(Diagnostic.EventLevels.Error, "ERROR: No RTE RequireModePort was demanded for DD ModeAccessPoint " + dsddModeAccessPoint.NormalizedPath);
                        continue;
                    }

                    rteRunnable.Swc.AddRequireModePort(rteRequireModePort);
                }
            }
        }

        /// <summary>
        /// Translates a DD ModeReceiverPort into an RTE RequireModePort.
        /// </summary>
        /// <param name="dsddModeReceiverPort">DD ModeReceiverPort.</param>
        /// <param name="dsddModeElement">DD ModeElement</param>
        /// <param name="rteRequireModePort">The related RTE RequireModePort to derive.</param>
        internal void TranslateRteRequireModePort(DDAPI.ModeReceiverPort dsddModeReceiverPort, DDAPI.ModeElement dsddModeElement, RteView.RteRequireModePort rteRequireModePort)
        {
            // Without a mode element the port is left unfilled. Otherwise its element becomes the
            // demanded mode declaration group, and the receiver ComSpec for that element is passed
            // on.
            if (null == dsddModeElement)
            {
                return;
            }
            // Require and provide mode ports both use the mode declaration group demanded for
            // their mode element.
            rteRequireModePort.Element = DemandingServer.DemandRteModeDeclarationGroup(dsddModeElement);

            TransferProperties_ModeReceiverComSpec_To_RteRequireModePort(dsddModeReceiverPort.GetModeReceiverComSpec(dsddModeElement), rteRequireModePort);
        }

        /// <summary>
        /// Sets the properties of the specified RTE RequireModePort using the results which are compatible with the RTE specification.
        /// </summary>
        /// <param name="dsddModeReceiverComSpec">The DD ModeReceiverComSpec.</param>
        /// <param name="rteRequireModePort">The RTE RequireModePort.</param>
        void TransferProperties_ModeReceiverComSpec_To_RteRequireModePort(DDAPI.ModeReceiverComSpec dsddModeReceiverComSpec, RteView.RteRequireModePort rteRequireModePort)
        {
            if (dsddModeReceiverComSpec == null || rteRequireModePort == null)
            {
                return;
            }

            bool supportsAsynchronousModeSwitch =false ;
            dsddModeReceiverComSpec.GetSupportsAsynchronousModeSwitch(ref supportsAsynchronousModeSwitch);
        }

        /// <summary>
        /// Each mode switch point yields a provide mode port. Unlike require mode ports, it is
        /// added to the runnable itself.
        /// </summary>
        internal void FindAndDemandModeSwitchPoints(DDAPI.Runnable dsddRunnable, RteView.RteRunnable rteRunnable)
        {
            ushort errorCode = 0;
            DDAPI.DDObject dsddModeSwitchPointContainer = dsddRunnable.GetModeSwitchPoints(ref errorCode);
            if (errorCode == 0)
            {
                DDAPI.ChildObjectIterator<DDAPI.ModeSwitchPoint> dsddModeSwitchPointIterator = new DDAPI.ChildObjectIterator<DDAPI.ModeSwitchPoint>(dsddModeSwitchPointContainer);
                foreach (DDAPI.ModeSwitchPoint dsddModeSwitchPoint in dsddModeSwitchPointIterator)
                {
                    Diagnostic.Service.Trace(Diagnostic.EventLevels.Debug, "ModeSwitchPoint", dsddModeSwitchPoint.Name);
                    Diagnostic.Service.SetActiveObject(dsddModeSwitchPoint);

                    RteView.RteProvideModePort rteProvideModePort = DemandingServer.DemandRteProvideModePort(dsddRunnable, dsddModeSwitchPoint);
                    if (null == rteProvideModePort)
                    {
                        Diagnostic.Service.Trace(Diagnostic.EventLevels.Error, "ERROR: No RTE ProvideModePort was demanded for DD ModeSwitchPoint " + dsddModeSwitchPoint.NormalizedPath);
                        continue;
                    }

                    rteRunnable.AddProvideModePort(rteProvideModePort);
                }
            }
        }
        
        /// <summary>
        /// Translates a DD ModeSenderPort into an RTE ProvideModePort.
        /// </summary>
        /// <param name="dsddModeSenderPort">The DD ModeSenderPort.</param>
        /// <param name="dsddModeElement">The DD ModeElement.</param>
        /// <param name="dsddVariableRteFrame">The DD VariableRteFrame equivalent to the ModeElement.</param>
        /// <param name="rteProvideModePort">The RTE ProvideModePort to be filled.</param>
        internal void TranslateRteProvideModePort(DDAPI.ModeSenderPort dsddModeSenderPort, DDAPI.ModeElement dsddModeElement, DDAPI.Variable dsddVariableRteFrame, RteView.RteProvideModePort rteProvideModePort)
        {
            // Without a mode element nothing is set. Otherwise the element becomes the demanded
            // mode declaration group, and the sender ComSpec for that element supplies the
            // acknowledgement timeout and queue length.
            if (null == dsddModeElement)
            {
                return;
            }
            rteProvideModePort.Element = DemandingServer.DemandRteModeDeclarationGroup(dsddModeElement);

            TransferProperties_ModeSenderComSpec_To_RteProvideModePort(dsddModeSenderPort.GetModeSenderComSpec(dsddModeElement), rteProvideModePort);
        }

        /// <summary>
        /// Sets the properties of the specified RTE ProvideModePort using the results which are compatible with the RTE specification.
        /// </summary>
        /// <param name="dsddModeSenderComSpec">The DD ModeSenderComSpec.</param>
        /// <param name="rteProvideModePort">The RTE ProvideModePort</param>
        void TransferProperties_ModeSenderComSpec_To_RteProvideModePort(DDAPI.ModeSenderComSpec dsddModeSenderComSpec, RteView.RteProvideModePort rteProvideModePort)
        {
            if (dsddModeSenderComSpec == null || rteProvideModePort == null)
            {
                return;
            }

            // ModeSwitchedAckTimeout is copied only when an acknowledgement is present and its
            // timeout reads with result zero.
            ushort errorCode = 0;
            DDAPI.Acknowledgement dsddAcknowledgement = dsddModeSenderComSpec.GetAcknowledgement(ref errorCode);
            if (errorCode == 0 && dsddAcknowledgement != null)
            {
                double acknowledgementTimeout = 0.0;
                if (0 == dsddAcknowledgement.GetTimeout(ref acknowledgementTimeout))
                {
                    rteProvideModePort.ModeSwitchedAckTimeout = acknowledgementTimeout;
                }
            }

            // QueueLength falls back to 1 when the ComSpec's queue length cannot be read, so a
            // port with a ComSpec always ends up with a queue length.
            UInt32 queueLength = 0;
            if (dsddModeSenderComSpec.GetQueueLength(ref queueLength) == 0)
            {
                rteProvideModePort.QueueLength = queueLength;
            }
            else
            {
                rteProvideModePort.QueueLength = 1;
            }
        }

        /// <summary>
        /// Translates the specified DD RteEvent into an RTE ProvideClientServerPort.
        /// </summary>
        /// <param name="dsddRteEvent">The DD RteEvet.</param>
        /// <param name="rteProvideClientServerPort">The RTE ProvideClientServerPort.</param>
        /// <returns>True/False - operation succeeded or not.</returns>
        internal bool TranslateRteProvideClientServerPort(DDAPI.RteEvent dsddRteEvent, RteView.RteProvideClientServerPort rteProvideClientServerPort)
        {
            // Returns false before touching the port when the event lacks a server port or an
            // operation, so a false result means the port was left as it was.
            DDAPI.ServerPort dsddServerPort = dsddRteEvent.GetServerPort();
            if (dsddServerPort == null)
            {
                return false;
            }
            DDAPI.Operation dsddOperation = dsddRteEvent.GetOperation();
            if (dsddOperation == null)
            {
                return false;
            }

            // The indirect API and take-address flags come from the server port, not from the
            // event.
            rteProvideClientServerPort.IndirectApi = dsddServerPort.GetIndirectAPI();

            rteProvideClientServerPort.EnableTakeAddress = dsddServerPort.GetEnableTakeAddress();

            rteProvideClientServerPort.Element = DemandingServer.DemandRteOperation(dsddOperation);

            // Each port defined argument of the server port is created through
            // CreateRtePortDefinedArgument and added in the order returned; null results are
            // dropped.
            foreach (DDAPI.PortDefinedArgument dsddPortDefinedArgument in dsddServerPort.GetPortDefinedArguments())
            {
                RteView.RtePortDefinedArgument rtePortDefinedArgument = DemandingServer.CreateRtePortDefinedArgument(dsddPortDefinedArgument);
                if (null != rtePortDefinedArgument)
                {
                    rteProvideClientServerPort.AddPortDefinedArgument(rtePortDefinedArgument);
                }
            }

            return true;
        }

        /// <summary>
        /// Synchronous server call points become require client-server ports on the runnable. A
        /// null demand is traced and the next call point is taken.
        /// </summary>
        void FindAndDemandSynchronousServerCallPoints(DDAPI.Runnable dsddRunnable, RteView.RteRunnable rteRunnable)
        {
            ushort errorCode = 0;
            DDAPI.DDObject dsddSynchronousServerCallPointContainer = dsddRunnable.GetSynchronousServerCallPoints(ref errorCode);
            if (errorCode == 0)
            {
                DDAPI.ChildObjectIterator<DDAPI.SynchronousServerCallPoint> dsddSynchronousServerCallPointIterator = new DDAPI.ChildObjectIterator<DDAPI.SynchronousServerCallPoint>(dsddSynchronousServerCallPointContainer);
                foreach (DDAPI.SynchronousServerCallPoint dsddSynchronousServerCallPoint in dsddSynchronousServerCallPointIterator)
                {
                    Diagnostic.Service.Trace(Diagnostic.EventLevels.Debug, "SynchronousServerCallPoint", dsddSynchronousServerCallPoint.Name);
                    Diagnostic.Service.SetActiveObject(dsddSynchronousServerCallPoint);

                    RteView.RteRequireClientServerPort rteRequireClientServerPort = DemandingServer.DemandRteRequireClientServerPort(dsddRunnable, dsddSynchronousServerCallPoint);
                    if (null == rteRequireClientServerPort)
                    {
                        Diagnostic.Service.Trace(Diagnostic.EventLevels.Error, "ERROR: No RTE RequireClientServerPort was demanded for DD SynchronousServerCallPoint " + dsddSynchronousServerCallPoint.NormalizedPath);
                        continue;
                    }

                    rteRunnable.AddRequireClientServerPort(rteRequireClientServerPort);
                }
            }
        }

        /// <summary>
        /// Translates the specified DD ClientPort into an RTE RequireClientServerPort.
        /// </summary>
        /// <param name="dsddOperation">The DD Operation.</param>
        /// <param name="dsddClientPort">The DD ClientPort.</param>
        /// <param name="dsddVariable">The DD RteFrameVariable.</param>
        /// <param name="rteRequireClientServerPort">The RTE RequireClientServerPort.</param>
        /// <returns>True/False - operation succeeded or not </returns>
        internal bool TranslateRteRequireClientServerPort(DDAPI.Operation dsddOperation, DDAPI.ClientPort dsddClientPort, DDAPI.Variable dsddVariable, RteView.RteRequireClientServerPort rteRequireClientServerPort)
        {
            // Copies the client port's indirect API and take-address flags and sets the element to
            // the demanded operation. It returns true in every case.
            rteRequireClientServerPort.IndirectApi = dsddClientPort.GetIndirectAPI();
            
            rteRequireClientServerPort.EnableTakeAddress = dsddClientPort.GetEnableTakeAddress();

            rteRequireClientServerPort.Element = DemandingServer.DemandRteOperation(dsddOperation);

            return true;
        }

        /// <summary>
        /// Translates the specified DD SynchronousServerCallPoint into an RTE ProvideClientServerPort and is added to an RTE Runnable.
        /// </summary>
        /// <param name="dsddSynchronousServerCallPoint">The DD SynchronousServerCallPoint.</param>
        /// <param name="rteProvideClientServerPort">The RTE ProvideClientServerPort.</param>
        /// <returns>True/False - operation succeeded or not.</returns>
        internal bool TranslateRteProvideClientServerPort(DDAPI.SynchronousServerCallPoint dsddSynchronousServerCallPoint, RteView.RteProvideClientServerPort rteProvideClientServerPort)
        {
            // A missing call point, operation or RTE call function instance each returns false,
            // and in all three cases the port is left untouched, because its element is set only
            // after these checks.
            if (dsddSynchronousServerCallPoint == null)
            {
                return false;
            }
            DDAPI.Operation dsddOperation = dsddSynchronousServerCallPoint.GetOperation();
            if (dsddOperation == null)
            {
                return false;
            }

            DDAPI.FunctionInstance dsddRteCallFunctionInstance = dsddSynchronousServerCallPoint.GetRteCallFunctionInstance();
            if (dsddRteCallFunctionInstance == null)
            {
                return false;
            }
            // The name for the new runnable comes from the parent of the function instance, not
            // from the instance itself.
            string functionInstanceName = dsddRteCallFunctionInstance.Parent.Name;
            
            rteProvideClientServerPort.Element = DemandingServer.DemandRteOperation(dsddOperation);

            // A new runnable is built on every call, bound to the extern software component from
            // the connector factory, and marked as invocable concurrently. It then receives the
            // provide port.
            RteView.RteRunnable rteRunnable = new RteView.RteRunnable(functionInstanceName, DemandingServer.RteConnectorFactory.TLExternSoftwareComponent);
            rteRunnable.CanBeInvokedConcurrently = true;
            rteRunnable.AddProvideClientServerPort(rteProvideClientServerPort);
            // The operation's possible error, when present and demandable, is added to the new
            // runnable as an RTE application error.
            DDAPI.ApplicationError dsddApplicationError = dsddOperation.GetPossibleError();
            if (null != dsddApplicationError)
            {
                RteView.RteApplicationError rteApplicationError = DemandingServer.DemandRteApplicationError(dsddApplicationError);
                if (null != rteApplicationError)
                {
                    rteRunnable.AddError(rteApplicationError);
                }
            }

            return true;
        }

        /// <summary>
        /// Asynchronous server call points produce require client-server ports in the same way as
        /// synchronous ones.
        /// </summary>
        void FindAndDemandAsynchronousServerCallPoints(DDAPI.Runnable dsddRunnable, RteView.RteRunnable rteRunnable)
        {
            
            ushort errorCode = 0;
            DDAPI.DDObject dsddAsynchronousServerCallPointContainer = dsddRunnable.GetAsynchronousServerCallPoints(ref errorCode);
            if (errorCode == 0)
            {
                DDAPI.ChildObjectIterator<DDAPI.AsynchronousServerCallPoint> dsddAsynchronousServerCallPointIterator = new DDAPI.ChildObjectIterator<DDAPI.AsynchronousServerCallPoint>(dsddAsynchronousServerCallPointContainer);
                foreach (DDAPI.AsynchronousServerCallPoint dsddAsynchronousServerCallPoint in dsddAsynchronousServerCallPointIterator)
                {
                    Diagnostic.Service.Trace(Diagnostic.EventLevels.Debug, "AsynchronousServerCallPoint", dsddAsynchronousServerCallPoint.Name);
                    Diagnostic.Service.SetActiveObject(dsddAsynchronousServerCallPoint);

                    RteView.RteRequireClientServerPort rteRequireClientServerPort = DemandingServer.DemandRteRequireClientServerPort(dsddRunnable, dsddAsynchronousServerCallPoint);
                    if (null == rteRequireClientServerPort)
                    {
                        Diagnostic.Service.Trace(Diagnostic.EventLevels.Error, "ERROR: No RTE RequireClientServerPort was demanded for DD AsynchronousServerCallPoint " + dsddAsynchronousServerCallPoint.NormalizedPath);
                        continue;
                    }

                    rteRunnable.AddRequireClientServerPort(rteRequireClientServerPort);
                }
            }
        }

        /// <summary>
        /// Asynchronous server call result points also produce require client-server ports on the
        /// runnable, demanded from the result point rather than from the call point.
        /// </summary>
        void FindAndDemandAsynchronousServerCallResultPoints(DDAPI.Runnable dsddRunnable, RteView.RteRunnable rteRunnable)
        {
            ushort errorCode = 0;
            DDAPI.DDObject dsddAsynchronousServerCallResultPointContainer = dsddRunnable.GetAsynchronousServerCallResultPoints(ref errorCode);
            if (errorCode == 0)
            {
                DDAPI.ChildObjectIterator<DDAPI.AsynchronousServerCallResultPoint> dsddAsynchronousServerCallResultPointIterator = new DDAPI.ChildObjectIterator<DDAPI.AsynchronousServerCallResultPoint>(dsddAsynchronousServerCallResultPointContainer);
                foreach (DDAPI.AsynchronousServerCallResultPoint dsddAsynchronousServerCallResultPoint in dsddAsynchronousServerCallResultPointIterator)
                {
                    Diagnostic.Service.Trace(Diagnostic.EventLevels.Debug, "AsynchronousServerCallResultPoint", dsddAsynchronousServerCallResultPoint.Name);
                    Diagnostic.Service.SetActiveObject(dsddAsynchronousServerCallResultPoint);

                    RteView.RteRequireClientServerPort rteRequireClientServerPort = DemandingServer.DemandRteRequireClientServerPort(dsddRunnable, dsddAsynchronousServerCallResultPoint);
                    if (null == rteRequireClientServerPort)
                    {
                        Diagnostic.Service.Trace(Diagnostic.EventLevels.Error, "ERROR: No RTE RequireClientServerPort was demanded for DD AsynchronousServerCallResultPoint " + dsddAsynchronousServerCallResultPoint.NormalizedPath);
                        continue;
                    }

                    rteRunnable.AddRequireClientServerPort(rteRequireClientServerPort);
                }
            }
        }

        /// <summary>
        /// Demands a require calprm port for each calibration access point. The port goes to the
        /// component passed as rteSwc, and only when the demand reports through
        /// requireCalprmPortCreated that it created the port. A port returned with the flag false
        /// is not added again here.
        /// </summary>
        void FindAndDemandCalPrmAccessPoints(DDAPI.Runnable dsddRunnable, RteView.RteRunnable rteRunnable, RteView.RteSwc rteSwc)
        {
            ushort errorCode = 0;
            DDAPI.DDObject dsddCalPrmAccessPointsContainer = dsddRunnable.GetCalPrmAccessPoints(ref errorCode);
            if (errorCode == 0)
            {
                DDAPI.ChildObjectIterator<DDAPI.CalPrmAccessPoint> dsddCalPrmAccessPointIterator = new DDAPI.ChildObjectIterator<DDAPI.CalPrmAccessPoint>(dsddCalPrmAccessPointsContainer);
                foreach (DDAPI.CalPrmAccessPoint dsddCalPrmAccessPoint in dsddCalPrmAccessPointIterator)
                {
                    Diagnostic.Service.Trace(Diagnostic.EventLevels.Debug, "CalPrmAccessPoint", dsddCalPrmAccessPoint.Name);
                    Diagnostic.Service.SetActiveObject(dsddCalPrmAccessPoint);

                    bool requireCalprmPortCreated = false;
                    RteView.RteRequireCalprmPort rteRequireCalprmPort = DemandingServer.DemandRteRequireCalPrmPort(dsddRunnable, dsddCalPrmAccessPoint, out requireCalprmPortCreated);
                    if (null == rteRequireCalprmPort)
                    {
                        Diagnostic.Service.Trace(Diagnostic.EventLevels.Error, "ERROR: No RTE RequireCalprmPort was demanded for DD CalPrmAccessPoint " + dsddCalPrmAccessPoint.NormalizedPath);
                        continue;
                    }
                    else if(requireCalprmPortCreated) 
                    {
                        rteSwc.AddRequireCalprmPort(rteRequireCalprmPort);
                    }
                }
            }
        }
        
        /// <summary>
        /// Complete a RTE RequireCalprmPort using the specified DD CalPrmAccessPoint.
        /// </summary>
        /// <param name="dsddCalPrmAccessPoint">The DD CalPrmAccessPoint containing the values related to the RequireCalprmPort and CalParameter.</param>
        /// <param name="rteRequireCalprmPort">The RTE RequireCalprmPort to get completed.</param>
        /// <returns>True/False - operation succeeded or not.</returns>
        internal bool TranslateRteRequireCalprmPort(DDAPI.CalPrmAccessPoint dsddCalPrmAccessPoint, RteView.RteRequireCalprmPort rteRequireCalprmPort)
        {
            // Both the frame variable and the CalPrm element are required. Each missing one is
            // traced with the access point's path and returns false, leaving the port's Element
            // unset.
            DDAPI.Variable dsddVariableRteFrame = dsddCalPrmAccessPoint.GetRteFrameVariable();
            if (null == dsddVariableRteFrame)
            {
                Diagnostic.Service.Trace(Diagnostic.EventLevels.Error, "ERROR: No DD RteFrameVariable was got for DD CalPrmAccessPoint " + dsddCalPrmAccessPoint.NormalizedPath);
                return false;
            }

            DDAPI.CalPrmElement dsddCalPrmElement = dsddCalPrmAccessPoint.GetCalPrmElement();
            if (null == dsddCalPrmElement)
            {
                Diagnostic.Service.Trace(Diagnostic.EventLevels.Error, "ERROR: No DD CalPrmElement was got for DD CalPrmAccessPoint " + dsddCalPrmAccessPoint.NormalizedPath);
                return false;
            }

            // The element is the calibration parameter demanded from the CalPrm element paired
            // with the frame variable.
            rteRequireCalprmPort.Element = DemandingServer.DemandRteCalParameter(dsddCalPrmElement, dsddVariableRteFrame);

            return true;
        }
        
        /// <summary>
        /// Each shared calibration variable access is demanded through its frame variable as a
        /// shared calibration parameter and added to rteSwc. A missing frame variable or parameter
        /// is traced and skipped.
        /// </summary>
        void FindAndDemandSharedCalPrmVariableAccesses(DDAPI.Runnable dsddRunnable, RteView.RteRunnable rteRunnable, RteView.RteSwc rteSwc)
        {
            ushort errorCode = 0;
            DDAPI.DDObject dsddSharedCalPrmVariableAccessContainer = dsddRunnable.GetSharedCalPrmVariableAccesses(ref errorCode);
            if (errorCode == 0)
            {
                DDAPI.ChildObjectIterator<DDAPI.SharedCalPrmVariableAccess> dsddSharedCalPrmVariableAccessIterator = new DDAPI.ChildObjectIterator<DDAPI.SharedCalPrmVariableAccess>(dsddSharedCalPrmVariableAccessContainer);
                foreach (DDAPI.SharedCalPrmVariableAccess dsddSharedCalPrmVariableAccess in dsddSharedCalPrmVariableAccessIterator)
                {
                    Diagnostic.Service.Trace(Diagnostic.EventLevels.Debug, "SharedCalPrmVariableAccess", dsddSharedCalPrmVariableAccess.Name);
                    Diagnostic.Service.SetActiveObject(dsddSharedCalPrmVariableAccess);

                    DDAPI.Variable dsddVariableRteFrame = dsddSharedCalPrmVariableAccess.GetRteFrameVariable();
                    if (dsddVariableRteFrame == null)
                    {
                        Diagnostic.Service.Trace(Diagnostic.EventLevels.Error, "ERROR: No DD RteFrameVariable was got for DD SharedCalPrmVariableAccess " + dsddSharedCalPrmVariableAccess.NormalizedPath);
                        continue;
                    }

                    // Shared parameters are demanded from the frame variable alone, with no CalPrm
                    // element, unlike calibration access points.
                    RteView.RteCalParameter rteCalParameter = DemandingServer.DemandRteSharedCalParameter(dsddVariableRteFrame);
                    if (null == rteCalParameter)
                    {
                        Diagnostic.Service.Trace(Diagnostic.EventLevels.Error, "ERROR: No RTE CalParameter was demanded for DD SharedCalPrmVariableAccess " + dsddSharedCalPrmVariableAccess.NormalizedPath);
                        continue;
                    }

                    rteSwc.AddSharedCalParameter(rteCalParameter);
                }
            }
        }

        /// <summary>
        /// Translates all RTE ProvideClientServerPorts connected to a RTE-Runnable.
        /// </summary>
        /// <param name="preferredFunctionNames">A list of preferred function names used for the Rte_... files.</param>
        internal void TranslateProvidedClientServerPorts(string preferredFunctionNames)
        {
            RteOperationCallHandler.TranslateProvidedClientServerPorts(preferredFunctionNames);
        }

        /// <summary>
        /// Writes all found RteFrameVariables to an apd file as global variables.
        /// </summary>
        /// <param name="path">The path where they should be written.</param>
        /// <param name="filename">The name of the file.</param>
        /// <returns>The path and filename of the written file.</returns>
        internal string WriteRteFrameVariablesFiles(string path, string filename)
        {
            return RteOperationCallHandler.WriteRteFrameVariablesFiles(path, filename);
        }

        /// <summary>
        /// Fills the specified Rte event with event kind and wait point if possible.
        /// </summary>
        /// <param name="dsddRteEvent">The original event.</param>
        /// <param name="rteOperationInvokedEvent">The original event.</param>
        internal void TranslateRteOperationInvokedEvent(DDAPI.RteEvent dsddRteEvent, RteView.RteOperationInvokedEvent rteOperationInvokedEvent)
        {
            // The event is attached first, so it reaches its runnable even when the later steps
            // return early.
            AddEventToRunnable(dsddRteEvent.GetRunnableRefTarget, rteOperationInvokedEvent);
            
            DDAPI.Runnable dsddRunnable = dsddRteEvent.GetRunnable();
            if (null == dsddRunnable)
            {
                return;
            }
            // The remaining steps need the runnable to be already in the view; without it no
            // application error or provide port is added.
            RteView.RteRunnable rteRunnable = DemandingServer.GetRteRunnable(dsddRunnable);
            if (null == rteRunnable)
            {
                return;
            }

            DDAPI.Operation dsddOperation = dsddRteEvent.GetOperation();
            if (null != dsddOperation)
            {
                // An operation without a possible error is accepted only when the runnable's
                // function instance has no return value typedef. With such a typedef, an
                // OperationArgumentApplicationErrorMissing message is submitted and nothing is
                // added.
                DDAPI.ApplicationError dsddApplicationError = dsddOperation.GetPossibleError();
                if (null == dsddApplicationError)
                {
                    DDAPI.Typedef dsddTypedefFunctionInstanceReturnValue = dsddRunnable.GetFunctionInstanceReturnValueTypedef();
                    if (null != dsddTypedefFunctionInstanceReturnValue)
                    {
                        new Messages.OperationArgumentApplicationErrorMissingErrorMessage(dsddOperation, dsddOperation.NormalizedPath).Submit();
                    }
                }
                else
                {
                    // A declared possible error is demanded as an RTE application error and added
                    // to the runnable.
                    RteView.RteApplicationError rteApplicationError = DemandingServer.DemandRteApplicationError(dsddApplicationError);
                    if (null != rteApplicationError)
                    {
                        rteRunnable.AddError(rteApplicationError);
                    }
                }
            }

            // The provide client-server port is demanded for the runnable and the event whether or
            // not an operation was found.
            RteView.RteProvideClientServerPort rteProvideClientServerPort = DemandingServer.DemandRteProvideClientServerPort(dsddRunnable, dsddRteEvent);
            if (null != rteProvideClientServerPort)
            {
                rteRunnable.AddProvideClientServerPort(rteProvideClientServerPort);
            }
        }

        internal void TranslateRteApplicationError(DDAPI.ApplicationError dsddApplicationError, RteView.RteApplicationError rteApplicationError)
        {
        }

        /// <summary>
        /// Complete a RTE InterRunnableVariable using the specified DD variable.
        /// </summary>
        /// <param name="dsddVariableRteFrame">The DD Variable containing the values related to the InterRunnableVariable.</param>
        /// <param name="rteDataElement">The RTE InterRunnableVariable to get completed.</param>
        /// <returns>True/False - operation succeeded or not.</returns>
        internal bool TranslateRteInterrunnableVariable(DDAPI.Variable dsddVariableRteFrame, RteView.RteDataElement rteDataElement)
        {
            // Fills an inter-runnable variable from its frame variable: scaling, limits, data
            // type, initial value, width for arrays and one component per child variable. Min and
            // Max are copied only when their reads return zero, and the method returns true in
            // every case.
            RteView.RteScaling rteScaling = DemandingServer.DemandRteScaling(dsddVariableRteFrame.GetScaling(true), 3);
            if (null != rteScaling)
            {
                rteDataElement.AddScaling(rteScaling);
            }

            double variableMin = 0.0;
            if (dsddVariableRteFrame.GetMin(ref variableMin, 0) == 0)
            {
                rteDataElement.Min = variableMin;
            }

            double variableMax = 0.0;
            if (dsddVariableRteFrame.GetMax(ref variableMax, 0) == 0)
            {
                rteDataElement.Max = variableMax;
            }

            rteDataElement.DataType = DemandingServer.DemandRteDataType(dsddVariableRteFrame.GetTypedef(), 4);
            
            // The initial value is built by GetRteConstantNew from the frame variable's values,
            // trimmed or zero-padded to the product of its widths, and named from
            // rteDataElement.Name.
            rteDataElement.InitValue = GetRteConstantNew(dsddVariableRteFrame, rteDataElement.Name);

            // More than one value marks an array. For widths {2, 3} the constant holds 6 values
            // and Width becomes 6, while a scalar keeps its previous Width.
            if (null != rteDataElement.InitValue && rteDataElement.InitValue.Values.Count > 1 )
            {
                //Set the width for the array type values for semantic value validation 
                rteDataElement.Width = (uint)rteDataElement.InitValue.Values.Count;
            }

            // Child variables are demanded as inter-runnable variables, and each child's initial
            // value is also added to this element's initial value, so the constant tree follows
            // the element tree.
            foreach (DDAPI.Variable dsddVariableRteFrameComponent in dsddVariableRteFrame.GetChilds())
            {
                RteView.RteDataElement rteInterrunnableVariableComponent = DemandingServer.DemandRteInterrunnableVariable(dsddVariableRteFrameComponent);
                rteDataElement.AddComponent(rteInterrunnableVariableComponent);
                rteDataElement.InitValue.AddComponent(rteInterrunnableVariableComponent.InitValue);
            }

            return true;
        }

        /// <summary>
        /// The data type demanded from the frame variable's typedef supplies one name, used both as
        /// the type in code and as the type definition.
        /// </summary>
        internal void TranslateRtePerInstanceMemory(DDAPI.Variable dsddVariableRteFrame, RteView.RtePerInstanceMemory rtePerInstanceMemory, string name, RteView.RteSwc rteSwc)
        {
            RteView.RteDataType rteDataType = DemandingServer.DemandRteDataType(dsddVariableRteFrame.GetTypedef(), 4);
                
            rtePerInstanceMemory.TypeInCode = rteDataType.Name;
            rtePerInstanceMemory.TypeDefinition = rteDataType.Name;
            rtePerInstanceMemory.DataType = rteDataType;

            // To add an InitValue the PerInstanceMemory needs to be available in the DD. 
            // Therefore the CalParameter equivalent to the PerinstanceMemory is used.
            RteView.RteCalParameter rteCalParameter = DemandingServer.CreateRteCalParameter(dsddVariableRteFrame, name);
            // The calibration parameter links back to the per instance memory and is registered on
            // the component. When creation returns null, the memory is still filled and gets its
            // RAM symbol.
            if (rteCalParameter != null)
            {
                rteCalParameter.PerInstanceMemory = rtePerInstanceMemory;
                rteSwc.AddPerInstanceCalParameter(rteCalParameter);
            }    

            // The RAM symbol is the frame variable's name.
            rtePerInstanceMemory.RamSymbol = dsddVariableRteFrame.Name;
        }

        /// <summary>
        /// Complete a RTE Operation using the specified DD Operation.
        /// </summary>
        /// <param name="dsddOperation">The DD Operation containing the values related to the Operation and OperationArguments.</param>
        /// <param name="rteOperation">The RTE Operation to get completed.</param>
        /// <returns>True/False - operation succeeded or not.</returns>
        internal bool TranslateRteOperation(DDAPI.Operation dsddOperation, RteView.RteOperation rteOperation)
        {
            // The interface name is the name of the operation's grandparent in the DD tree, and is
            // set only when both parent levels exist.
            if (dsddOperation != null && dsddOperation.Parent != null && dsddOperation.Parent.Parent != null)
            {
                rteOperation.InterfaceName = dsddOperation.Parent.Parent.Name;
            }
            ushort errorCode = 0;
            // Arguments are demanded and added in container order. A nonzero result or a null
            // container leaves the operation without arguments, and the method still returns true.
            DDAPI.DDObject dsddOperationArgumentContainer = dsddOperation.GetOperationArguments(ref errorCode);
            if (errorCode == 0 && dsddOperationArgumentContainer != null)
            {
                DDAPI.ChildObjectIterator<DDAPI.OperationArgument> dsddOperationArgumentIterator = new DDAPI.ChildObjectIterator<DDAPI.OperationArgument>(dsddOperationArgumentContainer);
                foreach (DDAPI.OperationArgument dsddOperationArgument in dsddOperationArgumentIterator)
                {
                    rteOperation.AddArgument(DemandingServer.DemandRteArgument(dsddOperationArgument));
                }
            }
            return true;
        }

        /// <summary>
        /// Complete a RTE Data Element using the specified DD DataElement.
        /// </summary>
        /// <param name="dsddDataElement">The DD DataElement containing the values related to the DataElement and corresponding Port.</param>
        /// <param name="dsddVariableRteFrame">The DD Variable containing the  values related to the DataElement.</param>
        /// <param name="rteDataElement">The RTE DataElementment to get completed.</param>
        /// <returns>True/False - operation succeeded or not.</returns>
        internal bool TranslateRteDataElement(DDAPI.DataElement dsddDataElement, DDAPI.Variable dsddVariableRteFrame, RteView.RteDataElement rteDataElement)
        {
            // Fills a data element much like TranslateRteInterrunnableVariable, except that
            // scaling, limits and type come from the DD DataElement while the initial value comes
            // from the frame variable.
            RteView.RteScaling rteScaling = DemandingServer.DemandRteScaling(dsddDataElement.GetScaling(true), 4);
            if (null != rteScaling)
            {
                rteDataElement.AddScaling(rteScaling);
            }

            double dataElementMin = 0.0;
            if (dsddDataElement.GetMin(ref dataElementMin) == 0)
            {
                rteDataElement.Min =  dataElementMin;
            }

            double dataElementMax = 0.0;
            if (dsddDataElement.GetMax(ref dataElementMax) == 0)
            {
                rteDataElement.Max = dataElementMax;
            }

            rteDataElement.DataType = DemandingServer.DemandRteDataType(dsddDataElement.GetTypedef(), 4);
            // The initial value uses the frame variable, not the DataElement, and is named from
            // rteDataElement.Name. A value count above one also sets Width to that count.
            rteDataElement.InitValue = GetRteConstantNew(dsddVariableRteFrame, rteDataElement.Name);
            if (null != rteDataElement.InitValue && rteDataElement.InitValue.Values.Count > 1)
            {
                //Set the width for the array type values for semantic value validation 
                rteDataElement.Width = (uint)rteDataElement.InitValue.Values.Count; 
            }

            // Components of the DataElement and of the frame variable are paired by index, so both
            // must list their children in the same order. With 2 and 3 children, no component is
            // added and internal error IE0080 is submitted instead.
            DDAPI.DataElement[] dsddDataElementComponentArray = dsddDataElement.GetChilds();
            DDAPI.Variable[] dsddVariableRteFrameComponentArray = dsddVariableRteFrame.GetChilds();
            if (dsddDataElementComponentArray.Length == dsddVariableRteFrameComponentArray.Length)
            {
                int count = dsddDataElementComponentArray.Length;
                for (int index = 0; index < count; index++)
                {
                    RteView.RteDataElement rteDataElementComponent = DemandingServer.DemandRteDataElement(dsddDataElementComponentArray[index], dsddVariableRteFrameComponentArray[index]);
                    rteDataElement.AddComponent(rteDataElementComponent);
                    rteDataElement.InitValue.AddComponent(rteDataElementComponent.InitValue);
                }
            }
            else
            {
                new Messages.InternalErrorOccuredErrorMessage(dsddVariableRteFrame, "IE0080", "Number of components at RteFarmeVariable does not match number of components at DataElement").Submit();
            }
            // As for operations, the interface name is the name of the element's grandparent
            // object.
            if (dsddDataElement.Parent != null && dsddDataElement.Parent.Parent != null)
            {
                rteDataElement.InterfaceName = dsddDataElement.Parent.Parent.Name;
            }
            return true;
        }

        /// <summary>
        /// Complete a RTE Event Element using the specified DD DataElement.
        /// </summary>
        /// <param name="dsddDataElement">The DD DataElement containing the values related to the EventElement and corresponding Port.</param>
        /// <param name="dsddVariableRteFrame">The DD Variable containing the  values related to the DataElement.</param>
        /// <param name="rteEventElement">The RTE EventElement to get completed.</param>
        /// <returns>True/False - operation succeeded or not.</returns>
        internal bool TranslateRteEventElement(DDAPI.DataElement dsddDataElement, DDAPI.Variable dsddVariableRteFrame, RteView.RteEventElement rteEventElement)
        {
            // Event elements get scaling, limits and type from the DataElement but no initial
            // value. Their components come from expanding the data type, not from DD children.
            RteView.RteScaling rteScaling = DemandingServer.DemandRteScaling(dsddDataElement.GetScaling(true), 4);
            if (null != rteScaling)
            {
                rteEventElement.AddScaling(rteScaling);
            }

            double dataElementMin = 0.0;
            if (dsddDataElement.GetMin(ref dataElementMin) == 0)
            {
                rteEventElement.Min = dataElementMin;
            }

            double dataElementMax = 0.0;
            if (dsddDataElement.GetMax(ref dataElementMax) == 0)
            {
                rteEventElement.Max = dataElementMax;
            }

            rteEventElement.DataType = DemandingServer.DemandRteDataType(dsddDataElement.GetTypedef(), 4);

            // Expansion creates fresh child event elements from the type's components; a type
            // without components leaves the element flat.
            if (null != rteEventElement.DataType && rteEventElement.DataType.Components.Count != 0)
            {
                ExpandComponentsRecursively(rteEventElement, rteEventElement.DataType);
            }

            // Only the first width is used. For a frame variable with widths {4, 2}, Width becomes
            // 4, and with no widths it stays unchanged.
            uint[] widths = dsddVariableRteFrame.GetWidths();
            if (widths.Length > 0)
            {
                rteEventElement.Width = widths[0];
            }

            if (dsddDataElement.Parent != null)
            {
                if (dsddDataElement.Parent.Parent != null)
                {
                    rteEventElement.InterfaceName = dsddDataElement.Parent.Parent.Name;
                }
            }

            return true;
        }

        /// <summary>
        /// Complete a RTE Argument using the specified DD OperationArgument.
        /// </summary>
        /// <param name="dsddOperationArgument">The DD OperationArgument containing the values for the RTE Argument.</param>
        /// <param name="rteArgument">The RTE Argument to get completed.</param>
        /// <returns>True/False - operation succeeded or not.</returns>
        internal bool TranslateRteArgument(DDAPI.OperationArgument dsddOperationArgument, RteView.RteArgument rteArgument)
        {
            // The data type is set first, because ExpandComponentsRecursively builds the
            // argument's components from it.
            rteArgument.DataType = DemandingServer.DemandRteDataType(dsddOperationArgument.GetTypedef(), 6);

            if (null != rteArgument.DataType && rteArgument.DataType.Components.Count != 0)
            {
                ExpandComponentsRecursively(rteArgument, rteArgument.DataType);
            }

            RteView.RteScaling rteScaling = DemandingServer.DemandRteScaling(dsddOperationArgument.GetScaling(true), 6);
            if (null != rteScaling)
            {
                rteArgument.AddScaling(rteScaling);
            }

            double min = 0.0;
            if (dsddOperationArgument.GetMin(ref min) == 0)
            {
                rteArgument.Min = min;
            }

            double max = 0.0;
            if (dsddOperationArgument.GetMax(ref max) == 0)
            {
                rteArgument.Max = max;
            }

            // As for event elements, only the first declared width is taken.
            uint[] widths = dsddOperationArgument.GetWidths();
            if (widths.Length > 0)
            {
                rteArgument.Width = widths[0];
            }

            // kind starts as in_, so if GetKind leaves it untouched the argument is IN. A kind
            // outside the three cases leaves Direction unchanged.
            DDAPI.OperationArgumentKindEnum kind = DDAPI.OperationArgumentKindEnum.in_;
            dsddOperationArgument.GetKind(ref kind);
            switch (kind)
            {
                case DDAPI.OperationArgumentKindEnum.in_:
                    rteArgument.Direction = RteView.RteArgumentDirection.IN;
                    break;
                case DDAPI.OperationArgumentKindEnum.inOut_:
                    rteArgument.Direction = RteView.RteArgumentDirection.INOUT;
                    break;
                case DDAPI.OperationArgumentKindEnum.out_:
                    rteArgument.Direction = RteView.RteArgumentDirection.OUT;
                    break;
            }
            return true;
        }

        /// <summary>
        /// Adds every mode of the element's declaration group by name, in the order returned, and
        /// sets the initial mode when one is declared. Without a group nothing is added, yet the
        /// method returns true.
        /// </summary>
        internal bool TranslateRteModeDeclarationGroup(DDAPI.ModeElement dsddModeElement, RteView.RteModeDeclarationGroup rteModeDeclarationGroup)
        {
            DDAPI.ModeDeclarationGroup dsddModeDeclarationGroup = dsddModeElement.GetModeDeclarationGroup();
            if (dsddModeDeclarationGroup != null)
            {
                foreach (DDAPI.ModeDeclaration dsddModeDeclaration in dsddModeDeclarationGroup.GetModeDeclarations())
                {
                    rteModeDeclarationGroup.AddMode(dsddModeDeclaration.Name);
                }

                DDAPI.ModeDeclaration dsddInitialModeDeclaration = dsddModeDeclarationGroup.GetInitialModeDeclaration();
                if (dsddInitialModeDeclaration != null)
                {
                    rteModeDeclarationGroup.InitialMode = dsddInitialModeDeclaration.Name;
                }
            }
            return true;
        }

        /// <summary>
        /// Same as the ModeElement overload, but it starts from the group itself, so the group
        /// argument must not be null.
        /// </summary>
        internal bool TranslateRteModeDeclarationGroup(DDAPI.ModeDeclarationGroup dsddModeDeclarationGroup, RteView.RteModeDeclarationGroup rteModeDeclarationGroup)
        {
            foreach (DDAPI.ModeDeclaration dsddModeDeclaration in dsddModeDeclarationGroup.GetModeDeclarations())
            {
                rteModeDeclarationGroup.AddMode(dsddModeDeclaration.Name);
            }

            DDAPI.ModeDeclaration dsddInitialModeDeclaration = dsddModeDeclarationGroup.GetInitialModeDeclaration();
            if (dsddInitialModeDeclaration != null)
            {
                rteModeDeclarationGroup.InitialMode = dsddInitialModeDeclaration.Name;
            }
            return true;
        }

        /// <summary>
        /// Fills a calibration parameter from a CalPrm element and its frame variable. Scaling,
        /// limits and type come from the element; the initial value, width and ROM symbol come from
        /// the variable.
        /// </summary>
        internal bool TranslateRteCalPrmElement(DDAPI.CalPrmElement dsddCalPrmElement, DDAPI.Variable dsddVariableRteFrame, RteView.RteCalParameter rteCalParameter)
        {
            DDAPI.Scaling dsddScaling = dsddCalPrmElement.GetScaling(false);
            if (dsddScaling != null)
            {
                RteView.RteScaling rteScaling = DemandingServer.DemandRteScaling(dsddScaling, 4);
                if (null != rteScaling)
                {
                    rteCalParameter.AddScaling(rteScaling);
                }
            }

            double value = 0.0;
            if (dsddCalPrmElement.GetMin(ref value) == 0)
            {
                rteCalParameter.Min = value;
            }

            value = 0.0;
            if (dsddCalPrmElement.GetMax(ref value) == 0)
            {
                rteCalParameter.Max = value;
            }

            rteCalParameter.DataType = DemandingServer.DemandRteDataType(dsddCalPrmElement.GetTypedef(), 4);

            // As in the other calibration translators, the initial value is built from the frame
            // variable, and a value count above one sets Width to that count.
            rteCalParameter.InitValue = GetRteConstantNew(dsddVariableRteFrame, rteCalParameter.Name);
            
            if (null != rteCalParameter.InitValue && rteCalParameter.InitValue.Values.Count > 1)
            {
                //Set the width for the array type values for semantic value validation 
                rteCalParameter.Width = (uint)rteCalParameter.InitValue.Values.Count;
            }

            // Children are paired by index as in TranslateRteDataElement. A count mismatch submits
            // IE0081 and adds no components.
            DDAPI.CalPrmElement[] dsddCalPrmElementComponentArray = dsddCalPrmElement.GetChilds();
            DDAPI.Variable[] dsddVariableRteFrameComponentArray = dsddVariableRteFrame.GetChilds();
            if (dsddCalPrmElementComponentArray.Length == dsddVariableRteFrameComponentArray.Length)
            {
                int count = dsddCalPrmElementComponentArray.Length;
                for (int index = 0; index < count; index++)
                {
                    RteView.RteCalParameter rteCalParameterComponent = DemandingServer.DemandRteCalParameter(dsddCalPrmElementComponentArray[index], dsddVariableRteFrameComponentArray[index]);
                    rteCalParameter.AddComponent(rteCalParameterComponent);
                    rteCalParameter.InitValue.AddComponent(rteCalParameterComponent.InitValue);
                }
            }
            else
            {
                new Messages.InternalErrorOccuredErrorMessage(dsddVariableRteFrame, "IE0081", "Number of components at RteFarmeVariable does not match number of components at CalPrmElement").Submit();
            }

            if (dsddCalPrmElement.Parent != null && dsddCalPrmElement.Parent.Parent != null)
            {
                rteCalParameter.InterfaceName = dsddCalPrmElement.Parent.Parent.Name;
            }

            // The ROM symbol is the frame variable's name.
            rteCalParameter.RomSymbol = dsddVariableRteFrame.Name;

            return true;
        }

        /// <summary>
        /// Fills a shared calibration parameter entirely from its frame variable. A null variable
        /// returns false before anything is set.
        /// </summary>
        internal bool TranslateRteSharedCalParameter(DDAPI.Variable dsddVariableRteFrame, RteView.RteCalParameter rteCalParameter)
        {
            if (dsddVariableRteFrame == null)
            {
                return false;
            }

            DDAPI.Scaling dsddScaling = dsddVariableRteFrame.GetScaling(false);
            if (dsddScaling != null)
            {
                RteView.RteScaling rteScaling = DemandingServer.DemandRteScaling(dsddScaling, 4);
                if (null != rteScaling)
                {
                    rteCalParameter.AddScaling(rteScaling);
                }
            }

            double value = 0.0;
            if (dsddVariableRteFrame.GetMin(ref value, 0) == 0)
            {
                rteCalParameter.Min = value;
            }

            value = 0.0;
            if (dsddVariableRteFrame.GetMax(ref value, 0) == 0)
            {
                rteCalParameter.Max = value;
            }

            rteCalParameter.DataType = DemandingServer.DemandRteDataType(dsddVariableRteFrame.GetTypedef(), 4);

            rteCalParameter.InitValue = GetRteConstantNew(dsddVariableRteFrame, rteCalParameter.Name);
            
            if (null != rteCalParameter.InitValue && rteCalParameter.InitValue.Values.Count > 1)
            {
                //Set the width for the array type values for semantic value validation 
                rteCalParameter.Width = (uint)rteCalParameter.InitValue.Values.Count;
            }
            
            // Children are demanded as shared calibration parameters themselves, so nested
            // structures recurse through the demanding server.
            foreach (DDAPI.Variable dsddVariableRteFrameComponent in dsddVariableRteFrame.GetChilds())
            {
                RteView.RteCalParameter rteSharedCalibrationComponent = DemandingServer.DemandRteSharedCalParameter(dsddVariableRteFrameComponent);
                rteCalParameter.AddComponent(rteSharedCalibrationComponent);
                rteCalParameter.InitValue.AddComponent(rteSharedCalibrationComponent.InitValue);
            }

            rteCalParameter.RomSymbol = dsddVariableRteFrame.Name;

            return true;
        }

        /// <summary>
        /// Variant driven only by a frame variable and an explicit name. Scaling, limits, type and
        /// initial value come from the variable, and it returns nothing.
        /// </summary>
        internal void TranslateRteCalPrmElement(DDAPI.Variable dsddVariableRteFrame, RteView.RteCalParameter rteCalParameter, string name)
        {
            DDAPI.Scaling dsddScaling = dsddVariableRteFrame.GetScaling(false);
            if (dsddScaling != null)
            {
                RteView.RteScaling rteScaling = DemandingServer.DemandRteScaling(dsddScaling, 4);
                if (null != rteScaling)
                {
                    rteCalParameter.AddScaling(rteScaling);
                }
            }

            double value = 0.0;
            if (dsddVariableRteFrame.GetMin(ref value, 0) == 0)
            {
                rteCalParameter.Min = value;
            }

            value = 0.0;
            if (dsddVariableRteFrame.GetMax(ref value, 0) == 0)
            {
                rteCalParameter.Max = value;
            }

            rteCalParameter.DataType = DemandingServer.DemandRteDataType(dsddVariableRteFrame.GetTypedef(), 4);

            rteCalParameter.InitValue = GetRteConstantNew( dsddVariableRteFrame , rteCalParameter.Name);

            if (null != rteCalParameter.InitValue && rteCalParameter.InitValue.Values.Count > 1)
            {
                //Set the width for the array type values for semantic value validation 
                rteCalParameter.Width = (uint)rteCalParameter.InitValue.Values.Count;
            }

            foreach (DDAPI.Variable dsddVariableRteFrameComponent in dsddVariableRteFrame.GetChilds())
            {
                // Child parameters are created rather than demanded, and are named by joining the
                // parent name and the child name with an underscore. Name Pim and child a give
                // Pim_a.
                RteView.RteCalParameter rteCalParameterComponent = DemandingServer.CreateRteCalParameter(dsddVariableRteFrameComponent, name + "_" + dsddVariableRteFrameComponent.Name);
                rteCalParameter.AddComponent(rteCalParameterComponent);
                rteCalParameter.InitValue.AddComponent(rteCalParameterComponent.InitValue);
            }
        }

        /// <summary>
        /// Builds the initial value constant for a frame variable as a flat list of values.
        /// Components are not visited here; the callers add child constants through AddComponent.
        /// </summary>
        internal RteView.RteConstant GetRteConstantNew(DDAPI.Variable dsddVariableRteFrame, string name)
        {
            // The constant name comes from formatting the configured ConstantNameTemplate with
            // name.
            string constantName = string.Format(DefaultValueServer.GetServer().ConstantNameTemplate, name);
            RteView.RteConstant rteConstant = new RteView.RteConstant(constantName);
            rteConstant.SystemDeskEntity = dsddVariableRteFrame;

            // The expected count is the product of all widths. No widths means a scalar with count
            // 1, and widths {2, 3} expect 6 values.
            uint[] widths = dsddVariableRteFrame.GetWidths();
            uint arrySize = 1;
            foreach (uint width in widths)
            {
                arrySize *= width;
            }

            List<double> values = new List<double>();
            // The two-dimensional value table is flattened in row-major order before its count is
            // compared.
            double[,] valueTable = dsddVariableRteFrame.GetValues2D();
            foreach (double value in valueTable)
            {
                values.Add(value);
            }

            // Values are trimmed or padded to the expected count. With 4 expected and 6 read, the
            // last 2 are dropped; with 1 read, three 0.0 values are appended. Either case writes a
            // trace naming the variable.
            if (values.Count != arrySize)
            {
                if (values.Count > arrySize)
                {
                    Diagnostic.Service.Trace(dsddVariableRteFrame.Name + (" has to much initial values - unused values are removed"));
                    values.RemoveRange((int)arrySize, (int)(values.Count - arrySize));
                }
                else
                {
                    Diagnostic.Service.Trace(dsddVariableRteFrame.Name + (" has no Value property. InitialValue(s) of 0 is assumed."));
                    for (int index = values.Count; index < arrySize; index++)
                    {
                        values.Add(0.0);
                    }
                }
            }
            foreach (double value in values)
            {
                rteConstant.AddConstantValue(value);
            }
            return rteConstant;
        }

        /// <summary>
        /// Recursive variant: a variable with children becomes a constant with one child constant
        /// per component, named by the component name. A leaf is filled exactly as in
        /// GetRteConstantNew.
        /// </summary>
        internal RteView.RteConstant GetRteConstant(DDAPI.Variable dsddVariableRteFrame, string name)
        {
            string constantName = string.Format(DefaultValueServer.GetServer().ConstantNameTemplate, name);
            RteView.RteConstant rteConstant = new RteView.RteConstant(constantName);
            rteConstant.SystemDeskEntity = dsddVariableRteFrame;

            DDAPI.Variable[] dsddVariableRteFrameComponentArray = dsddVariableRteFrame.GetChilds();
            // A variable without children is a leaf: its values are read, then trimmed or
            // zero-padded to the product of its widths.
            if (dsddVariableRteFrameComponentArray.Length == 0)
            {
                uint[] widths = dsddVariableRteFrame.GetWidths();
                uint arrySize = 1;
                foreach (uint width in widths)
                {
                    arrySize *= width;
                }

                List<double> values = new List<double>();
                double[,] valueTable = dsddVariableRteFrame.GetValues2D();
                foreach (double value in valueTable)
                {
                    values.Add(value);
                }
                
                if (values.Count != arrySize)
                {
                    if (values.Count > arrySize)
                    {
                        Diagnostic.Service.Trace(dsddVariableRteFrame.Name + (" has to much initial values - unused values are removed"));
                        values.RemoveRange((int)arrySize, (int)(values.Count - arrySize));
                    }
                    else
                    {
                        Diagnostic.Service.Trace(dsddVariableRteFrame.Name + (" has no Value property. InitialValue(s) of 0 is assumed."));
                        for (int index = values.Count; index < arrySize; index++ )
                        {
                            values.Add(0.0);
                        }
                    }
                }
                foreach (double value in values)
                {
                    rteConstant.AddConstantValue(value);
                }
            }
            else
            {
                // For a structured variable only the leaves' values are read. The parent constant
                // itself gets no values, only child constants, and null children are skipped.
                foreach (DDAPI.Variable dsddVariableRteFrameComponent in dsddVariableRteFrameComponentArray)
                {
                    RteView.RteConstant rteChildConstant = GetRteConstant(dsddVariableRteFrameComponent, dsddVariableRteFrameComponent.Name);
                    if (rteChildConstant != null)
                    {
                        rteConstant.AddComponent(rteChildConstant);
                    }
                }
            }
            return rteConstant;
        }

        /// <summary>
        /// Expands the components of a RTE data element recursively.
        /// </summary>
        /// <param name="rteDataElement">The RTE data element to be expanded.</param>
        /// <param name="rteDataType">The RTE data type supporting the components</param>
        internal void ExpandComponentsRecursively(RteView.RteDataElement rteDataElement, RteView.RteDataType rteDataType)
        {
            // Creates a new child element for each component of the data type, named by the
            // component key and given that component's type and width. It recurses while the
            // component type has components of its own. The children are new objects, so the data
            // type itself is not changed.
            foreach (KeyValuePair<string, RteView.RteDataType> componentPair in rteDataType.Components)
            {
                RteView.RteDataElement rteDataElementComponent = new RteView.RteDataElement(componentPair.Key);
                rteDataElementComponent.DataType = componentPair.Value;
                rteDataElementComponent.Width = componentPair.Value.Width;
                rteDataElement.AddComponent(rteDataElementComponent);
                if (componentPair.Value.Components.Count != 0)
                {
                    this.ExpandComponentsRecursively(rteDataElementComponent, componentPair.Value);
                }
            }
        }

        /// <summary>
        /// Expands the components of a RTE event element recursively.
        /// </summary>
        /// <param name="rteEventElement">The RTE event element to be expanded.</param>
        /// <param name="rteDataType">The RTE data type supporting the components</param>
        internal void ExpandComponentsRecursively(RteView.RteEventElement rteEventElement, RteView.RteDataType rteDataType)
        {
            // Event element variant of the same expansion: one new event element per type
            // component, with its type and width copied and nested components expanded.
            foreach (KeyValuePair<string, RteView.RteDataType> componentPair in rteDataType.Components)
            {
                RteView.RteEventElement rteEventElementComponent = new RteView.RteEventElement(componentPair.Key);
                rteEventElementComponent.DataType = componentPair.Value;
                rteEventElementComponent.Width = componentPair.Value.Width;
                rteEventElement.AddComponent(rteEventElementComponent);
                if (componentPair.Value.Components.Count != 0)
                {
                    this.ExpandComponentsRecursively(rteEventElementComponent, componentPair.Value);
                }
            }
        }

        /// <summary>
        /// Expands the components of a RTE argument recursively.
        /// </summary>
        /// <param name="rteArgument">The RTE argument to be expanded.</param>
        /// <param name="rteDataType">The RTE data type supporting the components.</param>
        internal void ExpandComponentsRecursively(RteView.RteArgument rteArgument, RteView.RteDataType rteDataType)
        {
            // Argument variant: each component becomes a new RteArgument with the component's type
            // and width. Direction, scaling and limits are not set on these children.
            foreach (KeyValuePair<string, RteView.RteDataType> componentPair in rteDataType.Components)
            {
                RteView.RteArgument rteArgumentComponent = new RteView.RteArgument(componentPair.Key);
                rteArgumentComponent.DataType = componentPair.Value;
                rteArgumentComponent.Width = componentPair.Value.Width;
                rteArgument.AddComponent(rteArgumentComponent);
                if (componentPair.Value.Components.Count != 0)
                {
                    this.ExpandComponentsRecursively(rteArgumentComponent, componentPair.Value);
                }
            }
        }

        /// <summary>
        /// Expands the components of a RTE CalPrm recursively.
        /// </summary>
        /// <param name="rteCalParameter">The RTE CalPrm to be expanded.</param>
        /// <param name="rteDataType">The RTE data type supporting the components</param>
        internal void ExpandComponentsRecursively(RteView.RteCalParameter rteCalParameter, RteView.RteDataType rteDataType)
        {
            // Calibration parameter variant: each component becomes a new RteCalParameter carrying
            // the component's type and width, recursing through nested components.
            foreach (KeyValuePair<string, RteView.RteDataType> componentPair in rteDataType.Components)
            {
                RteView.RteCalParameter rteCalParamComponent = new RteView.RteCalParameter(componentPair.Key);
                rteCalParamComponent.DataType = componentPair.Value;
                rteCalParamComponent.Width = componentPair.Value.Width;
                rteCalParameter.AddComponent(rteCalParamComponent);
                if (componentPair.Value.Components.Count != 0)
                {
                    this.ExpandComponentsRecursively(rteCalParamComponent, componentPair.Value);
                }
            }
        }

        /// <summary>
        /// Translate general properties of a swc object
        /// </summary>
        /// <param name="dsddSoftwareComponent">The source object.</param>
        /// <param name="rteSwc">The traget object.</param>
        internal bool TranslateRteSwcProperties(DDAPI.SoftwareComponent dsddSoftwareComponent, RteView.RteSwc rteSwc)
        {
            // The first two flags are set the same way for every component, regardless of the DD
            // data.
            rteSwc.SwcSourceCodeAvailable = false;

            rteSwc.CalibrationSupportEnabled = true;

            System.Boolean supportsMultipleInstantiation = false;
            // SupportsMultipleInstantiation is copied only on a successful read; otherwise the
            // view keeps its default.
            if (dsddSoftwareComponent.GetSupportsMultipleInstantiation(ref supportsMultipleInstantiation) == 0)
            {
                rteSwc.SupportsMultipleInstantiation = supportsMultipleInstantiation;
            }

            return true;
        }

        /// <summary>
        /// Runs in a fixed order: exclusive areas, then runnables, then events. The event
        /// translators in this class look runnables up with GetRteRunnable and drop work when none
        /// is found, so the runnables are demanded first.
        /// </summary>
        internal bool TranslateRteSwcChildren(DDAPI.SoftwareComponent dsddSoftwareComponent, RteView.RteSwc rteSwc)
        {
            // errorCode is reused, and each DD call overwrites it, so each check sees only the
            // result of the call just before it.
            ushort errorCode = 0;

            DDAPI.DDObject dsddExclusiveAreaContainer = dsddSoftwareComponent.GetExclusiveAreas(ref errorCode);
            // No check for a failure is done due to an AUTOSAR swc does not need an ExclusiveArea.
            if (errorCode == 0 && dsddExclusiveAreaContainer != null)
            {
                DDAPI.ChildObjectIterator<DDAPI.ExclusiveArea> dsddExclusiveAreaIterator = new DDAPI.ChildObjectIterator<DDAPI.ExclusiveArea>(dsddExclusiveAreaContainer);
                foreach (DDAPI.ExclusiveArea dsddExclusiveArea in dsddExclusiveAreaIterator)
                {
                    RteView.RteExclusiveArea rteExclusiveArea = DemandingServer.DemandRteExclusiveRteArea(dsddExclusiveArea);
                    if (null != rteExclusiveArea)
                    {
                        rteSwc.AddExclusiveArea(rteExclusiveArea);
                    }
                }
            }

            DDAPI.DDObject dsddRunnableContainer = dsddSoftwareComponent.GetRunnables(ref errorCode);
            // No check for a failure is done due to an AUTOSAR swc does not need an Runnable.
            if (errorCode == 0 && null != dsddRunnableContainer)
            {
                DDAPI.ChildObjectIterator<DDAPI.Runnable> dsddRunnableIterator = new DDAPI.ChildObjectIterator<DDAPI.Runnable>(dsddRunnableContainer);
                foreach (DDAPI.Runnable dsddRunnable in dsddRunnableIterator)
                {
                    // The first runnable whose demand returns null makes the method return false,
                    // skipping the remaining runnables and all events.
                    RteView.RteRunnable rteRunnable = DemandingServer.DemandRteRunnable(dsddRunnable, rteSwc);
                    if (null == rteRunnable)
                    {
                        return false;
                    }
                }
            }

            DDAPI.DDObject dsddRteEventContainer = dsddSoftwareComponent.GetRteEvents(ref errorCode);
            // No check for a failure is done due to an AUTOSAR swc does not need an Event.
            if (errorCode == 0 && null != dsddRteEventContainer)
            {
                DDAPI.ChildObjectIterator<DDAPI.RteEvent> dsddRteEventIterator = new DDAPI.ChildObjectIterator<DDAPI.RteEvent>(dsddRteEventContainer);
                foreach (DDAPI.RteEvent dsddRteEvent in dsddRteEventIterator)
                {
                    // Each DD event goes to CreateRteViewEvent; its return value is ignored, and
                    // the method still returns true.
                    DemandingServer.CreateRteViewEvent(dsddRteEvent);
                }
            }

            return true;
        }
        
        internal bool TranslateRteExclusiveArea(DDAPI.ExclusiveArea dsddExclusiveArea, RteView.RteExclusiveArea rteExclusiveArea)
        {
            return true;
        }

        internal bool TranslateRteRunnableProperties(DDAPI.Runnable dsddRunnable, RteView.RteRunnable rteRunnable, RteView.RteSwc rteSwc)
        {
            // The symbol name is the runnable's function name.
            rteRunnable.SymbolName = dsddRunnable.GetFunctionName();
            
            // Exclusive areas the runnable can enter are added with false as the second
            // RteUseExclusiveArea argument, and areas it runs in are added with true. Both uses
            // point back to the DD runnable.
            foreach (DDAPI.ExclusiveArea dsddExclusiveArea in dsddRunnable.GetCanEnterExclusiveAreas())
            {
                RteView.RteExclusiveArea rteExclusiveArea = DemandingServer.DemandRteExclusiveRteArea(dsddExclusiveArea);
                if (null != rteExclusiveArea)
                {
                    RteView.RteUseExclusiveArea rteUseExclusiveArea = new RteView.RteUseExclusiveArea(rteExclusiveArea, false);
                    rteUseExclusiveArea.SystemDeskEntity = dsddRunnable;
                    rteRunnable.AddExclusiveArea(rteUseExclusiveArea);
                }
            }

            foreach (DDAPI.ExclusiveArea dsddExclusiveArea in dsddRunnable.GetRunsInExclusiveAreas())
            {
                RteView.RteExclusiveArea rteExclusiveArea = DemandingServer.DemandRteExclusiveRteArea(dsddExclusiveArea);
                if (null != rteExclusiveArea)
                {
                    RteView.RteUseExclusiveArea rteUseExclusiveArea = new RteView.RteUseExclusiveArea(rteExclusiveArea, true);
                    rteUseExclusiveArea.SystemDeskEntity = dsddRunnable;
                    rteRunnable.AddExclusiveArea(rteUseExclusiveArea);
                }
            }

            return true;
        }

        /// <summary>
        /// Demands the RTE ports, variables, calibration parameters and wait points related to the specified DD Runnable
        /// and adds them to the RTE Runnable or its swc.
        /// </summary>
        /// <param name="dsddRunnable">Source object.</param>
        /// <param name="rteRunnable">AUTOSAR instance of Rte Runnable.</param>
        /// <param name="rteSwc">Containing swc.</param>
        /// <returns>True/False - operation succeeded or not.</returns>
        internal bool TranslateRteRunnableChildren(DDAPI.Runnable dsddRunnable, RteView.RteRunnable rteRunnable, RteView.RteSwc rteSwc)
        {
            // The finders run in a fixed order: inter-runnable variables and per instance memory,
            // sender-receiver accesses and points, mode points, server call points, then
            // calibration parameters. Each finder adds what it demands to the runnable or its
            // component, and failures are traced inside the finders without changing the true
            // result.
            Diagnostic.Service.Trace(Diagnostic.EventLevels.Info, "Runnable.Children", dsddRunnable.Name);

            FindAndDemandInterRunnableVariableReadAccesses(dsddRunnable, rteRunnable);
            FindAndDemandInterRunnableVariableWriteAccesses(dsddRunnable, rteRunnable);
            FindAndDemandPerInstanceMemoryVariableAccesses(dsddRunnable, rteRunnable);
            
            FindAndDemandDataReadAccesses(dsddRunnable, rteRunnable);
            FildAndDemandDataWriteAccesses(dsddRunnable, rteRunnable);
            
            FindAndDemandDataReceivePoints(dsddRunnable, rteRunnable);
            FindAndDemandDataSendPoints(dsddRunnable, rteRunnable);
            
            FindAndDemandModeAccessPoints(dsddRunnable, rteRunnable);
            FindAndDemandModeSwitchPoints(dsddRunnable, rteRunnable);
            
            FindAndDemandSynchronousServerCallPoints(dsddRunnable, rteRunnable);
            FindAndDemandAsynchronousServerCallPoints(dsddRunnable, rteRunnable);
            FindAndDemandAsynchronousServerCallResultPoints(dsddRunnable, rteRunnable);
            
            FindAndDemandCalPrmAccessPoints(dsddRunnable, rteRunnable, rteSwc);
            FindAndDemandSharedCalPrmVariableAccesses(dsddRunnable, rteRunnable, rteSwc);

            // Every wait point of the runnable is demanded; the results are not stored in this
            // method.
            foreach (DDAPI.WaitPoint dsddWaitPoint in dsddRunnable.GetWaitPoints())
            {
                DemandingServer.DemandRteWaitPoint(dsddWaitPoint);
            }

            return true;
        }

        /// <summary>
        /// Adds the component to the ECU of the view root given to the constructor.
        /// </summary>
        internal void AddSoftwareComponentToEcu(RteView.RteSwc rteSwc)
        {
            RteViewRoot.Ecu.AddSoftwareComponent(rteSwc);
        }
        
        /// <summary>
        /// Creates the DemandingServer with this builder and the shared DefaultValueServer, and the
        /// operation call handler with this builder. All later translation calls use these
        /// instances.
        /// </summary>
        public RteViewBuilder(RteView.RteViewRoot rteViewRoot)
        {
            this.RteViewRoot = rteViewRoot;
            this.DemandingServer = new DemandingServer(this, DefaultValueServer.GetServer());
            this.RteOperationCallHandler = new RteOperationCallHandler(this);
        }

        internal RteOperationCallHandler RteOperationCallHandler { get; set; }
        DemandingServer DemandingServer { get; set; }
        RteView.RteViewRoot RteViewRoot { get; set; }
        Options Options { get { return Options.GetOptions(); } }

        internal void DemandRteBaseTypes(DDAPI.Subsystem dsddSubsystem)
        {
            // Base type preparation is delegated to the DemandingServer, together with the view
            // root it fills.
            this.DemandingServer.PrepareBaseTypes(dsddSubsystem, this.RteViewRoot);
        }

        internal bool TranslateSubsystemComponents(DDAPI.Subsystem dsddSubsystem)
        {
            // Needs a view root with an ECU and an AUTOSAR element on the subsystem; otherwise it
            // returns false without demanding anything.
            if (RteViewRoot == null || RteViewRoot.Ecu == null)
            {
                return false;
            }
            ushort errorCode = 0;
            DDAPI.Autosar dsddAutosar = dsddSubsystem.GetAutosar(ref errorCode);
            if (errorCode != 0 || dsddAutosar == null)
            {
                return false;
            }

            Diagnostic.Service.Trace(Diagnostic.EventLevels.Error, dsddSubsystem.GetObjectKindID() + " " + dsddSubsystem.NormalizedPath + " is generated");

            // Every software component found by traversing the AUTOSAR tree is demanded; the
            // returned component is not checked here.
            DDAPI.DDTreeTraversator<DDAPI.SoftwareComponent> dsddSoftwareComponentTraversator = new DDAPI.DDTreeTraversator<DDAPI.SoftwareComponent>(dsddAutosar);
            foreach (DDAPI.SoftwareComponent dsddSoftwareComponent in dsddSoftwareComponentTraversator)
            {
                this.DemandingServer.DemandRteSwc(dsddSoftwareComponent);
            }
            return true;
        }

        internal void TranslateTasks()
        {
            // Builds one periodic task per demanded runnable that has no provide client-server
            // ports, and adds each task to the ECU. Runnables with such ports get no task.
            IEnumerable<RteView.RteRunnable> rteRunnables = DemandingServer.GetListOfDemandedRteRunnables();

            foreach (RteView.RteRunnable rteRunnable in rteRunnables)
            {
                if (rteRunnable.ProvideClientServerPorts.Count == 0) // Runnable is no intermediate one
                {
                    // The task name comes from the DD runnable. A runnable whose SystemDeskEntity
                    // is not a DD runnable gets a task named default.
                    string taskName = "default";
                    DDAPI.Runnable dsddRunnable = rteRunnable.SystemDeskEntity as DDAPI.Runnable;
                    if (dsddRunnable != null)
                    {
                        taskName = dsddRunnable.GetTaskName();
                    }

                    RteView.RteTask rteTask = new RteView.RteTask(taskName);
                    rteTask.TaskType = RteView.RteTaskType.PERIODIC;

                    rteRunnable.SystemDeskEntity = dsddRunnable; // create a link to the DD Runnable
                    rteTask.AddRunnable(rteRunnable);

                    RteViewRoot.Ecu.AddTask(rteTask);
                }
            }
        }

        /// <summary>
        /// For each software component already in the view, every mode receiver port in its DD
        /// subtree is offered to the DemandingServer. Only the ports it reports as unused come
        /// back, and these are added to the component as require mode ports.
        /// </summary>
        internal bool TranslateSubsystemUnusedModeReceiverPorts(DDAPI.Subsystem dsddSubsystem)
        {
            if (RteViewRoot == null || RteViewRoot.Ecu == null)
            {
                return false;
            }
            ushort errorCode = 0;
            DDAPI.Autosar dsddAutosar = dsddSubsystem.GetAutosar(ref errorCode);
            if (errorCode != 0 || dsddAutosar == null)
            {
                return false;
            }

            DDAPI.DDTreeTraversator<DDAPI.SoftwareComponent> dsddSoftwareComponentTraversator = new DDAPI.DDTreeTraversator<DDAPI.SoftwareComponent>(dsddAutosar);
            foreach (DDAPI.SoftwareComponent dsddSoftwareComponent in dsddSoftwareComponentTraversator)
            {
                RteView.RteSwc rteSwc = DemandingServer.GetRteSwc(dsddSoftwareComponent);
                if (null != rteSwc)
                {
                    DDAPI.DDTreeTraversator<DDAPI.ModeReceiverPort> dsddModeReceiverPortTraversator = new DDAPI.DDTreeTraversator<DDAPI.ModeReceiverPort>(dsddSoftwareComponent);
                    foreach (DDAPI.ModeReceiverPort dsddModeReceiverPort in dsddModeReceiverPortTraversator)
                    {
                        RteView.RteRequireModePort rteRequireModePort = DemandingServer.GetRteRequireModePortIfReceiverPortUnused(dsddModeReceiverPort);
                        if (null != rteRequireModePort)
                        {
                            rteSwc.AddRequireModePort(rteRequireModePort);
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Adds the typedefs of the subsystem's Rte_Type module to the package data types, non-base
        /// types first and base types second. It returns false only when the view root, the ECU or
        /// the AUTOSAR element is missing.
        /// </summary>
        internal bool TranslateSubsystemUnusedDataTypes(DDAPI.Subsystem dsddSubsystem)
        {
             if (RteViewRoot == null || RteViewRoot.Ecu == null)
            {
                return false;
            }
            ushort errorCode = 0;
            DDAPI.Autosar dsddAutosar = dsddSubsystem.GetAutosar(ref errorCode);
            if (errorCode != 0 || dsddAutosar == null)
            {
                return false;
            }

            // A new Module instance is used only to call GetObject for the configured type pool
            // path, and the result may be null.
            DDAPI.Module dsddModule_RteTypePool = new DDAPI.Module();
            dsddModule_RteTypePool = dsddModule_RteTypePool.GetObject<DDAPI.Module>(DefaultValueServer.GetServer().RteTypePoolModulePath);
            
            DDAPI.ChildObjectIterator<DDAPI.Module> dsddModuleChildIterator = new DDAPI.ChildObjectIterator<DDAPI.Module>(dsddSubsystem);
            foreach (DDAPI.Module dsddModule in dsddModuleChildIterator)
            {
                DDAPI.Module dsddModuleInfoPoolReference = dsddModule.GetModuleInfoPool();
                // When both the module's info pool and the type pool exist, the module matches
                // only if their handles are equal. Otherwise it matches by the exact name
                // rte_type.
                if ((dsddModuleInfoPoolReference != null) && (dsddModule_RteTypePool != null))
                {
                    if (dsddModuleInfoPoolReference.Handle != dsddModule_RteTypePool.Handle)
                    {
                        // is not equal to Rte_Type
                        continue;
                    }
                    // is equal to Rte_Type
                }
                else
                {
                    if (dsddModule.Name != "rte_type")
                    {
                        // has not the name rte_type
                        continue;
                    }
                    // and has the name rte_type
                }

                DDAPI.DDTreeTraversator<DDAPI.Typedef> dsddTypedefTraversator;
                dsddTypedefTraversator = new DDAPI.DDTreeTraversator<DDAPI.Typedef>(dsddModule);
                foreach (DDAPI.Typedef dsddTypedef in dsddTypedefTraversator)
                {
                    if (!dsddTypedef.GetIsBaseType())
                    {
                        // Only typedefs marked for creation or carrying array widths are taken. A
                        // scalar typedef without CreateTypedef is skipped.
                        if (dsddTypedef.GetCreateTypedef() || dsddTypedef.GetWidths(false).Length != 0)
                        {
                            RteView.RteDataType rteDataType = DemandingServer.DemandRteDataType(dsddTypedef, 1);
                            RteViewRoot.PackageDataTypes.Add(rteDataType);
                        }
                    }
                }
                dsddTypedefTraversator = new DDAPI.DDTreeTraversator<DDAPI.Typedef>(dsddModule);
                foreach (DDAPI.Typedef dsddTypedef in dsddTypedefTraversator)
                {
                    if (dsddTypedef.GetIsBaseType())
                    {
                        if (dsddTypedef.GetCreateTypedef() || dsddTypedef.GetWidths(false).Length != 0)
                        {
                            // Base types go through a separate demand, and each non-null result
                            // submits an information message naming Rte_Type.h before it is added.
                            RteView.RteDataType rteDataType = DemandingServer.DemandRteDataTypeForUnusedBaseType(dsddTypedef);
                            if (null != rteDataType)
                            {
                                new Messages.UnredefinedRteBaseTypeAddedInformationMessage(dsddTypedef, dsddTypedef.Name, "Rte_Type.h").Submit();
                                RteViewRoot.PackageDataTypes.Add(rteDataType);
                            }
                        }
                    }
                }
                // Because this break ends the loop body, the first module that passes the match
                // test is the only one processed.
                break; // the needed module Rte_Type in YP is found and no longer needed
            }
            return true;
        }

        /// <summary>
        /// Finds the subsystem's RTE frame module and returns the result of collecting its custom
        /// includes. The module is matched by info pool handle against the configured frame pool,
        /// or by name. With no matching module the method returns true.
        /// </summary>
        internal bool TranslateSubsystemCustomIncludes(DDAPI.Subsystem dsddSubsystem)
        {
            if (RteViewRoot == null || RteViewRoot.Ecu == null)
            {
                return false;
            }
            ushort errorCode = 0;
            DDAPI.Autosar dsddAutosar = dsddSubsystem.GetAutosar(ref errorCode);
            if (errorCode != 0 || dsddAutosar == null)
            {
                Diagnostic.Service.Trace(Diagnostic.EventLevels.Error, "ERROR: No AUTOSAR element was found at DD Subsystem " + dsddSubsystem.NormalizedPath);
                return false;
            }

            // As in TranslateSubsystemUnusedDataTypes, a new Module serves only to resolve the
            // configured pool path.
            DDAPI.Module dsddModule_RteFramePool = new DDAPI.Module();
            dsddModule_RteFramePool = dsddModule_RteFramePool.GetObject<DDAPI.Module>(DefaultValueServer.GetServer().RteFramePoolModulePath);

            DDAPI.ChildObjectIterator<DDAPI.Module> dsddModuleChildIterator = new DDAPI.ChildObjectIterator<DDAPI.Module>(dsddSubsystem);
            foreach (DDAPI.Module dsddModule in dsddModuleChildIterator)
            {
                DDAPI.Module dsddModuleInfoPoolReference = dsddModule.GetModuleInfoPool();
                // Same matching rule as for the type pool, but against the frame pool path, with
                // the name rte as the fallback.
                if ((dsddModuleInfoPoolReference != null) && (dsddModule_RteFramePool != null))
                {
                    if (dsddModuleInfoPoolReference.Handle != dsddModule_RteFramePool.Handle)
                    {
                        // is not equal to Rte_Frame
                        continue;
                    }
                    // is equal to Rte_Frame
                }
                else
                {
                    if (dsddModule.Name != "rte")
                    {
                        // has not the name rte_Frame
                        continue;
                    }
                    // and has the name rte_Frame
                }

                // The loop returns on the first matching module, so later modules are never
                // examined, and the method's result is that module's result.
                return TranslateModuleCustomIncludes(dsddSubsystem, dsddModule);
            }
            return true;
        }

        /// <summary>
        /// Collects user include files for the ECU from the dependencies of one module. Prelude
        /// files are always added. Other header or source files are added only when the module they
        /// name uses an info pool module among those included by this module's info pool.
        /// </summary>
        private bool TranslateModuleCustomIncludes(DDAPI.Subsystem dsddSubsystem, DDAPI.Module dsddModule)
        {
            ushort errorCode = 0;
            // Holds the handles of the modules behind the files included by this module's info
            // pool module, each handle stored once.
            List<uint> relatedRteFramePoolModules = new List<uint>();

            DDAPI.Module moduleInfoPoolModule = dsddModule.GetModuleInfoPool();
            if (moduleInfoPoolModule != null)
            {
                foreach (DDAPI.IncludedCodeFile includedCodeFile in moduleInfoPoolModule.GetIncludedFiles())
                {
                    DDAPI.Module module = includedCodeFile.GetModule();
                    if (module != null)
                    {
                        if (!relatedRteFramePoolModules.Contains(module.Handle))
                        {
                            relatedRteFramePoolModules.Add(module.Handle);
                        }
                    }
                }
            }

            // The module's dependency container is iterated as FileInfo children, and entries
            // without a file name are skipped.
            DDAPI.DDObject dependenciesContainer = dsddModule.GetDependencies(ref errorCode);
            DDAPI.ChildObjectIterator<DDAPI.FileInfo> fileInfoIterator = new DDAPI.ChildObjectIterator<DDAPI.FileInfo>(dependenciesContainer);
            foreach (DDAPI.FileInfo fileInfo in fileInfoIterator)
            {
                string fileName = fileInfo.GetFileName();
                if (!String.IsNullOrEmpty(fileName))
                {
                    // fileType starts as Custom, and a dependency is used only when GetFileType
                    // returns zero.
                    DDAPI.FileTypeEnum fileType = DDAPI.FileTypeEnum.Custom;
                    if (fileInfo.GetFileType(ref fileType) == 0)
                    {
                        if (fileType == DDAPI.FileTypeEnum.PreludeFile)
                        {
                            // The include list is checked before adding, so a file named by
                            // several dependencies appears only once.
                            if (!RteViewRoot.Ecu.UserIncludeFiles.Contains(fileName))
                            {
                                RteViewRoot.Ecu.AddUserIncludeFile(fileName);
                            }
                        }
                        else // a progress file dependency is found
                        {
                            // The dependency name is lowered, and a trailing .h or .c is removed
                            // to give a module name, so Foo.h becomes foo. Only a module whose
                            // name equals that stem exactly matches, and the original file name,
                            // not the stem, is added.
                            string lowerCaseFileName = fileName.ToLowerInvariant();
                            if (lowerCaseFileName.EndsWith(".h") || lowerCaseFileName.EndsWith(".c"))
                            {
                                lowerCaseFileName = lowerCaseFileName.Substring(0, lowerCaseFileName.Length - 2);
                            }

                            DDAPI.ChildObjectIterator<DDAPI.Module> dsddModuleChildIterator = new DDAPI.ChildObjectIterator<DDAPI.Module>(dsddSubsystem);
                            // Get the dd module referenced by the file name
                            foreach (DDAPI.Module moduleReferenceByDependencyFileName in dsddModuleChildIterator)
                            {
                                if (moduleReferenceByDependencyFileName.Name == lowerCaseFileName)
                                {
                                    // Get the modul info pool module reference by the referenced dd module and chackt it for the RteFrame pool module 
                                    DDAPI.Module moduleInfoPoolModuleReferenceByDependencyFileName = moduleReferenceByDependencyFileName.GetModuleInfoPool();
                                    // The file is added only when the named module's info pool
                                    // handle was collected above. A module without an info pool
                                    // adds nothing.
                                    if (moduleInfoPoolModuleReferenceByDependencyFileName != null && relatedRteFramePoolModules.Contains(moduleInfoPoolModuleReferenceByDependencyFileName.Handle))
                                    {
                                        if (!RteViewRoot.Ecu.UserIncludeFiles.Contains(fileName))
                                        {
                                            RteViewRoot.Ecu.AddUserIncludeFile(fileName);
                                        }
                                    }
                                    break; // moduleReferenceByDependencyFileName was found 
                                }
                            }
                        }
                    }
                }
            }
            return true;
        }
    }
}
