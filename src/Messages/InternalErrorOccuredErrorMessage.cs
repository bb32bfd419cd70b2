/*
 * Each class here is one fixed diagnostic. Its constructors pass the severity to the base, set a
 * numeric code in the 7400 to 7478 range and a template with numbered %n markers, add the marker
 * values in marker order, and call Prepare, so MessageText is final when construction ends. Every
 * class has a pair of constructors that build the same text; the one taking a DDObject also stores
 * that object for the later conversion to Message. A built message is only delivered once Submit
 * is called on it.
 */
using System.Collections.Generic;
using torneTec.TargetLink.DDAPI;

namespace torneTec.TargetLink.RteCodeGenerator.Messages
{
    /// <summary>
    /// INTERNAL ERROR OCCURED
    /// </summary>
    class InternalErrorOccuredErrorMessage : BaseMessage
    {
        /// <summary>
        /// The errorcode is always shown; the context is added only when tracing is on, so with
        /// tracing off the context argument is dropped.
        /// </summary>
        internal InternalErrorOccuredErrorMessage(string errorcode, string context)
            : base(Severity.Error)
        {
            this.MessageCode = 7400;
            this.MessageText = "Internal error '%1' occurred. Contact torneTec Support. (support.tl@vendor.example)";
            this.AddParameter(errorcode);

            // The trace option is read once, here, so the text is fixed when the message is built.
            if (Options.GetOptions().Trace)
            {
                // The appended marker matches the second parameter added next; e.g. errorcode
                // IE025 and context X end the text with the quoted 'IE025' sentence followed
                // directly by "Context: X".
                this.MessageText += "Context: %2";
                this.AddParameter(context);
            }

            // With tracing off the list holds one value, so only %1 is replaced and string.Format
            // gets a single argument.
            this.Prepare();
        }

        /// <summary>
        /// Builds the same text as the constructor above; only the stored DDObject differs.
        /// </summary>
        internal InternalErrorOccuredErrorMessage(DDObject dsddObject, string errorcode, string context)
            : base(Severity.Error, dsddObject)
        {
            this.MessageCode = 7400;
            this.MessageText = "Internal error '%1' occurred. Contact torneTec Support. (support.tl@vendor.example)";
            this.AddParameter(errorcode);

            if (Options.GetOptions().Trace)
            {
                this.MessageText += "Context: %2";
                this.AddParameter(context);
            }

            this.Prepare();
        }

    }

    /// <summary>
    /// LICENSE ERROR MESSAGE
    /// </summary>
    class LicenseErrorMessage : BaseMessage
    {
        /// <summary>
        /// No parameters are added, so Prepare's loop runs zero times and string.Format gets an
        /// empty array; the template has no braces or markers, so the text comes out as written.
        /// </summary>
        internal LicenseErrorMessage()
            : base(Severity.Error)
        {
            this.MessageCode = 7410;
            this.MessageText = "An error occurred in checking the TargetLink AUTOSAR license. The import or export was aborted.";

            this.Prepare();
        }

        /// <summary>
        /// Same text as above, with the DDObject kept on the base.
        /// </summary>
        internal LicenseErrorMessage(DDObject dsddObject)
            : base(Severity.Error, dsddObject)
        {
            this.MessageCode = 7410;
            this.MessageText = "An error occurred in checking the TargetLink AUTOSAR license. The import or export was aborted.";

            this.Prepare();
        }
    }
    /// <summary>
    /// LICENSE EXPIRED ERROR MESSAGE
    /// </summary>
    class LicenseExpiredErrorMessage : BaseMessage
    {
        /// <summary>
        /// The date is a plain string inserted as given: nothing here parses or formats it, so the
        /// shown form is whatever the caller passed.
        /// </summary>
        internal LicenseExpiredErrorMessage(string date)
            : base(Severity.Error)
        {
            this.MessageCode = 7411;
            this.MessageText = "The TargetLink AUTOSAR license expired on '%1'. The import or export was aborted.";
            this.AddParameter(date);

            this.Prepare();
        }

        /// <summary>
        /// Same code and text as above, with the DDObject attached.
        /// </summary>
        internal LicenseExpiredErrorMessage(DDObject dsddObject, string date)
            : base(Severity.Error, dsddObject)
        {
            this.MessageCode = 7411;
            this.MessageText = "The TargetLink AUTOSAR license expired on '%1'. The import or export was aborted.";
            this.AddParameter(date);

            this.Prepare();
        }
    }

    /// <summary>
    /// DATA DICTIONARY NOT FOUND ERROR MESSAGE
    /// </summary>
    class DataDictionaryNotFoundErrorMessage : BaseMessage
    {
        /// <summary>
        /// Example: name "DD0" gives "Could not find the Data Dictionary with name 'DD0'."
        /// </summary>
        internal DataDictionaryNotFoundErrorMessage(string dataDictionaryName)
            : base(Severity.Error)
        {
            this.MessageCode = 7455;
            this.MessageText = "Could not find the Data Dictionary with name '%1'.";
            this.AddParameter(dataDictionaryName);

            this.Prepare();
        }

        internal DataDictionaryNotFoundErrorMessage(DDObject dsddObject, string dataDictionaryName)
            : base(Severity.Error, dsddObject)
        {
            this.MessageCode = 7455;
            this.MessageText = "Could not find the Data Dictionary with name '%1'.";
            this.AddParameter(dataDictionaryName);

            this.Prepare();
        }
    }

    /// <summary>
    /// DATA DICTIONARY NOT CONNECTED ERROR MESSAGE
    /// </summary>
    class DataDictionaryNotConnectedErrorMessage : BaseMessage
    {
        /// <summary>
        /// Same shape as the not-found message but with code 7466 and the connect wording, e.g.
        /// "DD0" gives "Could not connect to Data Dictionary with name 'DD0'."
        /// </summary>
        internal DataDictionaryNotConnectedErrorMessage(string dataDictionaryName)
            : base(Severity.Error)
        {
            this.MessageCode = 7466;
            this.MessageText = "Could not connect to Data Dictionary with name '%1'.";
            this.AddParameter(dataDictionaryName);

            this.Prepare();
        }

        internal DataDictionaryNotConnectedErrorMessage(DDObject dsddObject, string dataDictionaryName)
            : base(Severity.Error, dsddObject)
        {
            this.MessageCode = 7466;
            this.MessageText = "Could not connect to Data Dictionary with name '%1'.";
            this.AddParameter(dataDictionaryName);

            this.Prepare();
        }
    }

    /// <summary>
    /// INNER GENERAL RTE CODE GENERATION WARNING
    /// </summary>
    class InnerGeneralRteCodeGenerationWarning : BaseMessage
    {
        /// <summary>
        /// messageCode fills the brackets and messageText follows the colon: "R12" and "no port"
        /// give "Internal RTE warning [R12]: no port". The values are inserted by string.Format
        /// after marker replacement, so a % sign or brace inside them appears literally.
        /// </summary>
        internal InnerGeneralRteCodeGenerationWarning(string messageCode, string messageText)
            : base(Severity.Warning)
        {
            this.MessageCode = 7467;
            this.MessageText = "Internal RTE warning [%1]: %2";
            this.AddParameter(messageCode);
            this.AddParameter(messageText);

            this.Prepare();
        }

        /// <summary>
        /// Same text as above, with the DDObject attached.
        /// </summary>
        internal InnerGeneralRteCodeGenerationWarning(DDObject dsddObject, string messageCode, string messageText)
            : base(Severity.Warning, dsddObject)
        {
            this.MessageCode = 7467;
            this.MessageText = "Internal RTE warning [%1]: %2";
            this.AddParameter(messageCode);
            this.AddParameter(messageText);

            this.Prepare();
        }
    }

    /// <summary>
    /// INNER GENERAL RTE CODE GENERATION ERROR
    /// </summary>
    class InnerGeneralRteCodeGenerationError : BaseMessage
    {
        /// <summary>
        /// Mirrors the warning above with code 7468 and Error severity, which the conversion to
        /// Message turns into the error type and error title.
        /// </summary>
        internal InnerGeneralRteCodeGenerationError(string messageCode, string messageText)
            : base(Severity.Error)
        {
            this.MessageCode = 7468;
            this.MessageText = "Internal RTE error [%1]: %2";
            this.AddParameter(messageCode);
            this.AddParameter(messageText);

            this.Prepare();
        }

        internal InnerGeneralRteCodeGenerationError(DDObject dsddObject, string messageCode, string messageText)
            : base(Severity.Error, dsddObject)
        {
            this.MessageCode = 7468;
            this.MessageText = "Internal RTE error [%1]: %2";
            this.AddParameter(messageCode);
            this.AddParameter(messageText);

            this.Prepare();
        }
    }

    /// <summary>
    /// UNREDEFINED RTE BASE TYPE ADDED INFORMATION
    /// </summary>
    class UnredefinedRteBaseTypeAddedInformationMessage : BaseMessage
    {
        /// <summary>
        /// Information severity becomes the note type in the conversion. Example: "uint8" and
        /// "Rte_Type.h" give "Base type 'uint8' was added to file 'Rte_Type.h', because no user
        /// data type with the same name was found."
        /// </summary>
        internal UnredefinedRteBaseTypeAddedInformationMessage(string baseTypeName, string fileName)
            : base(Severity.Information)
        {
            this.MessageCode = 7469;
            this.MessageText = "Base type '%1' was added to file '%2', because no user data type with the same name was found.";
            this.AddParameter(baseTypeName);
            this.AddParameter(fileName);

            this.Prepare();
        }

        internal UnredefinedRteBaseTypeAddedInformationMessage(DDObject dsddObject, string baseTypeName, string fileName)
            : base(Severity.Information, dsddObject)
        {
            this.MessageCode = 7469;
            this.MessageText = "Base type '%1' was added to file '%2', because no user data type with the same name was found.";
            this.AddParameter(baseTypeName);
            this.AddParameter(fileName);

            this.Prepare();
        }
    }

    /// <summary>
    /// INCONSISTENT PROPERTY ERROR
    /// </summary>
    class InconsistentPropertyErrorMessage : BaseMessage
    {
        /// <summary>
        /// AddParameter order fixes the markers, typeNameFirst as %1 through valueSecond as %8.
        /// Example: Port, P1, Width, 4, Signal, S1, Width, 8 give "The value '4' of the Width
        /// property of Port 'P1' does not match the value '8' of the Width property of Signal
        /// 'S1'."
        /// </summary>
        internal InconsistentPropertyErrorMessage(string typeNameFirst, string objectNameFirst, string propertyNameFirst, string valueFirst,
                                                    string typeNameSecond, string objectNameSecond, string propertyNameSecond, string valueSecond)
            : base(Severity.Error)
        {
            this.MessageCode = 7470;
            // Markers appear out of order in the text; Prepare replaces each %n by {n-1} on its
            // own, so %8 becomes {7} wherever it stands.
            this.MessageText = "The value '%4' of the %3 property of %1 '%2' does not match the value '%8' of the %7 property of %5 '%6'.";
            this.AddParameter(typeNameFirst);
            this.AddParameter(objectNameFirst);
            this.AddParameter(propertyNameFirst);
            this.AddParameter(valueFirst);
            this.AddParameter(typeNameSecond);
            this.AddParameter(objectNameSecond);
            this.AddParameter(propertyNameSecond);
            this.AddParameter(valueSecond);

            this.Prepare();
        }

        /// <summary>
        /// Same eight values and text as above, with the DDObject attached.
        /// </summary>
        internal InconsistentPropertyErrorMessage(DDObject dsddObject, string typeNameFirst, string objectNameFirst, string propertyNameFirst, string valueFirst,
                                                    string typeNameSecond, string objectNameSecond, string propertyNameSecond, string valueSecond)
            : base(Severity.Error, dsddObject)
        {
            this.MessageCode = 7470;
            this.MessageText = "The value '%4' of the %3 property of %1 '%2' does not match the value '%8' of the %7 property of %5 '%6'.";
            this.AddParameter(typeNameFirst);
            this.AddParameter(objectNameFirst);
            this.AddParameter(propertyNameFirst);
            this.AddParameter(valueFirst);
            this.AddParameter(typeNameSecond);
            this.AddParameter(objectNameSecond);
            this.AddParameter(propertyNameSecond);
            this.AddParameter(valueSecond);

            this.Prepare();
        }
    }

    /// <summary>
    /// MISSIN PROPERTY ERROR
    /// </summary>
    class MissingPropertyErrorMessage : BaseMessage
    {
        /// <summary>
        /// Seven values: the requirer's type, name, property and value as %1 to %4, then the
        /// required object's type, name and property as %5 to %7, with no value for the required
        /// side.
        /// </summary>
        internal MissingPropertyErrorMessage(string typeNameRequirer, string objectNameRequirer, string propertyNameRequirer, string valueRequirer,
                                                    string typeNameRequired, string objectNameRequired, string propertyNameRequired)
            : base(Severity.Error)
        {
            this.MessageCode = 7471;
            // The required side (%5 to %7) is named first in the text and the requirer second.
            this.MessageText = "The required %7 property of %5 '%6' is not specified. The value '%4' of the %3 property of %1 '%2' requires this setting.";
            this.AddParameter(typeNameRequirer);
            this.AddParameter(objectNameRequirer);
            this.AddParameter(propertyNameRequirer);
            this.AddParameter(valueRequirer);
            this.AddParameter(typeNameRequired);
            this.AddParameter(objectNameRequired);
            this.AddParameter(propertyNameRequired);

            this.Prepare();
        }


        /// <summary>
        /// Same seven values and text as above, with the DDObject attached.
        /// </summary>
        internal MissingPropertyErrorMessage(DDObject dsddObject, string typeNameRequirer, string objectNameRequirer, string propertyNameRequirer, string valueRequirer,
                                                    string typeNameRequired, string objectNameRequired, string propertyNameRequired)
            : base(Severity.Error, dsddObject)
        {
            this.MessageCode = 7471;
            this.MessageText = "The required %7 property of %5 '%6' is not specified. The value '%4' of the %3 property of %1 '%2' requires this setting.";
            this.AddParameter(typeNameRequirer);
            this.AddParameter(objectNameRequirer);
            this.AddParameter(propertyNameRequirer);
            this.AddParameter(valueRequirer);
            this.AddParameter(typeNameRequired);
            this.AddParameter(objectNameRequired);
            this.AddParameter(propertyNameRequired);

            this.Prepare();
        }
    }
    /// <summary>
    /// MISSING PROPERTIES FOR DATA RECEIVER COM SPEC ERROR
    /// </summary>
    class MissingPropertiesForDataReceiverComSpecErrorMessage : BaseMessage
    {
        /// <summary>
        /// Only the DataReceiverComSpec name is a parameter; the three property names are fixed
        /// text.
        /// </summary>
        internal MissingPropertiesForDataReceiverComSpecErrorMessage(string objectNameRequired)
            : base(Severity.Error)
        {
            this.MessageCode = 7472;
            this.MessageText = "Properties AliveTimeout, EnableNeverReceived or HandleInvalid for DataReceiverComSpec '%1' are not set. At least one of these properties must be set.";
            this.AddParameter(objectNameRequired);

            this.Prepare();
        }

        internal MissingPropertiesForDataReceiverComSpecErrorMessage(DDObject dsddObject, string objectNameRequired)
            : base(Severity.Error, dsddObject)
        {
            this.MessageCode = 7472;
            this.MessageText = "Properties AliveTimeout, EnableNeverReceived or HandleInvalid for DataReceiverComSpec '%1' are not set. At least one of these properties must be set.";
            this.AddParameter(objectNameRequired);

            this.Prepare();
        }
    }

    /// <summary>
    /// TYPEDEF COMPONENTS CONTAINS WIDTH ERROR
    /// </summary>
    class TypedefComponentsContainsWidthErrorMessage : BaseMessage
    {
        /// <summary>
        /// Example: typedef T, component c and referenced typedef U give "Subcomponent 'c' of
        /// typedef 'T' contains a width property that does not match the specified width in the
        /// AutosarArrayWidth property of the referenced typedef 'U'."
        /// </summary>
        internal TypedefComponentsContainsWidthErrorMessage(string typedefName, string componentName, string componentTypedefName)
            : base(Severity.Error)
        {
            this.MessageCode = 7473;
            this.MessageText = "Subcomponent '%2' of typedef '%1' contains a width property that does not match the specified width in the AutosarArrayWidth property of the referenced typedef '%3'.";
            this.AddParameter(typedefName);
            this.AddParameter(componentName);
            this.AddParameter(componentTypedefName);

            this.Prepare();
        }

        /// <summary>
        /// Same text as above, with the DDObject attached.
        /// </summary>
        internal TypedefComponentsContainsWidthErrorMessage(DDObject dsddObject, string typedefName, string componentName, string componentTypedefName)
            : base(Severity.Error, dsddObject)
        {
            this.MessageCode = 7473;
            this.MessageText = "Subcomponent '%2' of typedef '%1' contains a width property that does not match the specified width in the AutosarArrayWidth property of the referenced typedef '%3'.";
            this.AddParameter(typedefName);
            this.AddParameter(componentName);
            this.AddParameter(componentTypedefName);

            this.Prepare();
        }
    }

    /// <summary>
    /// RTECALLMACROSUBFUNCTION MISSING
    /// </summary>
    class RteCallMacroSubfunctionMssingErrorMessage : BaseMessage
    {
        /// <summary>
        /// One parameter, the SynchronousServerCallPoint name, quoted as %1.
        /// </summary>
        internal RteCallMacroSubfunctionMssingErrorMessage(string synchronousServerCallPointName)
            : base(Severity.Error)
        {
            this.MessageCode = 7474;
            this.MessageText = "The SynchronousServerCallPoint '%1' requires at least one subfunction in the function instance which is referenced in the property RteCallMacroFunctionInstanceRef.";
            this.AddParameter(synchronousServerCallPointName);

            this.Prepare();
        }

        internal RteCallMacroSubfunctionMssingErrorMessage(DDObject dsddObject, string synchronousServerCallPointName)
            : base(Severity.Error, dsddObject)
        {
            this.MessageCode = 7474;
            this.MessageText = "The SynchronousServerCallPoint '%1' requires at least one subfunction in the function instance which is referenced in the property RteCallMacroFunctionInstanceRef.";
            this.AddParameter(synchronousServerCallPointName);

            this.Prepare();
        }
    }

    /// <summary>
    /// TASK NAME MISSING
    /// </summary>
    class TaskNameMissingWarningMessage : BaseMessage
    {
        /// <summary>
        /// missingProperty is shown in parentheses after the runnable name, e.g. "Run1" and
        /// "TaskRef" give "Could not find the name of the task for runnable 'Run1' (TaskRef)."
        /// </summary>
        internal TaskNameMissingWarningMessage(string runnableName, string missingProperty)
            : base(Severity.Warning)
        {
            this.MessageCode = 7475;
            this.MessageText = "Could not find the name of the task for runnable '%1' (%2).";
            this.AddParameter(runnableName);
            this.AddParameter(missingProperty);

            this.Prepare();
        }

        internal TaskNameMissingWarningMessage(DDObject dsddObject, string runnableName, string missingProperty)
            : base(Severity.Warning, dsddObject)
        {
            this.MessageCode = 7475;
            this.MessageText = "Could not find the name of the task for runnable '%1' (%2).";
            this.AddParameter(runnableName);
            this.AddParameter(missingProperty);

            this.Prepare();
        }
    }

    /// <summary>
    /// OPERATION ARGUMENT APPLICATION ERROR MISSING
    /// </summary>
    class OperationArgumentApplicationErrorMissingErrorMessage : BaseMessage
    {
        /// <summary>
        /// The operation name is the only parameter; the PossibleErrorRef property name is fixed
        /// text.
        /// </summary>
        internal OperationArgumentApplicationErrorMissingErrorMessage(string operationName)
            : base(Severity.Error)
        {
            this.MessageCode = 7476;
            this.MessageText = "Could not find a reference to an application error in the PossibleErrorRef property at operation '%1'.";
            this.AddParameter(operationName);

            this.Prepare();
        }

        internal OperationArgumentApplicationErrorMissingErrorMessage(DDObject dsddObject, string operationName)
            : base(Severity.Error, dsddObject)
        {
            this.MessageCode = 7476;
            this.MessageText = "Could not find a reference to an application error in the PossibleErrorRef property at operation '%1'.";
            this.AddParameter(operationName);

            this.Prepare();
        }
    }

    /// <summary>
    /// OPERATION ARGUMENT APPLICATION ERROR INVALID
    /// </summary>
    class OperationArgumentApplicationErrorInvalidErrorMessage : BaseMessage
    {
        /// <summary>
        /// errorCode arrives as a string and is shown verbatim; the range 0 to 63 is only stated in
        /// the text, and nothing here checks it.
        /// </summary>
        internal OperationArgumentApplicationErrorInvalidErrorMessage(string applicationErrorName, string errorCode)
            : base(Severity.Error)
        {
            this.MessageCode = 7477;
            this.MessageText = "Application error '%1' has an invalid value '%2' in the ErrorCode property. The value must be between 0 and 63.";
            this.AddParameter(applicationErrorName);
            this.AddParameter(errorCode);

            this.Prepare();
        }

        internal OperationArgumentApplicationErrorInvalidErrorMessage(DDObject dsddObject, string applicationErrorName, string errorCode)
            : base(Severity.Error, dsddObject)
        {
            this.MessageCode = 7477;
            this.MessageText = "Application error '%1' has an invalid value '%2' in the ErrorCode property. The value must be between 0 and 63.";
            this.AddParameter(applicationErrorName);
            this.AddParameter(errorCode);

            this.Prepare();
        }
    }

    /// <summary>
    /// MODESWITCHINTERFACE HAS IDENTICAL MODEDECLARATIONGROUPS
    /// </summary>
    class ModeSwitchInterfaceIdenticalModeDeclarationGroupsErrorMessage : BaseMessage
    {
        /// <summary>
        /// Four paths: the interface as %1, the two ModeElements as %2 and %3, and the shared
        /// ModeDeclarationGroup as %4. In the text %4 comes before %3, which works because each
        /// marker is replaced by its own index.
        /// </summary>
        internal ModeSwitchInterfaceIdenticalModeDeclarationGroupsErrorMessage(string modeSwitchInterfacePath, string modeElementPathPrimary, string modeElementPathSecondary, string modeDeclarationGroupPath)
            : base(Severity.Error)
        {
            this.MessageCode = 7478;
            this.MessageText = "The ModeSwitchInterface object's %1 ModeElement child object %2 references the same ModeDeclarationGroup object %4 as ModeElement object %3. Each ModeElement object of a ModeSwitchInterface object must reference a different ModeDeclarationGroup object.";
            this.AddParameter(modeSwitchInterfacePath);
            this.AddParameter(modeElementPathPrimary);
            this.AddParameter(modeElementPathSecondary);
            this.AddParameter(modeDeclarationGroupPath);

            this.Prepare();
        }

        /// <summary>
        /// Same four paths and text as above, with the DDObject attached.
        /// </summary>
        internal ModeSwitchInterfaceIdenticalModeDeclarationGroupsErrorMessage(DDObject dsddObject, string modeSwitchInterfacePath, string modeElementPathPrimary, string modeElementPathSecondary, string modeDeclarationGroupPath)
            : base(Severity.Error, dsddObject)
        {
            this.MessageCode = 7478;
            this.MessageText = "The ModeSwitchInterface object's %1 ModeElement child object %2 references the same ModeDeclarationGroup object %4 as ModeElement object %3. Each ModeElement object of a ModeSwitchInterface object must reference a different ModeDeclarationGroup object.";
            this.AddParameter(modeSwitchInterfacePath);
            this.AddParameter(modeElementPathPrimary);
            this.AddParameter(modeElementPathSecondary);
            this.AddParameter(modeDeclarationGroupPath);

            this.Prepare();
        }
    }
}
