/*
 * Maps numeric RTE message codes to fixed English message templates through a single static lookup
 * with no state and no setup call. GetRteMessageText returns each template exactly as written,
 * leaving its %1, %2 and further numbered markers in place for whatever fills them in. Any code
 * without a case falls to a default branch that returns "Unspecified message " followed by the
 * code. This covers gaps in the numbering, negative values and zero, so the method never returns
 * null and never throws for any int input.
 */
using System;

namespace torneTec.TargetLink.RteCodeGenerator.Messages
{
    /// <summary>
    /// Provides access to RTE message and warning texts.
    /// </summary>
    internal static class RteMessages
    {
        #region Public members

        /// <summary>
        /// Returns the specific error message for the passed message code.
        /// </summary>
        /// <param name="messageCode">The code of the message which shall be returned.</param>
        /// <returns>Specific message.</returns>
        internal static string GetRteMessageText(int messageCode)
		{
            // Each case returns at once, so there is no fall-through and no shared state between
            // cases. The codes are sparse: 1000 to 1026, then 1100, 1207, and dense runs in the
            // 1300s and 1400s up to 1495. Because the switch is on int constants, adding a second
            // case with an existing code is a compile error. This keeps each code mapped to
            // exactly one text. Every unlisted code, for example 1500 or -1, goes to the default
            // branch.
            switch (messageCode)
            {
                // This text has no marker and points back to messages reported above. It therefore
                // reads sensibly only after the detailed errors have been reported; the same holds
                // for the other texts that say "Check the error messages above".
                case 1000: return "Code generation aborted. Check the error messages above for further details.";
                // In a C# string literal, \' is simply an apostrophe. The returned text is
                // therefore Unable to create DD object '%1'. with the %1 marker still in it.
                case 1001: return "Unable to create DD object \'%1\'.";
                case 1002: return "Unable to get DD object \'%1\'.";
                // Codes 1003 and 1005 have no case, so neighbouring codes do not inherit a text. A
                // call with 1003 returns "Unspecified message 1003" from the default branch.
                case 1004: return "The RTE code generation failed due to an internal error.";
                case 1006: return "Internal error. The entity object %1 is invalid.";
                case 1007: return "The name for the software component %1 is invalid.";
				// The method returns the literal exactly as written, spacing included. This text
				// therefore keeps its two spaces before "<= 0" and its %1 marker in mid-sentence.
				case 1011: return "Found a receiver port with \'event\' semantics %1 that specified a queue length  <= 0.";
                case 1020: return "Failed to create the task %1. Check the error messages above for further details.";
                // This template needs four values. %1 and %3 name runnables and %2 and %4 name
                // their tasks, so values supplied in any other pairing would attach a task to the
                // wrong runnable in the sentence.
                case 1021: return "Runnables triggered by a mode switch event have to be mapped to the same task. The runnable %1 has been mapped to task %2 and the runnable %3 has been mapped to task %4.";
                case 1022: return "The runnable %1 is triggered by multiple RTE events.";
                case 1025: return "The specified sample time for the task %1 is invalid.";
                case 1026: return "The specified sample time for the timing event %1 is invalid.";
                // This text consists only of markers: two markers separated by two spaces. Its
                // whole meaning comes from the values put in, so filling %1 with "Error" and %2
                // with "x" would read "Error  x".
                case 1100: return "%1  %2";
                // This text differs from codes 1359 and 1420 only by the word "the" before "task".
                // The three codes share the same two markers, a runnable and a task.
                case 1207: return "The mapping of runnable %1 to the task %2 is invalid.";
                case 1300: return "A write access from a runnable to the interrunnable variable %1 does not exist.";
                case 1301: return "Found a runnable %1 that defines more than one read or write access to the same interrunnable variable %2.";
                case 1302: return "A read access from a runnable to the interrunnable variable %1 does not exist.";
                case 1303: return "The port %1 is already registered.";
                // The doubled backslash in the literal is one backslash in the result, so the
                // returned text reads read\write, not read\\write.
                case 1304: return "Port %1 of software component %2  is not connected or no read\\write access is specified.";
                case 1305: return "Limitation: Could not generate a typedef statement for the array data type %1.";
                case 1306: return "Property %1 ignored.";
                case 1307: return "The runnable %1 was ignored by the RTE Code Generator because it has not been mapped to a task.";
                // Codes 1308 and 1321 return word-for-word the same text, so the string alone
                // cannot tell them apart and only the code number does.
                case 1308: return "The ID of COM signal %1 is not unique. The ID was first declared for COM signal %2.";
                case 1320: return "Invalid port connection. The client port %1 is connected with multiple server ports.";
                case 1321: return "The ID of COM signal %1 is not unique. The ID was first declared for COM signal %2.";
				// This text is close to 1304 but drops the "read\write access" clause. The two
				// markers are again the port and then its software component.
				case 1340: return "The port %1 of the software component %2  is not connected.";
                case 1341: return "Found an invalid data element of the port %1.";
				case 1342: return "Found invalid mode declaration group at the mode port %1.";
				case 1343: return "Found invalid scaling of the data element %1.";
                case 1344: return "Found invalid object %1.";
                case 1345: return "Found an invalid data type specified for a port defined argument of the port %1.";
				case 1346: return "Server runnable %1 must be mapped to a task.";
                case 1347: return "The task %1 of the server runnable %2 must have a higher priority than the task %3 of the client runnable %4.";
                case 1348: return "The task %1 of the runnable %2 must be preemptable.";
                case 1349: return "The application error %1 of the interface %2 is out of range.";
				case 1350: return "The client runnable %1 must be mapped to an extended task.";
                case 1352: return "An asynchronous operation call has been specified by the runnable %1 to call the operation %2. Asynchronous operation calls are currently not supported.";
                case 1353: return "Found invalid port defined argument value of the port %1.";
                case 1354: return "The runnable %1 contains a wait point and runs inside an exclusive area. This is not allowed.";
                case 1355: return "An initial mode of the mode declaration group  %1 has not been specified.";
                case 1356: return "The runnable %1 has not been mapped to a task.";
                case 1357: return "The initial value of the data element %1 is not valid.";
                case 1358: return "The Handle ID value of the COM signal %1 is out of range.";
                // This text is identical to that of code 1420. Looking up either code gives the
                // same sentence with a runnable in %1 and a task in %2.
                case 1359: return "The mapping of runnable %1 to task %2 is invalid.";
                case 1360: return "The array data type %1 used by an event data element of the port %2 is not supported.";
                // The quotes around data are typographic characters, not ASCII apostrophes. This
                // text therefore depends on the source file being compiled with an encoding that
                // preserves them.
                case 1361: return "The data received event of the wait point %1 referenced a required data element with ‘data’ semantics. This is not allowed.";
                case 1362: return "The array width of the data type %1 has been set to 1. This is currently not support by the RTE Code Generator.";
                case 1363: return "A mode disabling dependency has been specified for the operation invoked event %1. This is not supported.";
                case 1364: return "An invalid scaling has been specified for the data type %1.";
                case 1365: return "The mapping of the mode switch event triggered runnable %1 to the task %2 is invalid, because runnable %3, which is also triggered by a mode switch event of the same mode declaration group, is mapped to task %4. This is not allowed.";
                case 1366: return "Found an invalid runnable mapping of task %1. The OnExit runnable %2 has been mapped after the OnEntry runnable %3. This is not allowed.";
                // As in 1304, the doubled backslash becomes a single one, so the text reads
                // OnExit\OnEntry.
                case 1367: return "Found an invalid task priority configuration. The priority of the task %1 with the mode disabling dependent runnable %2 must be greater than or equal to the task %3 that contains OnExit\\OnEntry runnables.";
                case 1368: return "The require mode ports %1 and %2 reference the same mode declaration group. This is not allowed.";
                case 1369: return "The RTE event %1 is not supported due to a current limitation.";
                case 1370: return "A callback notification of the COM signal %1 is needed.";
                case 1372: return "Invalid event mapping. The runnable %1 has been assigned multiple RTE events with different OS events .";
                case 1373: return "The symbol name of the runnable entity %1 has not been specified.";
                case 1374: return "The same symbol name has been specified for the runnable %1 and for the runnable %2. This is not allowed. The RTE does not support multiple runnables with the same symbol name.";
                // Category 2 runnables also appear in 1394 and 1416. Each of these texts puts the
                // runnable name in %1.
                case 1375: return "The category 2 runnable %1 is triggered by a mode switch event or by a RTE event with mode disabling dependencies. This is not allowed.";
                case 1376: return "Found an invalid connection of port %1.";
                case 1377: return "File %1 could not be found.";
                case 1378: return "XML validation error: file = %1, %2";
                case 1379: return "The software component %1 uses per instance memories. Due to a current limitation it is not possible to generated RTE code for software component using per instance memories.";
                case 1380: return "Server runnable %1 has been mapped to basic task %2 together with other runnables. This is not allowed, because the server runnables have to be mapped to their own basic task.";
                case 1381: return "Runnable %1 is triggered by a mode switch event and by another RTE event too. This is not allowed.";
                case 1382: return "Runnable %1 is triggered by an operation invoked event and by another RTE event too. This is not allowed.";
                case 1383: return "Runnable %1 is triggered by a timing event and by another RTE event too. In this case, the period of the timing event must be equal to the sample time of the basic task %2 the runnable is mapped to.";
                case 1384: return "Runnable %1 is triggered by multiple RTE events and has been mapped to basic task %2 with other runnables. Runnables triggered by multiple RTE events have to be mapped to their own basic task or to an extended task.";
                case 1385: return "Found an invalid runnable-to-task mapping. All runnables mapped to basic task %1 must be started by RTE events of the same type.";
                case 1386: return "Found an invalid runnable mapping of task %1. The trigger conditions for starting the runnables mapped to a common task differ.";
                case 1387: return "Runnable %1 is triggered by a mode switch event and has been mapped with runnable %2, which is triggered by an RTE event of another type, to task %3. This is not allowed.";
                case 1388: return "Interface element %1 of port %2 is not connected. The interface element is accessed by runnable %3 of software component %4.";
                // Codes 1388 and 1389 return identical text with four markers in a fixed order:
                // interface element, port, runnable, software component.
                case 1389: return "Interface element %1 of port %2 is not connected. The interface element is accessed by runnable %3 of software component %4.";
                // This text has five markers, among the most in the table. %1 is the task, %2 and
                // %4 are ports, and %3 and %5 are the components that own those ports.
                case 1390: return "Could not validate the data received events triggering task %1, because port %2 of software component %3 is connected but port %4 of software component %5 is unconnected.";
                case 1391: return "Operation argument %1 of operation %2 of server port %3 is invalid.";
                case 1392: return "Found invalid operation arguments of operation %1 of server port %2.";
                case 1393: return "Operation %1 is accessed both synchronously and asynchronously. This is not allowed.";
                case 1394: return "Category 2 runnable %1 has been mapped to basic task %2. This is not allowed because category 2 runnables have to be mapped to extended tasks.";
                // The embedded carriage-return and line-feed pair splits this message into two
                // lines, with the second starting "This is not allowed". The bracketed rte sws
                // reference is plain text that is returned as is.
                case 1395: return "Found different timeout values specified for asynchronous server call point %1 and the wait point %2 associated with the Asynchronous Server Call Returns event for this asynchronous server call point.\r\nThis is not allowed [rte sws 3764].";
                case 1396: return "Operation %1 is accessed by server call points with different behaviors. This is not allowed.";
                case 1397: return "Port %1 of software component %2 is connected with more than one calibration parameter components. This is not  allowed.";
                // The markers appear in the sentence in the order %1, %2, %4, %3, %5, so their
                // reading order and their numbers differ. A value meant for the conversion goes in
                // %3 even though it is printed after the physical value in %4.
                case 1398: return "Found invalid init value of element %1. The internal init value %2, which results from the physical value %4 rescaled by conversion %3, is not covered by the range of the associated data type (%5).";
                case 1399: return "Found different queue length values specified for provided mode port %1 of software component %2. This is not allowed.";
                case 1400: return "The queue length of port %1 of software component %2 is not specified. The queue length is required for RTE code generation.";
                case 1401: return "Name ambiguity of software component %1. The name was first declared for task %2.";
                case 1402: return "Name ambiguity of runnable %1. The name was first declared for software component %2.";
                case 1403: return "Name ambiguity of runnable %1. The name was first declared for task %2.";
                case 1404: return "The A2L name macro %1 in name template %2 is not supported for element %3 . It is ignored.";
                // Here the single quotes are written without a backslash. In C# this gives the
                // same character as the \' form used in earlier cases.
                case 1405: return "Found invalid identifier. Identifier %1 is invalid because starts with the prefix 'Rte_' or 'rte_'. This is not allowed, to avoid name clashes with identifiers of the RTE.";
                case 1406: return "Found invalid identifier. Identifier %1 is invalid  because it is not a valid C language identifier.";
                case 1407: return "The initial value for calibration parameter %1 has not been specified. The parameter has been initialized with a default value.";
                case 1408: return "The per instance memory %1 is associated with calibration parameter %2 by an NVRAM service need,  but the type definitions of the per instance memory and of the calibration parameter differ. The type definition of the per instance memory has been ignored.";
                case 1409: return "The type definition of per instance memory %1 is not specified.";
                case 1410: return "Could not create an RTE variable. Check the error messages above for further details.";
                case 1411: return "Could not generate RTE code for per instance memory %1. Check the error messages above for further details.";
                case 1412: return "The \'Type in Code\' property of per instance memory %1 has not been specified.";
                case 1413: return "The calibration parameter %1 is associated with a default block of an NVRAM service need, but the 'ROM block allocation symbol' has not been specified.";
                case 1414: return "Could not generate RTE code for calibration parameter %1. Check the error messages above for further details.";
                case 1415: return "Could not generate RTE code for client port %1. Check the error messages above for further details.";
                // The bracketed reference at the end is literal text. Like the sws tags in 1395
                // and 1477, it is returned unchanged.
                case 1416: return "Runnable %1 is of category 2 but the associated RTE event %2 depends on modes. This is not allowed, because only a category 1 runnable may be triggered by an RTE event with a mode disabling dependency [rte_sws_2500].";
                case 1417: return "The specified timeout value for a server call point or a wait point of port %1 is invalid.";
                // Two line breaks put a blank line before the list, and each further line break
                // starts one of three numbered items. According to the text itself, %2 stands for
                // a list number from 1 to 3.
                case 1418: return "Client port %1 is referenced by incompatible wait points. The reason for the current incompatibility is point %2 on the following list:\r\n\r\n1. The runnables of the wait points have been mapped to different tasks.\r\n2. The specified timeout value is unequal.\r\n3. The OS event mapping for the wait points in the RTE configuration is different.";
                case 1419: return "The queue length of operation %1 of server port %2 is not specified. The queue length is required for RTE code generation.";
                case 1420: return "The mapping of runnable %1 to task %2 is invalid.";
                case 1421: return "Runnable %1 must be mapped to a basic task.";
                case 1422: return "Task %1 must be of 'extended' type, because runnables with wait points have been mapped to this task.";
                // The queue length of 1 is literal text in the sentence, not a marker. Only the
                // mode declaration group name in %1 varies.
                case 1423: return "The queue length of mode declaration group %1 is not specified. A queue length of 1 has been used by the RTE Code Generator.";
                case 1424: return "Limitation: The 'acknowledgement timeout' property of mode declaration group %1 is currently not supported.";
                case 1425: return "Limitation: The 'alive timeout' property of data element %1 is currently not supported.";
                case 1426: return "Limitation: The 'invalidation' property of data element %1 is currently not supported.";
                case 1427: return "Limitation: The 'resync time' property of data element %1 is currently not supported.";
                case 1428: return "Limitation: The 'acknowledgement timeout' property of data element %1 is currently not supported.";
                case 1429: return "The start of server runnable %1 has been omitted, because provided port %2 is not connected.";
                case 1430: return "A default initial value for element %1 was chosen by the RTE Code Generator.";
                case 1431: return "An initial value for element %1 has not been specified.";
                // The same license name appears in the doc comment of the RteFunctionOptimization
                // option. The Options constructor sets that option to false by default.
                case 1432: return "Function optimization disabled. The function optimization feature of the RTE Code Generator requires the license 'SD_RTE_FULL'.";
                case 1433: return "The server runnable %1 is triggered by multiple operation invoked events, but the operations associated with the RTE events are incompatible. The operations have different arguments, or different port-defined arguments have been specified with the interfaces of the operations. The incompatible operations are listed in the preceding error messages.";
                case 1434: return "Mode switch event triggered runnable %1 has not been mapped to a task. This is not allowed, because runnables triggered by a mode switch event of the same mode declaration group have been mapped to task %2.";
                // Codes 1435 and 1436 share three markers: constant name, scaling, and first
                // scaling. Only 1436 adds that the constant value differs, which separates a plain
                // name clash from a clash with conflicting values.
                case 1435: return "Name ambiguity of the enumeration constant name '%1' of the symbolic scaling %2. The enumeration was first declared for the symbolic scaling %3.";
                case 1436: return "Name ambiguity of the enumeration constant name '%1' of the symbolic scaling %2. The enumeration was first declared for the symbolic scaling %3 but with a different constant value.";
                case 1437: return "Failed to create scaling %1 used by data type %2. Check the error messages above for further details.";
                case 1438: return "The generation of the task body %1 has been omitted, because the runnables mapped to this task are not started by RTE events.";
                case 1439: return "Found an invalid runnable mapping of task %1. The task contains runnables started by RTE events and runnables without RTE events. This is not allowed.";
                case 1440: return "The data access of runnable %1 to event message %2 is invalid, because implicit data accesses to event messages are not allowed.";
                case 1441: return "Either interface %1 at port %2 is incompatible with the identically labeled interface %3 at port %4, or not all interface elements are accessed explicitly. This prevents generation of indirect port API elements.";
                case 1442: return "The validation of the port data structure elements for software component %1 failed.";
                // This text has two markers, and both name data elements. Unlike most texts here,
                // neither marker names a port or software component.
                case 1460: return "The scalings of the connected data elements %1 and %2 are incompatible. This is not allowed.";
                case 1461: return "The validation of the component data structure elements for software component of component type %1 failed.";
                case 1462: return "Server runnable %1 and client runnable %2 have been mapped to the same task %3. This is not allowed.";
                case 1463: return "Limitation: The provided port %1 of the software component %2 is connected to multiply required ports (1:n) or a required port has multiple data read accesses.  The result is an n:m communication pattern which is not supported when writing data elements using data handles.";
                case 1464: return "Mode declaration group  %1 is referenced by more than one mode switch acknowledgment events. One of the events activates a runnable and another wakes up a wait point. This is not allowed.";
                case 1465: return "Runnables %1 and %2 triggered by mode switch acknowledgment events have been mapped to different tasks or to an extended task. This is not allowed when timeout monitoring is enabled.";
                // This text has no marker after %1, and it states its own rule: a mismatch between
                // the two timeouts leads to rejection.
                case 1466: return "Found different timeout values for wait point %1. Two timeout values have to be specified for mode switch acknowledgment events, one for the acknowledgment request (ComSpec of the mode declaration group)  and one for the WaitPoint. If different timeout values are specified the configuration will be rejected by the RTE generator.";
                case 1467: return "The data element %1 is referenced by more than one data send completed events. One of the events activates a runnable and another wakes up a wait point. This is not allowed.";
                case 1468: return "Invalidation for the data element %1 is enabled, but an invalid value has not been specified on the data type %2.";
                case 1469: return "A timeout callback notification of COM signal %1 is needed but has not been specified.";
                case 1470: return "Invalid COM configuration. A timeout callback notification of COM signal %1 is needed to generate RTE code, but has not been specified in the COM configuration.";
                case 1471: return "Creating data type %1 failed due to an internal error.";
                case 1472: return "The callback function name %1 of signal %2 does not comply with the AUTOSAR RTE specification.";
                case 1473: return "DataReceivedError event %1 triggering runnable %2 has not been properly configured, because no 'Alive timeout', 'Handle invalid type == keep' or 'Handle never received' has been specified on the associated data element %3.";
                case 1474: return "A transmission acknowledgement callback notification of COM signal %1 is needed but has not been specified.";
                case 1475: return "A transmission acknowledgement timeout callback notification of COM signal %1 is needed but has not been specified.";
                case 1476: return "A transmission acknowledgement error callback notification of COM signal %1 is needed but has not been specified.";
				// The (rte_sws_5506) tag is part of the literal. Like the bracketed tags in 1395
				// and 1416, it is returned unchanged.
				case 1477: return "Limitation: The provided port %1 of software component %2 is connected to multiple COM signals. The result is a 1:n communication pattern which is not supported when writing data elements with transmission acknowledgement (rte_sws_5506).";
                case 1478: return "The 'acknowledgement timeout' property of interface element %1 is not set. This property must be set to >= 0, because the element is referenced by a data send completed event.";
                case 1479: return "Found different alive timeout values specified for data elements %1 and %2. Both data elements receive COM signal '%3'.";
                case 1480: return "The implementation mechanism 'NON_PREEMPTIVE_TASK' has been specified for exclusive area %1 but runnable %2 has been mapped to the preemptive task %3. This is not allowed.";
                case 1481: return "The implementation mechanism 'NON_PREEMPTIVE_TASK' has been specified for exclusive area %1 but runnable %2 has not been mapped to a task. This is not allowed.";
                case 1482: return "Limitation: Calibration method 'single pointered' and 'double pointered' currently not supported.";
                case 1483: return "Found invalid scaling of the data type %1. Floating point data types with scaling not supported.";
                // Besides %1, this literal contains %[length].[layout] and %g. These are part of
                // the wording, not numbered markers like %1, and they are returned as written.
                case 1484: return "The 'display format' property of scaling %1 is not compliant with the ASAP2 specification %[length].[layout]. The display format was replaced by '%g' for the ASAP2 file export.";
				case 1485: return "Found different runnable symbol names of the multiply instantiated components %1 and %2. This is not allowed.";
				// This text is a longer explanation with a single marker, the runnable name.
				// Everything after the first sentence is fixed advice.
				case 1486: return "Runnable %1 uses at least one implicit data access, but the execution context of the runnable could not be determined. Make sure that the runnable will be called directly or indirectly from a task.";
				case 1487: return "The A2L name for element %1 is not unique, because the name conflicts with the A2L name of element %2. The A2L name was expanded, but an A2L file cannot be exported.";
                case 1488: return "Found invalid scaling %1. Open or infinite limits are not supported due to a current limitation.";
                case 1489: return "Found invalid element connection. The connection of element %1 and element %2 is invalid.";
                case 1490: return "Limitation: Scaling %1 is currently not supported.";
                case 1491: return "Physical to internal conversion is not specified for scaling %1.";
                case 1492: return "Generating RTE API '%1' related to port %2 failed. Check the error messages above for further details.";
                // This text is the three-marker counterpart of 1398: element, internal value and
                // type range. It has no conversion or physical value.
                case 1493: return "Found invalid init value of element %1. The internal init value %2 is not covered by the range of the associated data type (%3).";
				// Like 1432, this text links a disabled feature to the SD_RTE_FULL license. The
				// Options constructor sets RteMemoryMappingEnabled to false by default.
				case 1494: return "Memory mapping disabled. The memory mapping feature of the RTE Code Generator requires the license 'SD_RTE_FULL'.";
                // This text states the opposite of 1347: the server runnable's task must have a
                // lower priority rather than a higher one. It uses the same four markers in the
                // same roles, with server task, server runnable, client task and client runnable
                // in that order.
                case 1495: return "The task %1 of the server runnable %2 must have a lower priority than the task %3 of the client runnable %4.";


				// default case
                default: return "Unspecified message " + messageCode;
            }
		}
		#endregion
	}
}
