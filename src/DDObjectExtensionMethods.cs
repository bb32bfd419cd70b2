/*
 * Extension methods over the TargetLink data dictionary API objects that turn its error-code style
 * into plain results. Each wrapper calls a DDAPI getter that reports a ushort error code, through
 * an out or ref parameter or as its return value. It hands back the value only when that code
 * equals ResultValues.DDK_NO_ERROR, and otherwise falls back to null, zero, false, an empty string
 * or an empty array. Collection getters walk child nodes with ChildObjectIterator, lookups by
 * element compare DD handles, and width and scaling getters chain through referenced types,
 * guarded by visited-handle lists where they recurse. The Variable section builds component trees
 * from typedefs or application data types and reports failures by submitting error messages.
 */
namespace torneTec.TargetLink.RteCodeGenerator
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;

    using torneTec.TargetLink.DDAPI;
    using torneTec.TargetLink.RteCodeGenerator.Messages;

    /// <summary>
    /// Holds no state; every method reads or writes the data dictionary through the object it
    /// extends, so results reflect the dictionary at call time and repeated calls query it again.
    /// Many names are overloaded across object kinds, so the receiver's static type picks the
    /// method, for example GetWidths on a Variable versus GetWidths on a Typedef.
    /// </summary>
    internal static class DDObjectExtensionMethods
    {
        #region ApplicationDataType

        /// <summary>
        /// Follows the type's ApplicationDataTypeRef and returns the target. It returns null when
        /// the read fails, when nothing is referenced, or when the reference resolves to the same
        /// handle as the type itself, so a self-reference reads as no reference at all.
        /// </summary>
        internal static ApplicationDataType GetApplicationDataType(this ApplicationDataType dsddApplicationDataType)
        {
            ushort ddkError = 0;
            ApplicationDataType typeTarget = dsddApplicationDataType.GetApplicationDataTypeRefTarget(out ddkError);
            if (ddkError == ResultValues.DDK_NO_ERROR && typeTarget != null && typeTarget.Handle != dsddApplicationDataType.Handle)
            {
                return typeTarget;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Returns the kind on success and the enum's zero value on any read error, so a caller
        /// cannot tell a failed read from a kind whose numeric value is 0.
        /// </summary>
        internal static ApplicationDataTypeKindEnum GetApplicationDataTypeKind(this ApplicationDataType dsddApplicationDataType)
        {
            ushort ddkError = 0;
            ApplicationDataTypeKindEnum sodVar_Kind = 0;
            ddkError = dsddApplicationDataType.GetApplicationDataTypeKind(out sodVar_Kind);
            if (ddkError == ResultValues.DDK_NO_ERROR)
            {
                return sodVar_Kind;
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Lists the data types referenced by the type's components, in component order. A
        /// component whose reference does not resolve is left out, so this array can be shorter
        /// than the one from GetComponents and its indices need not line up with it.
        /// </summary>
        internal static ApplicationDataType[] GetChilds(this ApplicationDataType dsddApplicationDataType)
        {
            ushort ddkError = 0;
            List<ApplicationDataType> childList = new List<ApplicationDataType>();
            DDObject comp = dsddApplicationDataType.GetComponents(out ddkError);
            if (ddkError == ResultValues.DDK_NO_ERROR && comp != null)
            {
                if (comp.NumOfChildren > 0)
                {
                    ChildObjectIterator<ApplicationDataTypeComponent> childIterators = new ChildObjectIterator<ApplicationDataTypeComponent>(comp);
                    foreach (ApplicationDataTypeComponent child in childIterators)
                    {
                        // ddkError is reused for each component; a failure here only drops this
                        // child and does not end the loop.
                        ApplicationDataType childType = child.GetApplicationDataTypeRefTarget(out ddkError);
                        if (ddkError == ResultValues.DDK_NO_ERROR && childType != null)
                        {
                            childList.Add(childType);
                        }
                    }
                }
            }

            return childList.ToArray();
        }

        /// <summary>
        /// Returns the component objects themselves, including those whose type reference does not
        /// resolve; empty when the Components node cannot be read, is null or has no children.
        /// </summary>
        internal static ApplicationDataTypeComponent[] GetComponents(this ApplicationDataType dsddApplicationDataType)
        {
            ushort ddkError = 0;
            List<ApplicationDataTypeComponent> childList = new List<ApplicationDataTypeComponent>();
            DDObject comp = dsddApplicationDataType.GetComponents(out ddkError);
            if (ddkError == ResultValues.DDK_NO_ERROR && comp != null)
            {
                if (comp.NumOfChildren > 0)
                {
                    ChildObjectIterator<ApplicationDataTypeComponent> childIterators = new ChildObjectIterator<ApplicationDataTypeComponent>(comp);
                    foreach (ApplicationDataTypeComponent child in childIterators)
                    {
                        childList.Add(child);
                    }
                }
            }

            return childList.ToArray();
        }

        /// <summary>
        /// Returns the referenced scaling, treating a scaling named VOID_SCALING the same as none,
        /// so callers get either null or a scaling with some other name.
        /// </summary>
        internal static Scaling GetScaling(this ApplicationDataType dsddApplicationDataType)
        {
            ushort ddkError = 0;
            Scaling scalingTarget = dsddApplicationDataType.GetScalingRefTarget(out ddkError);
            if (ddkError == ResultValues.DDK_NO_ERROR && scalingTarget != null && scalingTarget.Name != "VOID_SCALING")
            {
                return scalingTarget;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Collects the array widths of this type followed by those of each type along its
        /// ApplicationDataTypeRef chain, starting every call with an empty visited list so separate
        /// calls do not affect each other.
        /// </summary>
        internal static uint[] GetWidths(this ApplicationDataType dsddApplicationDataType)
        {
            List<uint> visitedApplicationDataTypeHandlesList = new List<uint>();
            return dsddApplicationDataType.GetWidths(visitedApplicationDataTypeHandlesList);
        }

        /// <summary>
        /// A handle already in the visited list adds nothing, which ends the walk when a type
        /// refers back to a type of the chain. The referenced type is walked with the same visited
        /// list.
        /// </summary>
        private static uint[] GetWidths(this ApplicationDataType dsddApplicationDataType, List<uint> visitedApplicationDataTypeHandlesList)
        {
            ushort ddkError = 0;
            List<uint> widthList = new List<uint>();
            if (visitedApplicationDataTypeHandlesList.Contains(dsddApplicationDataType.Handle))
            {
                return widthList.ToArray();
            }

            visitedApplicationDataTypeHandlesList.Add(dsddApplicationDataType.Handle);

            // Own widths come first and the referenced type's are appended after them: a type with
            // widths [3] referring to one with widths [4] gives [3, 4]. A failed or null width
            // read contributes nothing, but the walk still follows the reference.
            uint[] widths = new uint[0];
            ddkError = dsddApplicationDataType.GetWidth(out widths);
            if (ddkError == ResultValues.DDK_NO_ERROR && widths != null)
            {
                widthList.AddRange(widths);
            }

            // No handle comparison is made here, unlike GetApplicationDataType above; a reference
            // back to this type or an earlier one is caught by the visited list and adds no
            // widths.
            ApplicationDataType childType = dsddApplicationDataType.GetApplicationDataTypeRefTarget(out ddkError);
            if (ddkError == ResultValues.DDK_NO_ERROR && childType != null)
            {
                widthList.AddRange(childType.GetWidths(visitedApplicationDataTypeHandlesList));
            }

            return widthList.ToArray();
        }

        #endregion

        #region ApplicationDataTypeComponent

        /// <summary>
        /// Unlike the ApplicationDataType overload, this returns any resolved target without
        /// comparing handles; null when the read fails or nothing is referenced.
        /// </summary>
        internal static ApplicationDataType GetApplicationDataType(this ApplicationDataTypeComponent dsddApplicationDataTypeComponent)
        {
            ushort ddkError = 0;
            ApplicationDataType sodVar_ApplicationDataType = dsddApplicationDataTypeComponent.GetApplicationDataTypeRefTarget(out ddkError);
            if (ddkError == ResultValues.DDK_NO_ERROR && sodVar_ApplicationDataType != null)
            {
                return sodVar_ApplicationDataType;
            }
            else
            {
                return null;
            }
        }
        #endregion

        #region ApplicationError

        /// <summary>
        /// Nullable, so a failed read (null) stays distinct from a stored error code of 0.
        /// </summary>
        internal static int? GetErrorCode(this ApplicationError dsddApplicationError)
        {
            ushort ddkError = 0;
            int sodVar_ErrorCode = 0;
            ddkError = dsddApplicationError.GetErrorCode(out sodVar_ErrorCode);
            if (ddkError == ResultValues.DDK_NO_ERROR)
            {
                return sodVar_ErrorCode;
            }
            else
            {
                return null;
            }
        }
        #endregion

        #region AsynchronousServerCallPoint

        /// <summary>
        /// Returns whatever the DDAPI getter hands back when it reports DDK_NO_ERROR and null
        /// otherwise; there is no separate null test, so callers must still check the result for
        /// null.
        /// </summary>
        internal static ClientPort GetClientPort(this AsynchronousServerCallPoint dsddAsynchronousServerCallPoint)
        {
            ushort ddkError = 0;
            ClientPort sodVar_ClientPort = dsddAsynchronousServerCallPoint.GetClientPortRefTarget(out ddkError);
            if (ddkError == ResultValues.DDK_NO_ERROR)
            {
                return sodVar_ClientPort;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Resolves the operation referenced by this asynchronous call point; null when the
        /// reference cannot be read.
        /// </summary>
        internal static Operation GetOperation(this AsynchronousServerCallPoint dsddAsynchronousServerCallPoint)
        {
            ushort ddkError = 0;
            Operation sodVar_Operation = dsddAsynchronousServerCallPoint.GetOperationRefTarget(out ddkError);
            if (ddkError == ResultValues.DDK_NO_ERROR)
            {
                return sodVar_Operation;
            }
            else
            {
                return null;
            }
        }
        #endregion

        #region AsynchronousServerCallResultPoint

        /// <summary>
        /// Resolves the asynchronous call point referenced by this result point; null whenever the
        /// DDAPI reports an error.
        /// </summary>
        internal static AsynchronousServerCallPoint GetAsynchronousServerCallPoint(this AsynchronousServerCallResultPoint dsddAsynchronousServerCallResultPoint)
        {
            ushort ddkError = 0;
            AsynchronousServerCallPoint sodVar_AsynchronousServerCallPoint = dsddAsynchronousServerCallResultPoint.GetAsynchronousServerCallPointRefTarget(out ddkError);
            if (ddkError == ResultValues.DDK_NO_ERROR)
            {
                return sodVar_AsynchronousServerCallPoint;
            }
            else
            {
                return null;
            }
        }

        #endregion

        #region CalPrmAccessPoint

        /// <summary>
        /// Resolves the calibration parameter element this access point refers to; null on a read
        /// error.
        /// </summary>
        internal static CalPrmElement GetCalPrmElement(this CalPrmAccessPoint dsddCalPrmAccessPoint)
        {
            ushort ddkError = 0;
            CalPrmElement valueTarget = dsddCalPrmAccessPoint.GetCalPrmElementRefTarget(out ddkError);
            if (ddkError == ResultValues.DDK_NO_ERROR)
            {
                return valueTarget;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Resolves the require port of the access point; null on a read error, so one unreadable
        /// reference does not affect the other getters of this point.
        /// </summary>
        internal static RequireCalPrmPort GetRequireCalPrmPort(this CalPrmAccessPoint dsddCalPrmAccessPoint)
        {
            ushort ddkError = 0;
            RequireCalPrmPort valueTarget = dsddCalPrmAccessPoint.GetRequireCalPrmPortRefTarget(out ddkError);
            if (ddkError == ResultValues.DDK_NO_ERROR)
            {
                return valueTarget;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Resolves the RTE frame variable referenced by the access point; null on error.
        /// </summary>
        internal static Variable GetRteFrameVariable(this CalPrmAccessPoint dsddCalPrmAccessPoint)
        {
            ushort ddkError = 0;
            Variable sodVar_RteFrameVariable = dsddCalPrmAccessPoint.GetRteFrameVariableRefTarget(out ddkError);
            if (ddkError == ResultValues.DDK_NO_ERROR)
            {
                return sodVar_RteFrameVariable;
            }
            else
            {
                return null;
            }
        }

        #endregion

        #region CalPrmElement

        /// <summary>
        /// Resolves the element's ApplicationDataTypeRef without the self-reference check done for
        /// ApplicationDataType receivers; null on error.
        /// </summary>
        internal static ApplicationDataType GetApplicationDataType(this CalPrmElement dsddCalPrmElement)
        {
            ushort ddkError = 0;
            ApplicationDataType valueTarget = dsddCalPrmElement.GetApplicationDataTypeRefTarget(out ddkError);
            if (ddkError == ResultValues.DDK_NO_ERROR)
            {
                return valueTarget;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Lists the sub-elements found under the element's Components child node, in iteration
        /// order; returns an empty array when that node is absent, so a scalar element and a
        /// structure without members look alike here.
        /// </summary>
        internal static CalPrmElement[] GetChilds(this CalPrmElement dsddCalPrmElement)
        {
            List<CalPrmElement> list = new List<CalPrmElement>();

            DDObject comp = dsddCalPrmElement.GetChildByPath("/Components", true);
            if (comp != null)
            {
                ChildObjectIterator<CalPrmElement> childIterators = new ChildObjectIterator<CalPrmElement>(comp);

                foreach (CalPrmElement child in childIterators)
                {
                    list.Add(child);
                }
            }
            return list.ToArray();
        }

        /// <summary>
        /// Looks first at the element's own scaling and, only when deep is true and that scaling is
        /// missing, unreadable or named VOID_SCALING, falls back to the constraints scaling of its
        /// typedef. With deep false a VOID_SCALING element yields null even if its typedef carries
        /// a scaling.
        /// </summary>
        internal static Scaling GetScaling(this CalPrmElement dsddCalPrmElement, bool deep)
        {
            ushort ddkError = 0;
            Scaling valueTarget = dsddCalPrmElement.GetScalingTarget(out ddkError);
            if (ddkError == ResultValues.DDK_NO_ERROR && valueTarget != null && valueTarget.Name != "VOID_SCALING")
            {
                return valueTarget;
            }

            if (!deep)
            {
                return null;
            }

            Typedef typedef = dsddCalPrmElement.GetTypedef();

            if (typedef == null)
            {
                return null;
            }

            // This call binds to the Typedef overload, which reads ConstraintsScalingRef and
            // filters VOID_SCALING as well.
            return GetScaling(typedef);
        }

        /// <summary>
        /// Resolves the element's Type reference; null if the read fails.
        /// </summary>
        internal static Typedef GetTypedef(this CalPrmElement dsddCalPrmElement)
        {
            ushort ddkError = 0;
            Typedef valueTarget = dsddCalPrmElement.GetTypeTarget(out ddkError);
            if (ddkError == ResultValues.DDK_NO_ERROR)
            {
                return valueTarget;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Returns the element's own widths, or an empty array when the read fails or yields null,
        /// so callers can always use Length.
        /// </summary>
        internal static uint[] GetWidths(this CalPrmElement dsddCalPrmElement)
        {
            ushort ddkError = 0;
            uint[] widths = new uint[0];
            ddkError = dsddCalPrmElement.GetWidth(out widths);
            if (ddkError == ResultValues.DDK_NO_ERROR && widths != null)
            {
                return widths;
            }

            return new uint[0];
        }

        /// <summary>
        /// One entry per child from GetChilds, in the same order; a child without widths still adds
        /// an empty array, so the outer length equals the child count. Children with widths [2] and
        /// with none give [[2], []].
        /// </summary>
        internal static uint[][] GetWidthsOfSubcomponents(this CalPrmElement dsddCalPrmElement)
        {
            List<uint[]> widthsList = new List<uint[]>();

            foreach (CalPrmElement child in dsddCalPrmElement.GetChilds())
            {
                widthsList.Add(child.GetWidths());
            }

            return widthsList.ToArray();
        }

        #endregion

        #region ClientPort

        /// <summary>
        /// Resolves the client-server interface of this port; null on a read error.
        /// </summary>
        internal static ClientServerInterface GetClientServerInterface(this ClientPort dsddClientPort)
        {
            ushort ddkError = 0;
            ClientServerInterface valueTarget = dsddClientPort.GetClientServerInterfaceRefTarget(out ddkError);
            if (ddkError == ResultValues.DDK_NO_ERROR)
            {
                return valueTarget;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Returns false both when the flag is cleared and when it cannot be read, so a failed read
        /// looks the same as a cleared flag.
        /// </summary>
        internal static bool GetEnableTakeAddress(this ClientPort dsddClientPort)
        {
            bool value = false;
            if (dsddClientPort.GetEnableTakeAddress(out value) == ResultValues.DDK_NO_ERROR)
            {
                return value;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Same fallback as GetEnableTakeAddress: a failed read of IndirectAPI yields false.
        /// </summary>
        internal static bool GetIndirectAPI(this ClientPort dsddClientPort)
        {
            bool value = false;
            if (dsddClientPort.GetIndirectAPI(out value) == ResultValues.DDK_NO_ERROR)
            {
                return value;
            }
            else
            {
                return false;
            }
        }

        #endregion

        #region DataElement

        /// <summary>
        /// Resolves the data element's ApplicationDataTypeRef; null on a read error.
        /// </summary>
        internal static ApplicationDataType GetApplicationDataType(this DataElement dsddDataElement)
        {
            ushort ddkError = 0;
            ApplicationDataType valueTarget = dsddDataElement.GetApplicationDataTypeRefTarget(out ddkError);
            if (ddkError == ResultValues.DDK_NO_ERROR)
            {
                return valueTarget;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Lists the sub-elements under the data element's Components node in iteration order;
        /// empty when that node is absent.
        /// </summary>
        internal static DataElement[] GetChilds(this DataElement dsddDataElement)
        {
            List<DataElement> list = new List<DataElement>();

            DDObject comp = dsddDataElement.GetChildByPath("/Components", true);
            if (comp != null)
            {
                ChildObjectIterator<DataElement> childIterators = new ChildObjectIterator<DataElement>(comp);

                foreach (DataElement child in childIterators)
                {
                    list.Add(child);
                }
            }
            return list.ToArray();
        }

        /// <summary>
        /// Nullable: null means the HandleInvalid setting could not be read, which differs from the
        /// enum's zero value.
        /// </summary>
        internal static HandleInvalidEnum? GetHandleInvalid(this DataElement dsddDataElement)
        {
            HandleInvalidEnum value = 0;
            if (dsddDataElement.GetHandleInvalid(out value) == ResultValues.DDK_NO_ERROR)
            {
                return value;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Returns false on a read failure, the same as for an element that is not queued.
        /// </summary>
        internal static bool GetIsQueued(this DataElement dsddDataElement)
        {
            bool value = false;
            ushort ddkError = dsddDataElement.GetIsQueued(out value);
            if (ddkError == ResultValues.DDK_NO_ERROR)
            {
                return value;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Same lookup order as the CalPrmElement overload: the element's own scaling unless it is
        /// missing, unreadable or VOID_SCALING, then, only with deep true, the constraints scaling
        /// of its typedef.
        /// </summary>
        internal static Scaling GetScaling(this DataElement dsddDataElement, bool deep)
        {
            ushort ddkError = 0;
            Scaling valueTarget = dsddDataElement.GetScalingTarget(out ddkError);

            if (ddkError == ResultValues.DDK_NO_ERROR && valueTarget != null && valueTarget.Name != "VOID_SCALING")
            {
                return valueTarget;
            }

            if (!deep)
            {
                return null;
            }

            Typedef typedef = dsddDataElement.GetTypedef();

            if (typedef == null)
            {
                return null;
            }

            return GetScaling(typedef);
        }

        /// <summary>
        /// Resolves the data element's Type reference; null on a read error.
        /// </summary>
        internal static Typedef GetTypedef(this DataElement dsddDataElement)
        {
            ushort ddkError = 0;
            Typedef valueTarget = dsddDataElement.GetTypeTarget(out ddkError);
            if (ddkError == ResultValues.DDK_NO_ERROR)
            {
                return valueTarget;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Returns the data element's own widths, or an empty array on failure or a null result.
        /// </summary>
        internal static uint[] GetWidths(this DataElement dsddDataElement)
        {
            ushort ddkError = 0;
            uint[] widths = new uint[0];
            ddkError = dsddDataElement.GetWidth(out widths);
            if (ddkError == ResultValues.DDK_NO_ERROR && widths != null)
            {
                return widths;
            }

            return new uint[0];
        }

        /// <summary>
        /// One widths array per child in child order, empty for children without widths, so the
        /// outer length always equals the number of children.
        /// </summary>
        internal static uint[][] GetWidthsOfSubcomponents(this DataElement dsddDataElement)
        {
            List<uint[]> widthsList = new List<uint[]>();

            foreach (DataElement child in dsddDataElement.GetChilds())
            {
                widthsList.Add(child.GetWidths());
            }

            return widthsList.ToArray();
        }

        #endregion

        #region DataReadAccess

        /// <summary>
        /// Resolves the data element this read access refers to. The getters of DataReadAccess each
        /// read one reference on their own, so one failing read does not affect the others.
        /// </summary>
        internal static DataElement GetDataElement(this DataReadAccess dsddDataReadAccess)
        {
            ushort ddkError = 0;
            DataElement sodVar_DataElement = dsddDataReadAccess.GetDataElementRefTarget(out ddkError);
            if (ddkError == ResultValues.DDK_NO_ERROR)
            {
                return sodVar_DataElement;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Resolves the receiver port of the read access; null on error.
        /// </summary>
        internal static ReceiverPort GetReceiverPort(this DataReadAccess dsddDataReadAccess)
        {
            ushort ddkError = 0;
            ReceiverPort sodVar_ReceiverPort = dsddDataReadAccess.GetReceiverPortRefTarget(out ddkError);
            if (ddkError == ResultValues.DDK_NO_ERROR)
            {
                return sodVar_ReceiverPort;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Resolves the RTE frame variable tied to this read access; null on error.
        /// </summary>
        internal static Variable GetRteFrameVariable(this DataReadAccess dsddDataReadAccess)
        {
            ushort ddkError = 0;
            Variable sodVar_RteFrameVariable = dsddDataReadAccess.GetRteFrameVariableRefTarget(out ddkError);
            if (ddkError == ResultValues.DDK_NO_ERROR)
            {
                return sodVar_RteFrameVariable;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Resolves the status variable referenced by the read access; null on error.
        /// </summary>
        internal static Variable GetRteStatusVariable(this DataReadAccess dsddDataReadAccess)
        {
            ushort ddkError = 0;
            Variable sodVar_RteStatusVariable = dsddDataReadAccess.GetRteStatusVariableRefTarget(out ddkError);
            if (ddkError == ResultValues.DDK_NO_ERROR)
            {
                return sodVar_RteStatusVariable;
            }
            else
            {
                return null;
            }
        }

        #endregion

        #region DataReceivePoint

        /// <summary>
        /// Resolves the data element of this receive point; null whenever the DDAPI reports an
        /// error.
        /// </summary>
        internal static DataElement GetDataElement(this DataReceivePoint dsddDataReceivePoint)
        {
            ushort ddkError = 0;
            DataElement sodVar_DataElement = dsddDataReceivePoint.GetDataElementRefTarget(out ddkError);
            if (ddkError == ResultValues.DDK_NO_ERROR)
            {
                return sodVar_DataElement;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Resolves the receiver port of the receive point; null on error.
        /// </summary>
        internal static ReceiverPort GetReceiverPort(this DataReceivePoint dsddDataReceivePoint)
        {
            ushort ddkError = 0;
            ReceiverPort sodVar_ReceiverPort = dsddDataReceivePoint.GetReceiverPortRefTarget(out ddkError);
            if (ddkError == ResultValues.DDK_NO_ERROR)
            {
                return sodVar_ReceiverPort;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Resolves the frame variable referenced by the receive point; null on error.
        /// </summary>
        internal static Variable GetRteFrameVariable(this DataReceivePoint dsddDataReceivePoint)
        {
            ushort ddkError = 0;
            Variable sodVar_RteFrameVariable = dsddDataReceivePoint.GetRteFrameVariableRefTarget(out ddkError);
            if (ddkError == ResultValues.DDK_NO_ERROR)
            {
                return sodVar_RteFrameVariable;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Resolves the status variable referenced by the receive point; null on error.
        /// </summary>
        internal static Variable GetRteStatusVariable(this DataReceivePoint dsddDataReceivePoint)
        {
            ushort ddkError = 0;
            Variable sodVar_RteStatusVariable = dsddDataReceivePoint.GetRteStatusVariableRefTarget(out ddkError);
            if (ddkError == ResultValues.DDK_NO_ERROR)
            {
                return sodVar_RteStatusVariable;
            }
            else
            {
                return null;
            }
        }

        #endregion

        #region DataReceiverComSpec

        /// <summary>
        /// Resolves the data element named by this receiver com spec; the com spec lookups on
        /// ReceiverPort compare the handle of this result.
        /// </summary>
        internal static DataElement GetDataElement(this DataReceiverComSpec dsddDataReceiverComSpec)
        {
            ushort ddkError = 0;
            DataElement sodVar_DataElement = dsddDataReceiverComSpec.GetDataElementRefTarget(out ddkError);
            if (ddkError == ResultValues.DDK_NO_ERROR)
            {
                return sodVar_DataElement;
            }
            else
            {
                return null;
            }
        }

        #endregion

        #region DataSenderComSpec

        /// <summary>
        /// Resolves the data element named by this sender com spec; GetDataSenderComSpec on
        /// SenderPort compares the handle of this result.
        /// </summary>
        internal static DataElement GetDataElement(this DataSenderComSpec dsddDataSenderComSpec)
        {
            ushort ddkError = 0;
            DataElement sodVar_DataElement = dsddDataSenderComSpec.GetDataElementRefTarget(out ddkError);
            if (ddkError == ResultValues.DDK_NO_ERROR)
            {
                return sodVar_DataElement;
            }
            else
            {
                return null;
            }
        }

        #endregion

        #region DataSendPoint

        /// <summary>
        /// Resolves the data element of this send point; null on error.
        /// </summary>
        internal static DataElement GetDataElement(this DataSendPoint dsddDataSendPoint)
        {
            ushort ddkError = 0;
            DataElement sodVar_DataElement = dsddDataSendPoint.GetDataElementRefTarget(out ddkError);
            if (ddkError == ResultValues.DDK_NO_ERROR)
            {
                return sodVar_DataElement;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Resolves the feedback variable referenced by the send point; null on error.
        /// </summary>
        internal static Variable GetRteFeedbackVariable(this DataSendPoint dsddDataSendPoint)
        {
            ushort ddkError = 0;
            Variable sodVar_RteFeedbackVariable = dsddDataSendPoint.GetRteFeedbackVariableRefTarget(out ddkError);
            if (ddkError == ResultValues.DDK_NO_ERROR)
            {
                return sodVar_RteFeedbackVariable;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Resolves the frame variable referenced by the send point; null on error.
        /// </summary>
        internal static Variable GetRteFrameVariable(this DataSendPoint dsddDataSendPoint)
        {
            ushort ddkError = 0;
            Variable sodVar_RteFrameVariable = dsddDataSendPoint.GetRteFrameVariableRefTarget(out ddkError);
            if (ddkError == ResultValues.DDK_NO_ERROR)
            {
                return sodVar_RteFrameVariable;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Resolves the status variable referenced by the send point; null on error.
        /// </summary>
        internal static Variable GetRteStatusVariable(this DataSendPoint dsddDataSendPoint)
        {
            ushort ddkError = 0;
            Variable sodVar_RteStatusVariable = dsddDataSendPoint.GetRteStatusVariableRefTarget(out ddkError);
            if (ddkError == ResultValues.DDK_NO_ERROR)
            {
                return sodVar_RteStatusVariable;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Resolves the sender port of the send point; null on error.
        /// </summary>
        internal static SenderPort GetSenderPort(this DataSendPoint dsddDataSendPoint)
        {
            ushort ddkError = 0;
            SenderPort sodVar_SenderPort = dsddDataSendPoint.GetSenderPortRefTarget(out ddkError);
            if (ddkError == ResultValues.DDK_NO_ERROR)
            {
                return sodVar_SenderPort;
            }
            else
            {
                return null;
            }
        }

        #endregion

        #region DataWriteAccess

        /// <summary>
        /// Resolves the data element this write access refers to; null on error.
        /// </summary>
        internal static DataElement GetDataElement(this DataWriteAccess dsddDataWriteAccess)
        {
            ushort ddkError = 0;
            DataElement sodVar_DataElement = dsddDataWriteAccess.GetDataElementRefTarget(out ddkError);
            if (ddkError == ResultValues.DDK_NO_ERROR)
            {
                return sodVar_DataElement;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Resolves the frame variable of the write access; null on error.
        /// </summary>
        internal static Variable GetRteFrameVariable(this DataWriteAccess dsddDataWriteAccess)
        {
            ushort ddkError = 0;
            Variable sodVar_RteFrameVariable = dsddDataWriteAccess.GetRteFrameVariableRefTarget(out ddkError);
            if (ddkError == ResultValues.DDK_NO_ERROR)
            {
                return sodVar_RteFrameVariable;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Resolves the status variable of the write access; null on error.
        /// </summary>
        internal static Variable GetRteStatusVariable(this DataWriteAccess dsddDataWriteAccess)
        {
            ushort ddkError = 0;
            Variable sodVar_RteStatusVariable = dsddDataWriteAccess.GetRteStatusVariableRefTarget(out ddkError);
            if (ddkError == ResultValues.DDK_NO_ERROR)
            {
                return sodVar_RteStatusVariable;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Resolves the sender port of the write access; null on error.
        /// </summary>
        internal static SenderPort GetSenderPort(this DataWriteAccess dsddDataWriteAccess)
        {
            ushort ddkError = 0;
            SenderPort sodVar_SenderPort = dsddDataWriteAccess.GetSenderPortRefTarget(out ddkError);
            if (ddkError == ResultValues.DDK_NO_ERROR)
            {
                return sodVar_SenderPort;
            }
            else
            {
                return null;
            }
        }

        #endregion

        /// <summary>
        /// Creates a fresh T and connects it to the given DD handle, returning that instance, or
        /// null when ConnectToDDObject reports an error. Each call yields a new wrapper object even
        /// for the same handle, so results are compared by Handle, as elsewhere in this class.
        /// </summary>
        internal static T GetObject<T>(this DDObject dsddObject, uint handle) where T : DDObject, new()
        {
            T tmp = new T();
            if (tmp.ConnectToDDObject(handle) == ResultValues.DDK_NO_ERROR)
            {
                return tmp;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Same as the handle overload but connects by dictionary path; a path that does not
        /// connect gives null.
        /// </summary>
        internal static T GetObject<T>(this DDObject dsddObject, string path) where T : DDObject, new()
        {
            T tmp = new T();
            if (tmp.ConnectToDDObject(path) == ResultValues.DDK_NO_ERROR)
            {
                return tmp;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Writes refPath to the property under the given variant and returns the last DDAPI error
        /// code. After a successful write it reads the path back from variant 0; if refPath equals
        /// that read-back path with a slash prepended, it writes again to variant 0, this time with
        /// a slash prepended to refPath. For refPath "/a" read back as "a", the second write is
        /// given "//a".
        /// </summary>
        internal static ushort MyWriteRefPath2DDK(this DDObject dsddObject, string propertyName, string refPath, ushort variant)
        {
            ushort ddkError = dsddObject.WriteRefPath2DDK(propertyName, refPath, variant);
            if (ddkError == ResultValues.DDK_NO_ERROR)
            {
                string myRefPath = string.Empty;
                ddkError = dsddObject.ReadRefPathFromDDK(propertyName, out myRefPath, ResultValues.VARIANT_0);
                if (ddkError == ResultValues.DDK_NO_ERROR && refPath == "/" + myRefPath)
                {
                    ddkError = dsddObject.WriteRefPath2DDK(propertyName, "/" + refPath, ResultValues.VARIANT_0);
                }
            }
            return ddkError;
        }

        #region EventReceiverComSpec

        /// <summary>
        /// Resolves the data element named by this event receiver com spec; GetEventReceiverComSpec
        /// compares the handle of this result.
        /// </summary>
        internal static DataElement GetDataElement(this EventReceiverComSpec dsddEventReceiverComSpec)
        {
            ushort ddkError = 0;
            DataElement sodVar_DataElement = dsddEventReceiverComSpec.GetDataElementRefTarget(out ddkError);
            if (ddkError == ResultValues.DDK_NO_ERROR)
            {
                return sodVar_DataElement;
            }
            else
            {
                return null;
            }
        }
        #endregion

        #region EventSenderComSpec

        /// <summary>
        /// Resolves the data element named by this event sender com spec; null on a read error.
        /// </summary>
        internal static DataElement GetDataElement(this EventSenderComSpec dsddEventSenderComSpec)
        {
            ushort ddkError = 0;
            DataElement sodVar_DataElement = dsddEventSenderComSpec.GetDataElementRefTarget(out ddkError);
            if (ddkError == ResultValues.DDK_NO_ERROR)
            {
                return sodVar_DataElement;
            }
            else
            {
                return null;
            }
        }
        #endregion

        #region FileInfo

        /// <summary>
        /// Returns an empty string on a read failure, so an unreadable name and an empty name look
        /// the same.
        /// </summary>
        public static string GetFileName(this torneTec.TargetLink.DDAPI.FileInfo dsddFileInfo)
        {
            string value = string.Empty;
            if (dsddFileInfo.GetFileName(out value) == ResultValues.DDK_NO_ERROR)
            {
                return value;
            }
            else
            {
                return string.Empty;
            }
        }
        #endregion

        #region FunctionInstance

        /// <summary>
        /// Picks a caller by position: reads the name of the index-th property under the instance's
        /// Callers node, then resolves the caller instance stored under that name. Returns null
        /// when the Callers read fails, the name read fails or is empty, or the caller reference
        /// cannot be resolved.
        /// </summary>
        internal static FunctionInstance GetCallerInstance(this FunctionInstance dsddFunctionInstance, int index)
        {
            ushort ddkError = 0;
            DDObject callers = dsddFunctionInstance.GetCallers(out ddkError);
            if (ddkError != ResultValues.DDK_NO_ERROR)
            {
                return null;
            }

            string propertyName = string.Empty;
            ddkError = callers.GetPropertyName(out propertyName, index);
            if (ddkError != ResultValues.DDK_NO_ERROR || string.IsNullOrEmpty(propertyName))
            {
                return null;
            }

            FunctionInstance callerInstance = dsddFunctionInstance.GetCallerInstanceRefTarget(propertyName, out ddkError);
            if (ddkError == ResultValues.DDK_NO_ERROR)
            {
                return callerInstance;
            }
            else
            {
                return null;
            }
        }

        #endregion

        #region IncludedCodeFile

        /// <summary>
        /// Null when the module reference cannot be read or resolves to nothing, so the final
        /// return only ever hands back a non-null module.
        /// </summary>
        public static Module GetModule(this IncludedCodeFile dsddIncludedCodeFile)
        {
            ushort ddkError = 0;
            Module moduleRefTarget = dsddIncludedCodeFile.GetModuleRefTarget(out ddkError);
            if (ddkError != ResultValues.DDK_NO_ERROR || moduleRefTarget == null)
            {
                return null;
            }

            return moduleRefTarget;
        }

        #endregion

        #region InterRunnableVariableReadAccess

        /// <summary>
        /// Resolves the frame variable of this inter-runnable read access; null on error.
        /// </summary>
        internal static Variable GetRteFrameVariable(this InterRunnableVariableReadAccess dsddInterRunnableVariableReadAccess)
        {
            ushort ddkError = 0;
            Variable sodVar_RteFrameVariable = dsddInterRunnableVariableReadAccess.GetRteFrameVariableRefTarget(out ddkError);
            if (ddkError == ResultValues.DDK_NO_ERROR)
            {
                return sodVar_RteFrameVariable;
            }
            else
            {
                return null;
            }
        }

        #endregion

        #region PerInstanceMemoryVariableAccess

        /// <summary>
        /// Resolves the frame variable of this per-instance memory access; null on error.
        /// </summary>
        internal static Variable GetRteFrameVariable(this PerInstanceMemoryVariableAccess dsddPerInstanceMemoryVariableAccess)
        {
            ushort ddkError = 0;
            Variable sodVar_RteFrameVariable = dsddPerInstanceMemoryVariableAccess.GetRteFrameVariableRefTarget(out ddkError);
            if (ddkError == ResultValues.DDK_NO_ERROR)
            {
                return sodVar_RteFrameVariable;
            }
            else
            {
                return null;
            }
        }

        #endregion

        #region InterRunnableVariableWriteAccess

        /// <summary>
        /// Resolves the frame variable of this inter-runnable write access; null on error.
        /// </summary>
        internal static Variable GetRteFrameVariable(this InterRunnableVariableWriteAccess dsddInterRunnableVariableWriteAccess)
        {
            ushort ddkError = 0;
            Variable sodVar_RteFrameVariable = dsddInterRunnableVariableWriteAccess.GetRteFrameVariableRefTarget(out ddkError);
            if (ddkError == ResultValues.DDK_NO_ERROR)
            {
                return sodVar_RteFrameVariable;
            }
            else
            {
                return null;
            }
        }

        #endregion

        #region ModeAccessPoint

        /// <summary>
        /// Resolves the mode element this access point refers to; null on error.
        /// </summary>
        internal static ModeElement GetModeElement(this ModeAccessPoint dsddModeAccessPoint)
        {
            ushort ddkError = 0;
            ModeElement sodVar_ModeElement = dsddModeAccessPoint.GetModeElementRefTarget(out ddkError);
            if (ddkError == ResultValues.DDK_NO_ERROR)
            {
                return sodVar_ModeElement;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Resolves the mode receiver port of the access point; null on error.
        /// </summary>
        internal static ModeReceiverPort GetModeReceiverPort(this ModeAccessPoint dsddModeAccessPoint)
        {
            ushort ddkError = 0;
            ModeReceiverPort sodVar_ModeReceiverPort = dsddModeAccessPoint.GetModeReceiverPortRefTarget(out ddkError);
            if (ddkError == ResultValues.DDK_NO_ERROR)
            {
                return sodVar_ModeReceiverPort;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Resolves the frame variable of the mode access point; null on error.
        /// </summary>
        internal static Variable GetRteFrameVariable(this ModeAccessPoint dsddModeAccessPoint)
        {
            ushort ddkError = 0;
            Variable sOD_Variable = dsddModeAccessPoint.GetRteFrameVariableRefTarget(out ddkError);
            if (ddkError == ResultValues.DDK_NO_ERROR)
            {
                return sOD_Variable;
            }
            else
            {
                return null;
            }
        }

        #endregion

        #region ModeDeclarationGroup

        /// <summary>
        /// Resolves the group's InitialMode reference; null on a read error.
        /// </summary>
        internal static ModeDeclaration GetInitialModeDeclaration(this ModeDeclarationGroup dsddModeDeclarationGroup)
        {
            ushort ddkError = 0;
            ModeDeclaration SOD_ModeDeclaration = dsddModeDeclarationGroup.GetInitialModeRefTarget(out ddkError);
            if (ddkError == ResultValues.DDK_NO_ERROR)
            {
                return SOD_ModeDeclaration;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Lists the ModeDeclaration children of the group's Modes node in iteration order; empty
        /// when the Modes node cannot be read.
        /// </summary>
        internal static ModeDeclaration[] GetModeDeclarations(this ModeDeclarationGroup dsddModeDeclarationGroup)
        {
            ushort ddkError = 0;
            List<ModeDeclaration> modeDeclarationList = new List<ModeDeclaration>();
            DDObject modesProperty = dsddModeDeclarationGroup.GetModes(out ddkError);
            if (ddkError == ResultValues.DDK_NO_ERROR)
            {
                ChildObjectIterator<ModeDeclaration> childIterators = new ChildObjectIterator<ModeDeclaration>(modesProperty);

                foreach (ModeDeclaration modeDeclaration in childIterators)
                {
                    modeDeclarationList.Add(modeDeclaration);
                }
            }
            return modeDeclarationList.ToArray();
        }
        #endregion

        #region ModeElement

        /// <summary>
        /// Resolves the mode declaration group referenced by the mode element; null on error.
        /// </summary>
        internal static ModeDeclarationGroup GetModeDeclarationGroup(this ModeElement dsddModeElement)
        {
            ushort ddkError = 0;
            ModeDeclarationGroup sodVar_ModeDeclarationGroup = dsddModeElement.GetModeDeclarationGroupRefTarget(out ddkError);
            if (ddkError == ResultValues.DDK_NO_ERROR)
            {
                return sodVar_ModeDeclarationGroup;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Resolves the mode element's Type reference; null on error.
        /// </summary>
        internal static Typedef GetTypedef(this ModeElement dsddModeElement)
        {
            ushort ddkError = 0;
            Typedef sodVar_Type = dsddModeElement.GetTypeTarget(out ddkError);
            if (ddkError == ResultValues.DDK_NO_ERROR)
            {
                return sodVar_Type;
            }
            else
            {
                return null;
            }
        }

        #endregion

        #region ModeReceiverComSpec

        /// <summary>
        /// Resolves the mode element named by this receiver com spec; GetModeReceiverComSpec
        /// matches on the handle of this result.
        /// </summary>
        internal static ModeElement GetModeElement(this ModeReceiverComSpec dsddModeReceiverComSpec)
        {
            ushort ddkError = 0;
            ModeElement sodVar_ModeElement = dsddModeReceiverComSpec.GetModeElementRefTarget(out ddkError);
            if (ddkError == ResultValues.DDK_NO_ERROR)
            {
                return sodVar_ModeElement;
            }
            else
            {
                return null;
            }
        }

        #endregion

        #region ModeSenderComSpec

        /// <summary>
        /// Resolves the mode element named by this sender com spec; GetModeSenderComSpec matches on
        /// the handle of this result.
        /// </summary>
        internal static ModeElement GetModeElement(this ModeSenderComSpec dsddModeSenderComSpec)
        {
            ushort ddkError = 0;
            ModeElement sodVar_ModeElement = dsddModeSenderComSpec.GetModeElementRefTarget(out ddkError);
            if (ddkError == ResultValues.DDK_NO_ERROR)
            {
                return sodVar_ModeElement;
            }
            else
            {
                return null;
            }
        }
        #endregion

        #region ModeSwitchPoint

        /// <summary>
        /// Resolves the mode element switched by this point; null on error.
        /// </summary>
        internal static ModeElement GetModeElement(this ModeSwitchPoint dsddModeSwitchPoint)
        {
            ushort ddkError = 0;
            ModeElement sodVar_ModeElement = dsddModeSwitchPoint.GetModeElementRefTarget(out ddkError);
            if (ddkError == ResultValues.DDK_NO_ERROR)
            {
                return sodVar_ModeElement;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Resolves the mode sender port of the switch point; null on error.
        /// </summary>
        internal static ModeSenderPort GetModeSenderPort(this ModeSwitchPoint dsddModeSwitchPoint)
        {
            ushort ddkError = 0;
            ModeSenderPort sodVar_ModeSenderPort = dsddModeSwitchPoint.GetModeSenderPortRefTarget(out ddkError);
            if (ddkError == ResultValues.DDK_NO_ERROR)
            {
                return sodVar_ModeSenderPort;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Resolves the frame variable of the switch point; null on error.
        /// </summary>
        internal static Variable GetRteFrameVariable(this ModeSwitchPoint dsddModeSwitchPoint)
        {
            ushort ddkError = 0;
            Variable sOD_Variable = dsddModeSwitchPoint.GetRteFrameVariableRefTarget(out ddkError);
            if (ddkError == ResultValues.DDK_NO_ERROR)
            {
                return sOD_Variable;
            }
            else
            {
                return null;
            }
        }
        #endregion

        #region ModeReceiverPort

        /// <summary>
        /// Wraps each mode receiver com spec handle of the port in turn and returns the first whose
        /// ModeElement reference resolves to the same handle as dsddModeElement; null when none
        /// matches. The search is linear, so if several specs name the same element the first one
        /// in handle order wins. dsddModeElement must be non-null whenever some spec resolves an
        /// element, since its Handle is read then.
        /// </summary>
        internal static ModeReceiverComSpec GetModeReceiverComSpec(this ModeReceiverPort dsddReceiverPort, ModeElement dsddModeElement)
        {
            ushort ddkError = 0;
            List<uint> modeSpecHandles = dsddReceiverPort.GetModeReceiverComSpec(out ddkError);
            foreach (uint spec in modeSpecHandles)
            {
                ModeReceiverComSpec comSpec = new ModeReceiverComSpec(spec);
                ModeElement modeElement = comSpec.GetModeElement();
                if (modeElement != null && modeElement.Handle == dsddModeElement.Handle)
                {
                    return comSpec;
                }
            }

            return null;
        }

        /// <summary>
        /// Resolves the mode switch interface of the receiver port; null on error.
        /// </summary>
        internal static ModeSwitchInterface GetModeSwitchInterface(this ModeReceiverPort dsddReceiverPort)
        {
            ushort ddkError = 0;
            ModeSwitchInterface sodVar_ModeSwitchInterface = dsddReceiverPort.GetModeSwitchInterfaceRefTarget(out ddkError);
            if (ddkError == ResultValues.DDK_NO_ERROR)
            {
                return sodVar_ModeSwitchInterface;
            }
            else
            {
                return null;
            }
        }

        #endregion

        #region ModeSenderPort

        /// <summary>
        /// Same linear search as the receiver variant, over the sender port's mode com spec
        /// handles: the first spec whose mode element has the handle of dsddModeElement is
        /// returned, otherwise null.
        /// </summary>
        internal static ModeSenderComSpec GetModeSenderComSpec(this ModeSenderPort dsddModeSenderPort, ModeElement dsddModeElement)
        {
            ushort ddkError = 0;
            List<uint> modeSpecHandles = dsddModeSenderPort.GetModeSenderComSpec(out ddkError);
            foreach (uint spec in modeSpecHandles)
            {
                ModeSenderComSpec comSpec = new ModeSenderComSpec(spec);
                ModeElement modeElement = comSpec.GetModeElement();
                if (modeElement != null && modeElement.Handle == dsddModeElement.Handle)
                {
                    return comSpec;
                }
            }

            return null;
        }

        /// <summary>
        /// Resolves the mode switch interface of the sender port; null on error.
        /// </summary>
        internal static ModeSwitchInterface GetModeSwitchInterface(this ModeSenderPort dsddSenderPort)
        {
            ushort ddkError = 0;
            ModeSwitchInterface sodVar_ModeSwitchInterface = dsddSenderPort.GetModeSwitchInterfaceRefTarget(out ddkError);
            if (ddkError == ResultValues.DDK_NO_ERROR)
            {
                return sodVar_ModeSwitchInterface;
            }
            else
            {
                return null;
            }
        }

        #endregion

        #region ModeSwitchInterface

        /// <summary>
        /// Lists the ModeElement children of the interface's mode elements node; empty when that
        /// node is null or its read fails.
        /// </summary>
        internal static ModeElement[] GetModeElements(this ModeSwitchInterface dsddModeSwitchInterface)
        {
            ushort ddkError = 0;
            List<ModeElement> modeElementList = new List<ModeElement>();
            DDObject modesProperty = dsddModeSwitchInterface.GetModeElements(out ddkError);
            if (modesProperty != null && ddkError == ResultValues.DDK_NO_ERROR)
            {
                ChildObjectIterator<ModeElement> childIterators = new ChildObjectIterator<ModeElement>(modesProperty);

                foreach (ModeElement modeElement in childIterators)
                {
                    modeElementList.Add(modeElement);
                }
            }
            return modeElementList.ToArray();
        }

        #endregion

        #region Module

        /// <summary>
        /// Lists the IncludedCodeFile children of the module's included-files node in iteration
        /// order; empty when the node cannot be read or is null.
        /// </summary>
        public static IncludedCodeFile[] GetIncludedFiles(this Module dsddModule)
        {
            ushort ddkError = 0;
            List<IncludedCodeFile> includedCodeFiles = new List<IncludedCodeFile>();
            DDObject files = dsddModule.GetIncludedFiles(out ddkError); 
            if (ddkError != ResultValues.DDK_NO_ERROR || files == null)
            {
                return includedCodeFiles.ToArray();
            }
            ChildObjectIterator<IncludedCodeFile> iterator = new ChildObjectIterator<IncludedCodeFile>(files);
            
            foreach (var file in iterator)
            {
                includedCodeFiles.Add(file);
            }

            return includedCodeFiles.ToArray();
        }

        /// <summary>
        /// Resolves the module's ModuleInfoPool reference; null on a read error or when nothing is
        /// referenced.
        /// </summary>
        public static Module GetModuleInfoPool(this Module dsddModule)
        {
            ushort ddkError = 0;
            Module modulePool = dsddModule.GetModuleInfoPoolRefTarget(out ddkError);
            if (ddkError != ResultValues.DDK_NO_ERROR || modulePool == null)
            {
                return null;
            }

            return modulePool;
        }
        #endregion

        #region Operation

        /// <summary>
        /// Reads only the PossibleError reference at index 0, so for an operation listing several
        /// errors only the first one is returned.
        /// </summary>
        internal static ApplicationError GetPossibleError(this Operation dsddOperation)
        {
            ushort ddkError = 0;
            ApplicationError sodVar_APPL_ERROR = dsddOperation.GetPossibleErrorRefTarget(0, out ddkError);
            if (ddkError == ResultValues.DDK_NO_ERROR)
            {
                return sodVar_APPL_ERROR;
            }
            else
            {
                return null;
            }
        }

        #endregion

        #region OperationArgument

        /// <summary>
        /// Resolves the argument's ApplicationDataTypeRef; null on error.
        /// </summary>
        internal static ApplicationDataType GetApplicationDataType(this OperationArgument dsddOperationArgument)
        {
            ushort ddkError = 0;
            ApplicationDataType valueTarget = dsddOperationArgument.GetApplicationDataTypeRefTarget(out ddkError);
            if (ddkError == ResultValues.DDK_NO_ERROR)
            {
                return valueTarget;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Lists the sub-arguments under the argument's Components node in iteration order; empty
        /// when that node is absent.
        /// </summary>
        internal static OperationArgument[] GetChilds(this OperationArgument dsddOperationArgument)
        {
            List<OperationArgument> list = new List<OperationArgument>();

            DDObject comp = dsddOperationArgument.GetChildByPath("/Components", true);
            if (comp != null)
            {
                ChildObjectIterator<OperationArgument> childIterators = new ChildObjectIterator<OperationArgument>(comp);

                foreach (OperationArgument child in childIterators)
                {
                    list.Add(child);
                }
            }
            return list.ToArray();
        }

        /// <summary>
        /// Resolves the argument's Type reference; null on error.
        /// </summary>
        internal static Typedef GetTypedef(this OperationArgument dsddOperationArgument)
        {
            ushort ddkError = 0;
            Typedef valueTarget = dsddOperationArgument.GetTypeTarget(out ddkError);
            if (ddkError == ResultValues.DDK_NO_ERROR)
            {
                return valueTarget;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Returns the argument's own widths, or an empty array on failure or a null result.
        /// </summary>
        internal static uint[] GetWidths(this OperationArgument dsddOperationArgument)
        {
            ushort ddkError = 0;
            uint[] widths = new uint[0];
            ddkError = dsddOperationArgument.GetWidth(out widths);
            if (ddkError == ResultValues.DDK_NO_ERROR && widths != null)
            {
                return widths;
            }

            return new uint[0];
        }

        /// <summary>
        /// One widths array per child argument in child order; children without widths contribute
        /// empty arrays.
        /// </summary>
        internal static uint[][] GetWidthsOfSubcomponents(this OperationArgument dsddOperationArgument)
        {
            List<uint[]> widthsList = new List<uint[]>();

            foreach (OperationArgument child in dsddOperationArgument.GetChilds())
            {
                widthsList.Add(child.GetWidths());
            }

            return widthsList.ToArray();
        }

        #endregion

        #region PortDefinedArgument

        /// <summary>
        /// Resolves the Type reference of the port-defined argument; null on error.
        /// </summary>
        internal static Typedef GetTypedef(this PortDefinedArgument dsddPortDefinedArgument)
        {
            ushort ddkError = 0;
            Typedef valueTarget = dsddPortDefinedArgument.GetTypeTarget(out ddkError);
            if (ddkError == ResultValues.DDK_NO_ERROR)
            {
                return valueTarget;
            }
            else
            {
                return null;
            }
        }

        #endregion

        #region ReceiverPort

        /// <summary>
        /// Wraps every handle from the port's data receiver com spec list in a new
        /// DataReceiverComSpec, in the order returned, without resolving what each one references;
        /// the error code of the list query is not consulted.
        /// </summary>
        internal static DataReceiverComSpec[] GetDataReceiverComSpecs(this ReceiverPort dsddReceiverPort)
        {
            ushort ddkError = 0;
            List<DataReceiverComSpec> dataReceiverComSpecList = new List<DataReceiverComSpec>();
            List<UInt32> dataReceiverComSpecDDHandles = dsddReceiverPort.GetDataReceiverComSpec(out ddkError);
            foreach (UInt32 handle in dataReceiverComSpecDDHandles)
            {
                DataReceiverComSpec dataSpec = new DataReceiverComSpec(handle);
                dataReceiverComSpecList.Add(dataSpec);
            }

            return dataReceiverComSpecList.ToArray();
        }

        /// <summary>
        /// Returns the first data receiver com spec of the port whose data element has the same
        /// handle as dsddDataElement, checked in handle order; null when none matches.
        /// </summary>
        internal static DataReceiverComSpec GetDataReceiverComSpec(this ReceiverPort dsddReceiverPort, DataElement dsddDataElement)
        {
            ushort ddkError = 0;
            List<UInt32> dataReceiverComSpecDDHandles = dsddReceiverPort.GetDataReceiverComSpec(out ddkError);
            foreach (UInt32 handle in dataReceiverComSpecDDHandles)
            {
                DataReceiverComSpec dataSpec = new DataReceiverComSpec(handle);
                DataElement dataElement = dataSpec.GetDataElement();
                if (dataElement != null && dataElement.Handle == dsddDataElement.Handle)
                {
                    return dataSpec;
                }
            }

            return null;
        }

        /// <summary>
        /// Returns false when the EnableTakeAddress flag cannot be read, the same as a cleared
        /// flag.
        /// </summary>
        internal static bool GetEnableTakeAddress(this ReceiverPort dsddReceiverPort)
        {
            bool value = false;

            if (dsddReceiverPort.GetEnableTakeAddress(out value) == ResultValues.DDK_NO_ERROR)
            {
                return value;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Wraps every event receiver com spec handle of the port in a new EventReceiverComSpec, in
        /// the order returned.
        /// </summary>
        internal static EventReceiverComSpec[] GetEventReceiverComSpecs(this ReceiverPort dsddReceiverPort)
        {
            ushort ddkError = 0;
            List<EventReceiverComSpec> eventReceiverComSpecList = new List<EventReceiverComSpec>();
            List<UInt32> eventReceiverComSpecDDHandles = dsddReceiverPort.GetEventReceiverComSpec(out ddkError);
            foreach (UInt32 handle in eventReceiverComSpecDDHandles)
            {
                EventReceiverComSpec eventSpec = new EventReceiverComSpec(handle);
                eventReceiverComSpecList.Add(eventSpec);
            }

            return eventReceiverComSpecList.ToArray();
        }

        /// <summary>
        /// Returns the first event receiver com spec whose data element has the handle of
        /// dsddDataElement; null when no spec matches.
        /// </summary>
        internal static EventReceiverComSpec GetEventReceiverComSpec(this ReceiverPort dsddReceiverPort, DataElement dsddDataElement)
        {
            ushort ddkError = 0;
            List<UInt32> eventReceiverComSpecDDHandles = dsddReceiverPort.GetEventReceiverComSpec(out ddkError);
            foreach (UInt32 handle in eventReceiverComSpecDDHandles)
            {
                EventReceiverComSpec eventSpec = new EventReceiverComSpec(handle);
                DataElement dataElement = eventSpec.GetDataElement();
                if (dataElement != null && dataElement.Handle == dsddDataElement.Handle)
                {
                    return eventSpec;
                }
            }

            return null;
        }

        /// <summary>
        /// Returns false when IndirectAPI cannot be read, the same as a cleared flag.
        /// </summary>
        internal static bool GetIndirectAPI(this ReceiverPort dsddReceiverPort)
        {
            bool value = false;
            if (dsddReceiverPort.GetIndirectAPI(out value) == ResultValues.DDK_NO_ERROR)
            {
                return value;
            }
            else
            {
                return false;
            }
        }

        #endregion

        #region RequireCalPrmPort

        /// <summary>
        /// Resolves the calibration parameter interface of the require port; null on error.
        /// </summary>
        internal static CalPrmInterface GetCalPrmInterface(this RequireCalPrmPort dsddRequireCalPrmPort)
        {
            ushort ddkError = 0;
            CalPrmInterface valueTarget = dsddRequireCalPrmPort.GetCalPrmInterfaceRefTarget(out ddkError);
            if (ddkError == ResultValues.DDK_NO_ERROR)
            {
                return valueTarget;
            }
            else
            {
                return null;
            }
        }
        #endregion

        #region RteEvent

        /// <summary>
        /// This DDAPI getter takes the error code by ref; ddkError is checked after the call like
        /// the out-based getters, and the runnable is returned only on DDK_NO_ERROR.
        /// </summary>
        internal static Runnable GetRunnable(this RteEvent dsddRteEvent)
        {
            ushort ddkError = 0;
            Runnable sodVar_Runnable = dsddRteEvent.GetRunnableRefTarget(ref ddkError);
            if (ddkError == ResultValues.DDK_NO_ERROR)
            {
                return sodVar_Runnable;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Resolves the server port referenced by the event; null on error.
        /// </summary>
        internal static ServerPort GetServerPort(this RteEvent dsddRteEvent)
        {
            ushort ddkError = 0;
            ServerPort sod_SERVER_PORT = dsddRteEvent.GetServerPortRefTarget(out ddkError);
            if (ddkError == ResultValues.DDK_NO_ERROR)
            {
                return sod_SERVER_PORT;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Resolves the operation referenced by the event; null on error.
        /// </summary>
        internal static Operation GetOperation(this RteEvent dsddRteEvent)
        {
            ushort ddkError = 0;
            Operation sod_Operation = dsddRteEvent.GetOperationRefTarget(out ddkError);
            if (ddkError == ResultValues.DDK_NO_ERROR)
            {
                return sod_Operation;
            }
            else
            {
                return null;
            }
        }

        #endregion

        #region Runnable

        /// <summary>
        /// Gathers the exclusive areas this runnable can enter: the reference at index 0 first,
        /// then each index reported for the CanEnterExclusiveAreaRef auto-rename property. Entries
        /// are keyed by handle, so an area found at index 0 and again in the index list, or
        /// referenced twice, appears once. Indices whose read fails or resolves to null are
        /// skipped.
        /// </summary>
        internal static ExclusiveArea[] GetCanEnterExclusiveAreas(this Runnable dsddRunnable)
        {
            ushort ddkError = 0;
            Dictionary<uint, ExclusiveArea> list = new Dictionary<uint, ExclusiveArea>();
            ExclusiveArea valueTarget = dsddRunnable.GetCanEnterExclusiveAreaRefTarget(0, out ddkError);
            if (ddkError == ResultValues.DDK_NO_ERROR && valueTarget != null)
            {
                list.Add(valueTarget.Handle, valueTarget);
            }
            int[] indexes = dsddRunnable.GetIndicesOfAutoRenameProperty("CanEnterExclusiveAreaRef");
            if (indexes != null)
            {
                foreach (int index in indexes)
                {
                    ExclusiveArea areaInstance = dsddRunnable.GetCanEnterExclusiveAreaRefTarget(index, out ddkError);

                    if (ddkError == ResultValues.DDK_NO_ERROR && areaInstance != null)
                    {
                        if (!list.ContainsKey(areaInstance.Handle))
                        {
                            list.Add(areaInstance.Handle, areaInstance);
                        }
                    }
                }
            }

            return new List<ExclusiveArea>(list.Values).ToArray();
        }

        /// <summary>
        /// Walks from the runnable to its FunctionInstance, then to the owning Function through
        /// ParentHandle, then to that function's return-value InterfaceVariable. The interface
        /// variable's own Type reference wins; when it has none, the typedef of the variable it
        /// references is returned. Any failing step yields null, including a function without a
        /// return value.
        /// </summary>
        internal static Typedef GetFunctionInstanceReturnValueTypedef(this Runnable dsddRunnable)
        {
            ushort ddkError = 0;
            FunctionInstance functionInstanceRefTarget = dsddRunnable.GetFunctionInstanceRefTarget(out ddkError);
            if (ddkError != ResultValues.DDK_NO_ERROR || functionInstanceRefTarget == null)
            {
                return null;
            }

            // The parent handle is connected as a Function so its return value can be read.
            Function function = new Function();

            ddkError = function.ConnectToDDObject(functionInstanceRefTarget.ParentHandle);
            if (ddkError != ResultValues.DDK_NO_ERROR)
            {
                return null;
            }

            InterfaceVariable ifVariable = function.GetReturnValueTarget(out ddkError);
            if (ddkError != ResultValues.DDK_NO_ERROR || ifVariable == null)
            {
                return null;
            }

            Typedef valueTypedef = ifVariable.GetTypeTarget(out ddkError);
            if (ddkError == ResultValues.DDK_NO_ERROR && valueTypedef != null)
            {
                return valueTypedef;
            }

            Variable valueVariable = ifVariable.GetVariableTarget(out ddkError);
            if (ddkError != ResultValues.DDK_NO_ERROR || valueVariable == null)
            {
                return null;
            }

            return valueVariable.GetTypedef();
        }

        /// <summary>
        /// Defaults to the runnable name plus "_runnable", so runnable "Step" gives
        /// "Step_runnable"; when the function instance and its parent are available, the parent's
        /// name is returned instead.
        /// </summary>
        internal static string GetFunctionName(this Runnable dsddRunnable)
        {
            string functionName = string.Format(CultureInfo.InvariantCulture, "{0}_runnable", dsddRunnable.Name);

            ushort ddkError = 0;
            FunctionInstance functionInstance = dsddRunnable.GetFunctionInstanceRefTarget(out ddkError);
            if (ddkError != ResultValues.DDK_NO_ERROR || functionInstance == null || functionInstance.Parent == null)
            {
                return functionName;
            }
            else
            {
                return functionInstance.Parent.Name;
            }
        }

        /// <summary>
        /// Returns the enum's zero value when the kind cannot be read; GetTaskName compares this
        /// result with RunnableKindEnum.TASK.
        /// </summary>
        internal static RunnableKindEnum GetKind(this Runnable dsddRunnable)
        {
            RunnableKindEnum runKind = 0;
            ushort ddkError = dsddRunnable.GetKind(out runKind);
            if (ddkError == ResultValues.DDK_NO_ERROR)
            {
                return runKind;
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Same gathering as GetCanEnterExclusiveAreas for the runs-in references: index 0 first,
        /// then each index reported for the auto-rename property named below, de-duplicated by
        /// handle and skipping failing or null reads.
        /// </summary>
        internal static ExclusiveArea[] GetRunsInExclusiveAreas(this Runnable dsddRunnable)
        {
            ushort ddkError = 0;
            Dictionary<uint, ExclusiveArea> list = new Dictionary<uint, ExclusiveArea>();
            ExclusiveArea valueTarget = dsddRunnable.GetRunsInExclusiveAreaRefTarget(0, out ddkError);
            if (ddkError == ResultValues.DDK_NO_ERROR && valueTarget != null)
            {
                list.Add(valueTarget.Handle, valueTarget);
            }
            int[] indexes = dsddRunnable.GetIndicesOfAutoRenameProperty("RunsInExclusiveArea");
            if (indexes != null)
            {
                foreach (int index in indexes)
                {
                    ExclusiveArea areaInstance = dsddRunnable.GetRunsInExclusiveAreaRefTarget(index, out ddkError);
                    if (ddkError == ResultValues.DDK_NO_ERROR && areaInstance != null)
                    {
                        if (!list.ContainsKey(areaInstance.Handle))
                        {
                            list.Add(areaInstance.Handle, areaInstance);
                        }
                    }
                }
            }

            return new List<ExclusiveArea>(list.Values).ToArray();
        }

        /// <summary>
        /// Finds the name of the task that calls this runnable's function instance, falling back to
        /// "Task_" plus the runnable or function name whenever a step fails. Each failing step
        /// submits a TaskNameMissingWarningMessage naming the path it reached, except when no Task_
        /// caller exists, which warns only for runnables of kind TASK.
        /// </summary>
        internal static string GetTaskName(this Runnable dsddRunnable)
        {
            ushort ddkError = 0;
            FunctionInstance functionInstance = dsddRunnable.GetFunctionInstanceRefTarget(out ddkError);
            if (ddkError != ResultValues.DDK_NO_ERROR || functionInstance == null || functionInstance.Parent == null)
            {
                TaskNameMissingWarningMessage msg = new TaskNameMissingWarningMessage(dsddRunnable, dsddRunnable.NormalizedPath, "FunctionInstance");
                msg.Submit();
                // With no function instance, only the runnable's name is left for the fallback:
                // runnable "R" gives "Task_R".
                return string.Format(CultureInfo.InvariantCulture, "Task_{0}", dsddRunnable.Name);
            }

            DDObject callers = functionInstance.GetCallers(out ddkError);
            if (ddkError != ResultValues.DDK_NO_ERROR || callers == null)
            {
                TaskNameMissingWarningMessage msg = new TaskNameMissingWarningMessage(dsddRunnable, dsddRunnable.NormalizedPath, "FunctionInstance.Callers");
                msg.Submit();
                // From here on, fallbacks use the name of the instance's parent, so parent "F"
                // gives "Task_F".
                return string.Format(CultureInfo.InvariantCulture, "Task_{0}", functionInstance.Parent.Name);
            }
            string taskComponentName = string.Empty;
            List<string> callerNames = callers.GetListOfPropertyNames();
            // The first caller property whose name starts with "Task_" under ordinal comparison is
            // taken and the rest are ignored; when several match, the order of
            // GetListOfPropertyNames decides. With caller names "Sub_1" and "Task_10ms",
            // "Task_10ms" is used.
            foreach (var name in callerNames)
            {
                if (name.StartsWith("Task_", StringComparison.Ordinal))
                {
                    taskComponentName = name;
                    break;
                }
            }

            if (ddkError != ResultValues.DDK_NO_ERROR || string.IsNullOrEmpty(taskComponentName))
            {
                // A runnable of any other kind with no Task_ caller gets the fallback name
                // silently.
                if (dsddRunnable.GetKind() == RunnableKindEnum.TASK)
                {
                    TaskNameMissingWarningMessage msg = new TaskNameMissingWarningMessage(dsddRunnable, dsddRunnable.NormalizedPath, "FunctionInstance.Callers[0]");
                    msg.Submit();
                }
                return string.Format(CultureInfo.InvariantCulture, "Task_{0}", functionInstance.Parent.Name);
            }

            // The caller instance is looked up under the matched property name, and its parent's
            // name becomes the task name.
            FunctionInstance callerInstance = functionInstance.GetCallerInstanceRefTarget(taskComponentName, out ddkError);
            if (ddkError != ResultValues.DDK_NO_ERROR || callerInstance == null || callerInstance.Parent == null)
            {
                TaskNameMissingWarningMessage msg = new TaskNameMissingWarningMessage(dsddRunnable, dsddRunnable.NormalizedPath, "FunctionInstance.Callers[0].Instance");
                msg.Submit();
                return string.Format(CultureInfo.InvariantCulture, "Task_{0}", functionInstance.Parent.Name);
            }
            else
            {
                return callerInstance.Parent.Name;
            }
        }

        /// <summary>
        /// Lists the WaitPoint children of the runnable's wait points node in iteration order;
        /// empty when that node cannot be read.
        /// </summary>
        internal static WaitPoint[] GetWaitPoints(this Runnable dsddRunnable)
        {
            ushort ddkError = 0;
            List<WaitPoint> waitPoints = new List<WaitPoint>();
            DDObject wptProperty = dsddRunnable.GetWaitPoints(out ddkError);
            if (ddkError == ResultValues.DDK_NO_ERROR)
            {
                ChildObjectIterator<WaitPoint> childIterators = new ChildObjectIterator<WaitPoint>(wptProperty);
                foreach (WaitPoint point in childIterators)
                {
                    waitPoints.Add(point);
                }
            }
            return waitPoints.ToArray();
        }

        /// <summary>
        /// Returns the first wait point of the runnable whose RteEvent reference has the same
        /// handle as dsddRteEvent. A null dsddRteEvent never matches, so the result is then null
        /// after all wait points are checked.
        /// </summary>
        internal static WaitPoint GetWaitPoint(this Runnable dsddRunnable, RteEvent dsddRteEvent)
        {
            foreach (WaitPoint wpt in dsddRunnable.GetWaitPoints())
            {
                RteEvent rteEvent = wpt.GetRteEvent();
                if (dsddRteEvent != null && rteEvent != null && rteEvent.Handle == dsddRteEvent.Handle)
                {
                    return wpt;
                }
            }

            return null;
        }

        #endregion

        #region Scaling

        /// <summary>
        /// Returns true only when both LSB and offset are read. On a null scaling or any failing
        /// read it returns false with lsb 1 and offset 0, so callers can use the outputs either
        /// way.
        /// </summary>
        internal static bool GetLsbAndOffset(this Scaling dsddScaling, out double lsb, out double offset)
        {
            lsb = 1;
            offset = 0;

            if (dsddScaling == null)
            {
                return false;
            }

            // GetLSB may already have written lsb when GetOffset fails, so both outputs are reset
            // before returning false.
            if (dsddScaling.GetLSB(out lsb) != ResultValues.DDK_NO_ERROR || dsddScaling.GetOffset(out offset) != ResultValues.DDK_NO_ERROR)
            {
                lsb = 1;
                offset = 0;
                return false;
            }

            return true;
        }

        #endregion

        #region SenderPort

        /// <summary>
        /// Wraps every data sender com spec handle of the port in a new DataSenderComSpec, in the
        /// order returned, without checking the error code of the list query.
        /// </summary>
        internal static DataSenderComSpec[] GetDataSenderComSpecs(this SenderPort dsddSenderPort)
        {
            ushort ddkError = 0;
            List<DataSenderComSpec> dataSenderComSpecList = new List<DataSenderComSpec>();
            List<UInt32> dataSenderComSpecDDHandles = dsddSenderPort.GetDataSenderComSpec(out ddkError);
            foreach (UInt32 handle in dataSenderComSpecDDHandles)
            {
                DataSenderComSpec dataSpec = new DataSenderComSpec(handle);
                dataSenderComSpecList.Add(dataSpec);
            }

            return dataSenderComSpecList.ToArray();
        }

        /// <summary>
        /// Returns the first data sender com spec whose data element has the handle of
        /// dsddDataElement, searched in handle order; null when none matches.
        /// </summary>
        internal static DataSenderComSpec GetDataSenderComSpec(this SenderPort dsddSenderPort, DataElement dsddDataElement)
        {
            ushort ddkError = 0;
            List<UInt32> dataSenderComSpecDDHandles = dsddSenderPort.GetDataSenderComSpec(out ddkError);
            foreach (UInt32 handle in dataSenderComSpecDDHandles)
            {
                DataSenderComSpec dataSpec = new DataSenderComSpec(handle);
                DataElement dataElement = dataSpec.GetDataElement();
                if (dataElement != null && dataElement.Handle == dsddDataElement.Handle)
                {
                    return dataSpec;
                }
            }

            return null;
        }

        /// <summary>
        /// Returns false when EnableTakeAddress cannot be read, the same as a cleared flag.
        /// </summary>
        internal static bool GetEnableTakeAddress(this SenderPort dsddSenderPort)
        {
            bool value = false;

            if (dsddSenderPort.GetEnableTakeAddress(out value) == ResultValues.DDK_NO_ERROR)
            {
                return value;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Returns the first event sender com spec whose data element has the handle of
        /// dsddDataElement; null when no spec matches.
        /// </summary>
        internal static EventSenderComSpec GetEventSenderComSpec(this SenderPort dsddSenderPort, DataElement dsddDataElement)
        {
            ushort ddkError = 0;
            List<UInt32> eventSenderComSpecDDHandles = dsddSenderPort.GetEventSenderComSpec(out ddkError);
            foreach (UInt32 handle in eventSenderComSpecDDHandles)
            {
                EventSenderComSpec eventSpec = new EventSenderComSpec(handle);
                DataElement dataElement = eventSpec.GetDataElement();
                if (dataElement != null && dataElement.Handle == dsddDataElement.Handle)
                {
                    return eventSpec;
                }
            }

            return null;
        }

        /// <summary>
        /// Returns false when IndirectAPI cannot be read, the same as a cleared flag.
        /// </summary>
        internal static bool GetIndirectAPI(this SenderPort dsddSenderPort)
        {
            bool value = false;
            if (dsddSenderPort.GetIndirectAPI(out value) == ResultValues.DDK_NO_ERROR)
            {
                return value;
            }
            else
            {
                return false;
            }
        }


        #endregion

        #region ServerPort

        /// <summary>
        /// Resolves the client-server interface of the server port; null on error.
        /// </summary>
        internal static ClientServerInterface GetClientServerInterface(this ServerPort dsddServerPort)
        {
            ushort ddkError = 0;
            ClientServerInterface valueTarget = dsddServerPort.GetClientServerInterfaceRefTarget(out ddkError);
            if (ddkError == ResultValues.DDK_NO_ERROR)
            {
                return valueTarget;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Lists the PortDefinedArgument children of the port's arguments node in iteration order;
        /// empty when the node cannot be read.
        /// </summary>
        internal static PortDefinedArgument[] GetPortDefinedArguments(this ServerPort dsddServerPort)
        {
            ushort ddkError = 0;
            List<PortDefinedArgument> list = new List<PortDefinedArgument>();

            DDObject comp = dsddServerPort.GetPortDefinedArguments(out ddkError);
            if (ddkError == ResultValues.DDK_NO_ERROR)
            {
                ChildObjectIterator<PortDefinedArgument> childIterators = new ChildObjectIterator<PortDefinedArgument>(comp);

                foreach (PortDefinedArgument child in childIterators)
                {
                    list.Add(child);
                }
            }
            return list.ToArray();
        }

        /// <summary>
        /// Returns false when EnableTakeAddress cannot be read, the same as a cleared flag.
        /// </summary>
        internal static bool GetEnableTakeAddress(this ServerPort dsddServerPort)
        {
            bool value = false;

            if (dsddServerPort.GetEnableTakeAddress(out value) == ResultValues.DDK_NO_ERROR)
            {
                return value;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Returns false when IndirectAPI cannot be read, the same as a cleared flag.
        /// </summary>
        internal static bool GetIndirectAPI(this ServerPort dsddServerPort)
        {
            bool value = false;
            if (dsddServerPort.GetIndirectAPI(out value) == ResultValues.DDK_NO_ERROR)
            {
                return value;
            }
            else
            {
                return false;
            }
        }

        #endregion

        #region SharedCalPrmVariableAccess

        /// <summary>
        /// Resolves the frame variable of this shared calibration parameter access; null on error.
        /// </summary>
        internal static Variable GetRteFrameVariable(this SharedCalPrmVariableAccess dsddSharedCalPrmVariableAccess)
        {
            ushort ddkError = 0;
            Variable sOD_Variable = dsddSharedCalPrmVariableAccess.GetRteFrameVariableRefTarget(out ddkError);
            if (ddkError == ResultValues.DDK_NO_ERROR)
            {
                return sOD_Variable;
            }
            else
            {
                return null;
            }
        }

        #endregion

        #region SynchronousServerCallPoint

        /// <summary>
        /// Resolves the client port of the synchronous call point; null on error.
        /// </summary>
        internal static ClientPort GetClientPort(this SynchronousServerCallPoint dsddSynchronousServerCallPoint)
        {
            ushort ddkError = 0;
            ClientPort sodVar_ClientPort = dsddSynchronousServerCallPoint.GetClientPortRefTarget(out ddkError);
            if (ddkError == ResultValues.DDK_NO_ERROR)
            {
                return sodVar_ClientPort;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Resolves the RteCallFunctionInstance reference of the call point; null on error.
        /// </summary>
        internal static FunctionInstance GetRteCallFunctionInstance(this SynchronousServerCallPoint dsddSynchronousServerCallPoint)
        {
            ushort ddkError = 0;
            FunctionInstance sodVar_FunctionInstance = dsddSynchronousServerCallPoint.GetRteCallFunctionInstanceRefTarget(out ddkError);
            if (ddkError == ResultValues.DDK_NO_ERROR)
            {
                return sodVar_FunctionInstance;
            }
            else
            {
                return null;
            }
        }

        internal static FunctionInstance GetRteCallFunctionInstance(this AsynchronousServerCallPoint dsddAsynchronousServerCallPoint)
        {
            return null;
        }

        /// <summary>
        /// Returns the name of the Function that owns the call point's RTE call function instance,
        /// reached through ParentHandle. Returns an empty string when the reference cannot be read,
        /// resolves to null, or the parent cannot be connected.
        /// </summary>
        internal static string GetRteCallFunctionName(this SynchronousServerCallPoint dsddSynchronousServerCallPoint)
        {
            ushort ddkError = 0;
            FunctionInstance sodVar_FunctionInstance = dsddSynchronousServerCallPoint.GetRteCallFunctionInstanceRefTarget(out ddkError);
            if (ddkError != ResultValues.DDK_NO_ERROR || sodVar_FunctionInstance == null)
            {
                return string.Empty;
            }

            Function targetFunction = new Function();
            ddkError = targetFunction.ConnectToDDObject(sodVar_FunctionInstance.ParentHandle);
            if (ddkError != ResultValues.DDK_NO_ERROR)
            {
                return string.Empty;
            }

            return targetFunction.Name;
        }

        /// <summary>
        /// Returns the name of the first subfunction of the RTE call macro function instance; the
        /// loop returns on its first element. Returns an empty string when either read fails or
        /// there are no subfunctions.
        /// </summary>
        internal static string GetRteCallMacroFunctionName(this SynchronousServerCallPoint dsddSynchronousServerCallPoint)
        {
            ushort ddkError = 0;

            FunctionInstance rteCallMacroFunctionInstance = dsddSynchronousServerCallPoint.GetRteCallMacroFunctionInstanceRefTarget(out ddkError);
            if (ddkError != ResultValues.DDK_NO_ERROR)
            {
                return string.Empty;
            }

            DDObject subFunctions = rteCallMacroFunctionInstance.GetSubfunctions(out ddkError);
            if (ddkError != ResultValues.DDK_NO_ERROR)
            {
                return string.Empty;
            }

            ChildObjectIterator<Subfunction> childIterators = new ChildObjectIterator<Subfunction>(subFunctions);

            foreach (Subfunction subFunction in childIterators)
            {
                return subFunction.Name;
            }

            return string.Empty;
        }

        /// <summary>
        /// Same chain as the Runnable overload, starting from the RteCallFunctionInstance
        /// reference: instance, owning Function, return-value interface variable, then its Type, or
        /// else the typedef of the variable it references. Null on any failing step.
        /// </summary>
        internal static Typedef GetFunctionInstanceReturnValueTypedef(this SynchronousServerCallPoint dsddSynchronousServerCallPoint)
        {
            ushort ddkError = 0;
            FunctionInstance functionInstanceRefTarget = dsddSynchronousServerCallPoint.GetRteCallFunctionInstanceRefTarget(out ddkError);
            if (ddkError != ResultValues.DDK_NO_ERROR || functionInstanceRefTarget == null)
            {
                return null;
            }

            Function function = new Function();

            ddkError = function.ConnectToDDObject(functionInstanceRefTarget.ParentHandle);
            if (ddkError != ResultValues.DDK_NO_ERROR)
            {
                return null;
            }

            InterfaceVariable ifVariable = function.GetReturnValueTarget(out ddkError);
            if (ddkError != ResultValues.DDK_NO_ERROR || ifVariable == null)
            {
                return null;
            }

            Typedef valueTypedef = ifVariable.GetTypeTarget(out ddkError);
            if (ddkError == ResultValues.DDK_NO_ERROR && valueTypedef != null)
            {
                return valueTypedef;
            }

            Variable valueVariable = ifVariable.GetVariableTarget(out ddkError);
            if (ddkError != ResultValues.DDK_NO_ERROR || valueVariable == null)
            {
                return null;
            }

            return valueVariable.GetTypedef();
        }

        /// <summary>
        /// Resolves the operation called through this point; null on error.
        /// </summary>
        internal static Operation GetOperation(this SynchronousServerCallPoint dsddSynchronousServerCallPoint)
        {
            ushort ddkError = 0;
            Operation sodVar_Operation = dsddSynchronousServerCallPoint.GetOperationRefTarget(out ddkError);
            if (ddkError == ResultValues.DDK_NO_ERROR)
            {
                return sodVar_Operation;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Reads the RteFrameVariableRef references at each index reported for that auto-rename
        /// property, in that order. An entry is added whenever its read reports no error; unlike
        /// the exclusive-area getters there is no separate index 0 read, no null test and no
        /// de-duplication by handle.
        /// </summary>
        internal static Variable[] GetRteFrameVariables(this SynchronousServerCallPoint dsddSynchronousServerCallPoint)
        {
            ushort ddkError = 0;
            List<Variable> vars = new List<Variable>();
            int[] indices = dsddSynchronousServerCallPoint.GetIndicesOfAutoRenameProperty("RteFrameVariableRef");
            if (indices != null)
            {
                foreach (int index in indices)
                {
                    Variable variableInstance = dsddSynchronousServerCallPoint.GetRteFrameVariableRefTarget(index, out ddkError);
                    if (ddkError == ResultValues.DDK_NO_ERROR)
                    {
                        vars.Add(variableInstance);
                    }
                }
            }

            return vars.ToArray();
        }

        #endregion

        #region Typedef

        /// <summary>
        /// Resolves the element typedef of an AUTOSAR array typedef. It first reads
        /// AutosarArrayElementRef as a path and builds a Typedef from it; if that read fails, it
        /// reads the property as a DD handle instead. When both reads fail it traces a diagnostic
        /// with the typedef's name and path and returns null.
        /// </summary>
        internal static Typedef GetAutosarArrayElementRef(this Typedef dsddTypedef)
        {
            ushort ddkError = 0;
            string arrayRefPath = string.Empty;
            ddkError = dsddTypedef.ReadRefPathFromDDK("AutosarArrayElementRef", out arrayRefPath, ResultValues.VARIANT_0);
            if (ddkError == ResultValues.DDK_NO_ERROR)
            {
                return new Typedef(arrayRefPath, out ddkError);
            }
            else
            {
                uint arrayRefID = 0;
                ddkError = dsddTypedef.ReadDDHandleFromDDK("AutosarArrayElementRef", out arrayRefID, ResultValues.VARIANT_0);
                if (ddkError == ResultValues.DDK_NO_ERROR)
                {
                    return new Typedef(arrayRefID);
                }
            }

            string errorMessage = "Can not find AutosarArrayElementRef for " + dsddTypedef.Name + "=" + dsddTypedef.Path;
            Diagnostic.Service.Trace(errorMessage);
            return null;
        }

        /// <summary>
        /// Returns BaseTypeEnum.none when the base type cannot be read, the same as a typedef whose
        /// base type is none.
        /// </summary>
        internal static BaseTypeEnum GetBaseType(this Typedef dsddTypedef)
        {
            BaseTypeEnum sodVar_BaseType = BaseTypeEnum.none;
            ushort ddkError = dsddTypedef.GetBaseType(out sodVar_BaseType);
            if (ddkError == ResultValues.DDK_NO_ERROR)
            {
                return sodVar_BaseType;
            }
            else
            {
                return BaseTypeEnum.none;
            }
        }

        /// <summary>
        /// Lists the typedefs referenced by the typedef's components, in component order, skipping
        /// components whose type reference does not resolve; empty when there are no components or
        /// they cannot be read.
        /// </summary>
        internal static Typedef[] GetChilds(this Typedef dsddTypedef)
        {
            ushort ddkError = 0;
            List<Typedef> list = new List<Typedef>();

            DDObject comp = dsddTypedef.GetComponents(out ddkError);
            if (ddkError == ResultValues.DDK_NO_ERROR && comp != null && comp.NumOfChildren > 0)
            {
                ChildObjectIterator<TypedefComponent> childIterators = new ChildObjectIterator<TypedefComponent>(comp);

                foreach (TypedefComponent child in childIterators)
                {
                    Typedef childType = child.GetTypeTarget(out ddkError);
                    if (ddkError == ResultValues.DDK_NO_ERROR && childType != null)
                    {
                        list.Add(childType);
                    }
                }
            }

            return list.ToArray();
        }

        /// <summary>
        /// Returns the TypedefComponent objects themselves, including any whose type reference does
        /// not resolve; empty when there are none.
        /// </summary>
        internal static TypedefComponent[] GetComponents(this Typedef dsddTypedef)
        {
            ushort ddkError = 0;
            List<TypedefComponent> list = new List<TypedefComponent>();
            DDObject comp = dsddTypedef.GetComponents(out ddkError);
            if (ddkError == ResultValues.DDK_NO_ERROR && comp != null && comp.NumOfChildren > 0)
            {
                ChildObjectIterator<TypedefComponent> childIterators = new ChildObjectIterator<TypedefComponent>(comp);

                foreach (TypedefComponent child in childIterators)
                {
                    list.Add(child);
                }
            }

            return list.ToArray();
        }

        /// <summary>
        /// Returns false when CreateTypedef cannot be read, the same as a cleared flag.
        /// </summary>
        internal static bool GetCreateTypedef(this Typedef dsddTypedef)
        {
            bool value = false;
            if (dsddTypedef.GetCreateTypedef(out value) == ResultValues.DDK_NO_ERROR)
            {
                return value;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Nullable; the DDAPI getter fills value by ref. Null means no invalid value could be
        /// read, which HasInvalidValues uses as its test for leaf typedefs.
        /// </summary>
        internal static double? GetInvalidValue(this Typedef dsddTypedef)
        {
            double value = 0;
            if (dsddTypedef.GetInvalidValue(ref value) == ResultValues.DDK_NO_ERROR)
            {
                return value;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Returns false when IsBaseType cannot be read, the same as for a typedef that is not a
        /// base type.
        /// </summary>
        internal static bool GetIsBaseType(this Typedef dsddTypedef)
        {
            bool value = false;
            if (dsddTypedef.GetIsBaseType(out value) == ResultValues.DDK_NO_ERROR)
            {
                return value;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Uses only the typedef's constraints scaling from GetScaling; with no such scaling, or a
        /// failing read, it returns false with lsb 1 and offset 0.
        /// </summary>
        internal static bool GetLsbAndOffset(this Typedef dsddTypedef, out double lsb, out double offset)
        {
            lsb = 1;
            offset = 0;
            Scaling scaling = dsddTypedef.GetScaling();
            if (scaling == null)
            {
                return false;
            }

            if (scaling.GetLSB(out lsb) != ResultValues.DDK_NO_ERROR || scaling.GetOffset(out offset) != ResultValues.DDK_NO_ERROR)
            {
                lsb = 1;
                offset = 0;
                return false;
            }

            return true;
        }

        /// <summary>
        /// Reads ConstraintsScalingRef only; a scaling named VOID_SCALING counts as none and yields
        /// null.
        /// </summary>
        internal static Scaling GetScaling(this Typedef dsddTypedef)
        {
            ushort ddkError = 0;
            Scaling constraintsScalingRefTarget = dsddTypedef.GetConstraintsScalingRefTarget(out ddkError);
            if (ddkError == ResultValues.DDK_NO_ERROR && constraintsScalingRefTarget != null && constraintsScalingRefTarget.Name != "VOID_SCALING")
            {
                return constraintsScalingRefTarget;
            }

            return null;
        }

        /// <summary>
        /// Returns the typedef's AutosarArrayWidth values; with deep true it also appends the
        /// widths of the array element typedef, one level only. Each call starts a fresh visited
        /// list.
        /// </summary>
        internal static uint[] GetWidths(this Typedef dsddTypedef, bool deep)
        {
            List<uint> visitedTypedefHandlesList = new List<uint>();
            return dsddTypedef.GetWidths(deep, visitedTypedefHandlesList);
        }

        /// <summary>
        /// Worker for GetWidths(deep): a handle already visited yields an empty array, so an
        /// element reference back to a typedef already walked adds no widths.
        /// </summary>
        private static uint[] GetWidths(this Typedef dsddTypedef, bool deep, List<uint> visitedTypedefHandlesList)
        {
            ushort ddkError = 0;
            uint[] widths = new uint[0];
            if (visitedTypedefHandlesList.Contains(dsddTypedef.Handle))
            {
                return widths;
            }

            visitedTypedefHandlesList.Add(dsddTypedef.Handle);

            // The widths come from the raw AutosarArrayWidth property of variant 0, not from a
            // width getter.
            ddkError = dsddTypedef.ReadUInt32VectorFromDDK("AutosarArrayWidth", out widths, ResultValues.VARIANT_0);
            
            if (ddkError == ResultValues.DDK_NO_ERROR &&  widths != null)
            {
                // A typedef without array widths, or a call with deep false, stops here without
                // looking at the element reference.
                if (widths.Length < 1 || !deep)
                {
                    return widths;
                }
                Typedef autosarElementRef = dsddTypedef.GetAutosarArrayElementRef();
                if (autosarElementRef != null)
                {
                    // The element is read with deep false, so only its own widths are appended:
                    // widths [2] with element widths [5] give [2, 5] even if that element is
                    // itself an array of arrays. If the element is this same typedef, the visited
                    // list makes it add nothing and [2] is returned.
                    uint[] elementWidths = autosarElementRef.GetWidths(false, visitedTypedefHandlesList);
                    List<uint> values = new List<uint>();
                    values.AddRange(widths);
                    values.AddRange(elementWidths);
                    return values.ToArray();
                }
                else
                {
                    return widths;
                }
            }
            else
            {
                return new uint[0];
            }
        }

        /// <summary>
        /// For a typedef with children, decides from the children and ignores its own invalid
        /// value; for a leaf, true when GetInvalidValue reads one. A null typedef counts as true.
        /// With requiredAtAll true each child must pass recursively, else false; with requiredAtAll
        /// false a typedef with children always yields true. Children A with and B without an
        /// invalid value give false when requiredAtAll is true and true otherwise.
        /// </summary>
        internal static bool HasInvalidValues(this Typedef dsddTypedef, bool requiredAtAll)
        {
            if (dsddTypedef == null)
            {
                return true;
            }
            Typedef[] childs = dsddTypedef.GetChilds();
            if (childs.Length > 0)
            {
                foreach (Typedef child in childs)
                {
                    bool childHasInvalidValue = child.HasInvalidValues(requiredAtAll);
                    // With requiredAtAll true the loop stops at the first failing child.
                    if (requiredAtAll && !childHasInvalidValue)
                    {
                        return false;
                    }
                }
                return true;
            }
            return dsddTypedef.GetInvalidValue().HasValue;
        }

        #endregion

        #region TypedefComponent

        /// <summary>
        /// Resolves the component's Type reference; null when the read fails or resolves to
        /// nothing.
        /// </summary>
        internal static Typedef GetTypedef(this TypedefComponent dsddTypedefComponent)
        {
            ushort ddkError = 0;
            Typedef valueTarget = dsddTypedefComponent.GetTypeTarget(out ddkError);
            if (ddkError == ResultValues.DDK_NO_ERROR && valueTarget != null)
            {
                return valueTarget;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Returns the component's own widths, or an empty array on failure or a null result.
        /// </summary>
        internal static uint[] GetWidths(this TypedefComponent dsddTypedefComponent)
        {
            ushort ddkError = 0;
            uint[] widths = new uint[0];
            ddkError = dsddTypedefComponent.GetWidth(out widths);
            if (ddkError == ResultValues.DDK_NO_ERROR && widths != null)
            {
                return widths;
            }

            return new uint[0];
        }

        #endregion

        #region Variable

        /// <summary>
        /// Adds a component variable to this variable and, when dsddTypedef is given, shapes it
        /// after that typedef with TransferStructure. The Components node is created first if
        /// missing; if that creation reports error 6013, the variable's type is set to the default
        /// structured-typedef path and creation is tried once more. Failing to get the node submits
        /// IE0095 and returns null, and a failing AddComponent also returns null.
        /// </summary>
        internal static Variable AddComponent(this Variable dsddVariable, string componentName, string nameSuffix, Typedef dsddTypedef)
        {
            /* Add components */
            ushort ddkError = 0;
            DDObject components = dsddVariable.GetChildByPath("/Components", true);
            if (components == null)
            {
                components = dsddVariable.AddComponents(out ddkError);

                if (ddkError == 6013)
                {
                    dsddVariable.SetType(DefaultValueServer.GetServer().StandardDdPathForStructuredTypedefs);
                    components = dsddVariable.AddComponents(out ddkError);
                }

                if (ddkError != ResultValues.DDK_NO_ERROR || components == null)
                {
                    new InternalErrorOccuredErrorMessage(dsddVariable, "IE0095", "Components can not be created, because " + ddkError.ToString() + " was raised").Submit();
                    return null;
                }
            }

            if (string.IsNullOrEmpty(componentName))
            {
                if (dsddTypedef == null)
                {
                    // Without a name or typedef the component is numbered after the existing
                    // children: with two children it becomes "Comp3".
                    componentName = "Comp" + (dsddVariable.GetChilds().Length + 1).ToString();
                }
                else
                {
                    // With a typedef the name is the typedef's name plus nameSuffix, so typedef
                    // "T" with suffix "_s" gives "T_s".
                    componentName = dsddTypedef.Name + nameSuffix;
                }
            }

            Variable component = dsddVariable.AddComponent("Components", componentName, out ddkError, true);

            if (ddkError == ResultValues.DDK_NO_ERROR && component != null)
            {
                if (dsddTypedef != null)
                {
                    // The result of TransferStructure does not change what is returned, so a
                    // partly shaped component is still handed back.
                    component.TransferStructure(dsddTypedef, nameSuffix);
                }
                return component;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// True when this variable has at least one value or any descendant component does,
        /// searched depth first and stopping at the first hit. Its own values are read through the
        /// two-dimensional GetValue overload, and an empty array counts as no values.
        /// </summary>
        internal static bool HasValues(this Variable dsddVariable)
        {
            ushort ddkError = 0;

            double[,] values = new double[0, 0];
            ddkError = dsddVariable.GetValue(out values);
            if (ddkError == ResultValues.DDK_NO_ERROR && values != null && values.Length > 0)
            {
                return true;
            }
            else
            {
                foreach (Variable child in dsddVariable.GetChilds())
                {
                    if (child.HasValues())
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Shapes a freshly created variable after a typedef: sets its type, copies the typedef's
        /// own widths without following the array element, and for a typedef with children adds one
        /// component per child, named child name plus nameSuffix, shaping each recursively. Returns
        /// false with IE0094 when the variable already has widths or components, and false with
        /// IE0095 or IE0096 when components cannot be created.
        /// </summary>
        internal static bool TransferStructure(this Variable dsddVariable, Typedef dsddTypedef, string nameSuffix)
        {
            // Only used for newly created variables.
            if (dsddVariable.GetWidths().Length != 0 || dsddVariable.GetChilds().Length != 0)
            {
                new InternalErrorOccuredErrorMessage(dsddVariable, "IE0094", "Variable has already widths or components").Submit();
                return false;
            }
            ushort ddkError = 0;
            bool result = true;
            ddkError = dsddVariable.SetType(dsddTypedef.NormalizedPath);
            //Check if Typedef has widths or components
            uint[] widths = dsddTypedef.GetWidths(false);
            if (widths.Length > 0)
            {
                ddkError = dsddVariable.SetWidth(widths);
                result = result && (ddkError == ResultValues.DDK_NO_ERROR);
            }
            Typedef[] children = dsddTypedef.GetChilds();
            
            if (children.Length > 0)
            {
                // For a typedef with children, the type set above is replaced by the default
                // structured-typedef path before components are added.
                dsddVariable.SetType(DefaultValueServer.GetServer().StandardDdPathForStructuredTypedefs);
                DDObject components = dsddVariable.AddComponents(out ddkError);
                if (ddkError != ResultValues.DDK_NO_ERROR || components == null)
                {
                    new InternalErrorOccuredErrorMessage(dsddVariable, "IE0095", "Components can not be created, because " + ddkError.ToString() + " was raised").Submit();
                    return false;
                }
                foreach (Typedef childTypedef in children)
                {
                    Variable componentVariable = dsddVariable.AddComponent("Components", childTypedef.Name + nameSuffix, out ddkError, true);
                    if (ddkError == ResultValues.DDK_NO_ERROR && componentVariable != null)
                    {
                        // Because && short-circuits, once result is false TransferStructure is no
                        // longer called for later children, which are still added as components
                        // but are left unshaped.
                        result = result && componentVariable.TransferStructure(childTypedef, nameSuffix);
                    }
                    else
                    {
                        new InternalErrorOccuredErrorMessage(dsddVariable, "IE0096", "Component can not be created, because " + ddkError.ToString() + " was raised").Submit();
                        return false;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Same shaping as the Typedef overload but driven by an application data type: widths come
        /// from GetWidths, which follows the ApplicationDataTypeRef chain, and children are the
        /// types referenced by its components. No type is set from the data type itself; only a
        /// data type with children sets the default structured-typedef path. Failures report IE0097
        /// to IE0099.
        /// </summary>
        internal static bool TransferStructure(this Variable dsddVariable, ApplicationDataType dsddApplicationDataType, string nameSuffix)
        {
            // Only used for newly created variables.
            if (dsddVariable.GetWidths().Length != 0 || dsddVariable.GetChilds().Length != 0)
            {
                new InternalErrorOccuredErrorMessage(dsddVariable, "IE0097", "Variable has already widths or components").Submit();
                return false;
            }
            ushort ddkError = 0;
            bool result = true;
            //Check if ATD has widths or components
            uint[] widths = dsddApplicationDataType.GetWidths();
            if (widths.Length > 0)
            {
                ddkError = dsddVariable.SetWidth(widths);
                result = result && (ddkError == ResultValues.DDK_NO_ERROR);
            }
            ApplicationDataType[] children = dsddApplicationDataType.GetChilds();
            
            if (children.Length > 0)
            {
                dsddVariable.SetType(DefaultValueServer.GetServer().StandardDdPathForStructuredTypedefs);
                DDObject components = dsddVariable.AddComponents(out ddkError);
                if (ddkError != ResultValues.DDK_NO_ERROR || components == null)
                {
                    new InternalErrorOccuredErrorMessage(dsddVariable, "IE0098", "Components can not be created, because " + ddkError.ToString() + " was raised").Submit();
                    return false;
                }
                foreach (ApplicationDataType childDataType in children)
                {
                    Variable componentVariable = dsddVariable.AddComponent("Components", childDataType.Name + nameSuffix, out ddkError, true);
                    if (ddkError == ResultValues.DDK_NO_ERROR && componentVariable != null)
                    {
                        // As in the Typedef overload, once result is false the later components
                        // are added but not shaped.
                        result = result && componentVariable.TransferStructure(childDataType, nameSuffix);
                    }
                    else
                    {
                        new InternalErrorOccuredErrorMessage(dsddVariable, "IE0099", "Component can not be created, because " + ddkError.ToString() + " was raised").Submit();
                        return false;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Retypes an already shaped variable tree: sets this variable's type to the typedef, then
        /// pairs the variable's children with the typedef's children by position and recurses. The
        /// type is set before the counts are compared, so on a mismatch it returns false with this
        /// level already retyped and the children untouched.
        /// </summary>
        internal static bool TransferTypedefs(this Variable dsddVariable, Typedef dsddTypedef)
        {
            // Only used for newly created variables.
            bool result = true;
            dsddVariable.SetType(dsddTypedef.NormalizedPath);

            Typedef[] newChilds = dsddTypedef.GetChilds();
            Variable[] varChilds = dsddVariable.GetChilds();

            if (newChilds.Length != varChilds.Length)
            {
                return false;
            }
            int childIndex = 0;
            foreach (Variable varChild in varChilds)
            {
                // Pairing is purely positional, so the first component gets the first child
                // typedef whatever the names; once one pair fails, short-circuiting skips the
                // remaining pairs.
                result = result && varChild.TransferTypedefs(newChilds[childIndex]);
                childIndex++;
            }

            return result;
        }

        /// <summary>
        /// Resolves the variable's ApplicationDataTypeRef; null on error.
        /// </summary>
        internal static ApplicationDataType GetApplicationDataType(this Variable dsddVariable)
        {
            ushort ddkError = 0;
            ApplicationDataType sodVar_ApplicationDataType = dsddVariable.GetApplicationDataTypeRefTarget(out ddkError);
            if (ddkError == ResultValues.DDK_NO_ERROR)
            {
                return sodVar_ApplicationDataType;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Lists the component variables under the Components node in iteration order; empty when
        /// that node is absent. TransferStructure relies on this being empty for a fresh variable.
        /// </summary>
        internal static Variable[] GetChilds(this Variable dsddVariable)
        {
            List<Variable> list = new List<Variable>();

            DDObject comp = dsddVariable.GetChildByPath("/Components", true);
            if (comp != null)
            {
                ChildObjectIterator<Variable> childIterators = new ChildObjectIterator<Variable>(comp);

                foreach (Variable child in childIterators)
                {
                    list.Add(child);
                }
            }
            return list.ToArray();
        }

        /// <summary>
        /// Takes the scaling from GetScaling with deep true, which already falls back to the
        /// typedef's constraints scaling, and otherwise looks up that typedef scaling directly.
        /// Returns false with lsb 1 and offset 0 when no scaling is found or either read fails.
        /// </summary>
        internal static bool GetLsbAndOffset(this Variable dsddVariable, out double lsb, out double offset)
        {
            lsb = 1;
            offset = 0;
            Scaling sOD_Scaling = dsddVariable.GetScaling(true);
            if (sOD_Scaling == null || sOD_Scaling.Name == "VOID_SCALING")
            {
                Typedef typedefInst = dsddVariable.GetTypedef();
                if (typedefInst == null)
                {
                    return false;
                }
                sOD_Scaling = typedefInst.GetScaling();
                if (sOD_Scaling == null)
                {
                    return false;
                }
            }
            if (sOD_Scaling.GetLSB(out lsb) != ResultValues.DDK_NO_ERROR || sOD_Scaling.GetOffset(out offset) != ResultValues.DDK_NO_ERROR)
            {
                lsb = 1;
                offset = 0;
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Resolves the variable's pool reference; null when the read fails or resolves to nothing.
        /// </summary>
        internal static Variable GetPoolVariable(this Variable dsddVariable)
        {
            ushort ddkError = 0;
            Variable valueTarget = dsddVariable.GetPoolRefTarget(out ddkError);
            if (ddkError == ResultValues.DDK_NO_ERROR && valueTarget != null)
            {
                return valueTarget;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Reads the variable's own scaling for variant 0; if it is missing, unreadable or
        /// VOID_SCALING and deep is true, returns its typedef's constraints scaling instead.
        /// </summary>
        internal static Scaling GetScaling(this Variable dsddVariable, bool deep)
        {
            ushort ddkError = 0;
            Scaling sodVar_Scaling = dsddVariable.GetScalingTarget(out ddkError, ResultValues.VARIANT_0);
            if (ddkError == ResultValues.DDK_NO_ERROR && sodVar_Scaling != null && sodVar_Scaling.Name != "VOID_SCALING")
            {
                return sodVar_Scaling;
            }
            if (!deep)
            {
                return null;
            }
            Typedef typedef = dsddVariable.GetTypedef();
            if (typedef == null)
            {
                return null;
            }
            return typedef.GetScaling();
        }

        /// <summary>
        /// Same lookup order as the other scaling getters: the argument's own scaling unless
        /// missing, unreadable or VOID_SCALING, then with deep true the constraints scaling of its
        /// typedef.
        /// </summary>
        internal static Scaling GetScaling(this OperationArgument dsddOperationArgument, bool deep)
        {
            ushort ddkError = 0;
            Scaling valueTarget = dsddOperationArgument.GetScalingTarget(out ddkError);
            if (ddkError == ResultValues.DDK_NO_ERROR && valueTarget != null && valueTarget.Name != "VOID_SCALING")
            {
                return valueTarget;
            }

            if (!deep)
            {
                return null;
            }

            Typedef typedef = dsddOperationArgument.GetTypedef();

            if (typedef == null)
            {
                return null;
            }

            return GetScaling(typedef);
        }

        /// <summary>
        /// Resolves the variable's Type reference for variant 0; null on error.
        /// </summary>
        internal static Typedef GetTypedef(this Variable dsddVariable)
        {
            ushort ddkError = 0;
            Typedef sodVar_Type = dsddVariable.GetTypeTarget(out ddkError, ResultValues.VARIANT_0);
            if (ddkError == ResultValues.DDK_NO_ERROR)
            {
                return sodVar_Type;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Reads the variant 0 values as a one-dimensional array; returns an empty array on failure
        /// or a null result, so callers need no null test.
        /// </summary>
        internal static double[] GetValues1D(this Variable dsddVariable)
        {
            ushort ddkError = 0;
            double[] values = new double[0];
            ddkError = dsddVariable.GetValue(out values, ResultValues.VARIANT_0);
            if (ddkError == ResultValues.DDK_NO_ERROR && values != null)
            {
                return values;
            }
            else
            {
                return new double[0];
            }
        }

        /// <summary>
        /// Two-dimensional counterpart of GetValues1D, also for variant 0; failure gives a 0 by 0
        /// array.
        /// </summary>
        internal static double[,] GetValues2D(this Variable dsddVariable)
        {
            ushort ddkError = 0;
            double[,] values = new double[0,0];
            ddkError = dsddVariable.GetValue(out values, ResultValues.VARIANT_0);
            if (ddkError == ResultValues.DDK_NO_ERROR && values != null)
            {
                return values;
            }
            else
            {
                return new double[0,0];
            }
        }

        /// <summary>
        /// Returns the variable's widths for variant 0, or an empty array on failure;
        /// TransferStructure uses a non-empty result to reject variables that are already shaped.
        /// </summary>
        internal static uint[] GetWidths(this Variable dsddVariable)
        {
            ushort ddkError = 0;
            uint[] widths = new uint[0];
            ddkError = dsddVariable.GetWidth(out widths, ResultValues.VARIANT_0);
            if (ddkError == ResultValues.DDK_NO_ERROR && widths != null)
            {
                return widths;
            }
            else
            {
                return new uint[0];
            }
        }

        /// <summary>
        /// One widths array per component variable in child order, with empty arrays for components
        /// without widths.
        /// </summary>
        internal static uint[][] GetWidthsOfSubcomponents(this Variable dsddVariable)
        {
            List<uint[]> widthsList = new List<uint[]>();

            foreach (Variable child in dsddVariable.GetChilds())
            {
                widthsList.Add(child.GetWidths());
            }

            return widthsList.ToArray();
        }

        #endregion

        #region WaitPoint

        /// <summary>
        /// Resolves the RTE event this wait point waits on; GetWaitPoint on Runnable matches on the
        /// handle of this result.
        /// </summary>
        internal static RteEvent GetRteEvent(this WaitPoint dsddWaitPoint)
        {
            ushort ddkError = 0;
            RteEvent sod_RTE_EVENT = dsddWaitPoint.GetRteEventRefTarget(out ddkError);
            if (ddkError == ResultValues.DDK_NO_ERROR)
            {
                return sod_RTE_EVENT;
            }
            else
            {
                return null;
            }
        }
        #endregion
    }
}
