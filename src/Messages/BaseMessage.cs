/*
 * Base for diagnostics: a subclass constructor sets code, template text and parameters and calls
 * Prepare to fill them in. Submit then forwards the message to the message server. The implicit
 * conversion turns it into a Message with a title chosen by severity and, when a DDObject is
 * attached, that object's name and handle.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;
using torneTec.TargetLink.DDAPI;
using System.Diagnostics;
using System;

namespace torneTec.TargetLink.RteCodeGenerator.Messages
{
    abstract class BaseMessage
    {
        /// <summary>
        /// Values in insertion order: the first value replaces %1, the second %2, and so on.
        /// </summary>
        private List<string> paramList = new List<string>();

        internal string MessageText { get; set; }
        internal string Title { get; set; }
        internal ushort MessageCode { get; set; }
        internal Severity Severity { get; set; }
        internal DDObject Object { get; set; }

        internal BaseMessage(Severity severity)
        {
            this.Severity = severity;
        }

        internal BaseMessage(Severity severity, DDObject obj)
        {  
            this.Severity = severity;
            this.Object = obj;
        }

        protected void AddParameter(string parameterValue)
        {
            paramList.Add(parameterValue);
        }

        /// <summary>
        /// Turns the numbered %n markers into {n-1} format items, then formats the text. For
        /// example, "%1 and %2" with two parameters becomes "{0} and {1}". A marker followed by a
        /// digit is another marker, so %1 does not hit the start of %10.
        /// </summary>
        protected void Prepare()
        {
            string text = this.MessageText;
            int i = 0;

            foreach (string param in paramList)
            {
                text = Regex.Replace(text, "%" + (i + 1).ToString(CultureInfo.InvariantCulture) + "(?![0-9])", "{" + i.ToString(CultureInfo.InvariantCulture) + "}");
                i++;
            }

            this.MessageText = string.Format(CultureInfo.InvariantCulture, text, paramList.ToArray());
        }

        /// <summary>
        /// Shared by all instances; it is filled only while a debugger is attached and is never
        /// cleared here.
        /// </summary>
        private static List<BaseMessage> messagesList = new List<BaseMessage>();

        public static List<BaseMessage> MessagesList
        {
            get { return messagesList; }
        }
        /// <summary>
        /// Forwarding happens whether or not a debugger is attached; the list entry is an extra
        /// step.
        /// </summary>
        internal void Submit()
        {
            if (Debugger.IsAttached)
                MessagesList.Add(this);

            torneTec.TargetLink.RteCodeGenerator.Messages.MessageServer.Service.ForwardMessage(this);
        }

        public static implicit operator Message(BaseMessage msg1)
        {
            Message msg = new Message();

            // A severity other than these three leaves type and title at the Message defaults.
            switch (msg1.Severity)
            {
                case Severity.Error:
                    msg.type = SeverityType.error;
                    msg.Title = "RTE Codegenerator Error";
                    break;
                case Severity.Warning:
                    msg.type = SeverityType.warning;
                    msg.Title = "RTE Codegenerator Warning";
                    break;
                case Severity.Information:
                    msg.type = SeverityType.note;
                    msg.Title = "RTE Codegenerator Note";
                    break;
            }

            msg.MessageText = msg1.MessageText;
            // The code goes out as a decimal string, e.g. 7470 becomes "7470".
            msg.number = msg1.MessageCode.ToString();

            // Without an attached DDObject the object fields stay unset, so the message refers to
            // no object.
            if (msg1.Object != null)
            {
                msg.objectName = msg1.Object.Name;
                msg.objectHandle = msg1.Object.Handle.ToString();
                msg.objectKind = ObjectKind.DDObject;
            }
            // source of this message
            msg.module = "RTE CodeGenerator";

            return msg;
        }

    }
}
