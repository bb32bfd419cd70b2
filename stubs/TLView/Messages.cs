// Stand-in for torneTec.SystemDesk.Components.TLView.ExportedTypes.Messages and torneTec.SystemDesk.Components.TLView.Exceptions:
// the messages that the C code generator reports through its submit callback, and the exception it throws.
using System;
using System.Collections.Generic;

namespace torneTec.SystemDesk.Components.TLView.ExportedTypes.Messages
{
    public enum Severity { Information, Warning, Error }

    public enum ParameterType { ObjectReference, ConstantValue }

    /// <summary>What the submit callback returns.</summary>
    public interface IMessage { }

    /// <summary>A message parameter: a constant value, or a reference to an object with its encoded link.</summary>
    public class MessageParameter
    {
        public MessageParameter(ParameterType parameterType, object value, string linkInfo = null) { ParameterType = parameterType; Value = value; LinkInfo = linkInfo; }
        public ParameterType ParameterType { get; }
        /// <summary>The constant, or the referenced object.</summary>
        public object Value { get; }
        /// <summary>The link of an ObjectReference parameter, as the encode-link callback made it.</summary>
        public string LinkInfo { get; }
    }

    /// <summary>A numbered message; its text is looked up by MessageCode, and %1, %2, … take the parameters in order.</summary>
    public class BaseMessage : IMessage
    {
        public BaseMessage(int messageCode, Severity severity, params MessageParameter[] parameters) { MessageCode = messageCode; Severity = severity; Parameters = parameters; }
        public int MessageCode { get; }
        public Severity Severity { get; }
        public IEnumerable<MessageParameter> Parameters { get; }
    }
}

namespace torneTec.SystemDesk.Components.TLView.Exceptions
{
    /// <summary>Thrown by the C code generator when it cannot translate the view.</summary>
    public class TlViewException : Exception
    {
        public TlViewException(string message) : base(message) { }
    }
}
