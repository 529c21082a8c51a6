using System;

namespace PrintManager
{
    /// <summary>
    /// A failure of the library with a message for the log and, optionally, a shorter one that can
    /// be shown to the user. Sender is the object that raised it, when there is one.
    /// </summary>
    public class PMException : Exception
    {
        public object Sender { get; }
        public string UserMessage { get; }

        public PMException(object sender, string message) : this(sender, message, message, null)
        {
        }

        public PMException(object sender, string message, string userMessage, Exception inner) : base(message, inner)
        {
            Sender = sender;
            UserMessage = userMessage;
        }
    }
}
