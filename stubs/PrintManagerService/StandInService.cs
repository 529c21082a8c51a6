// STAND-IN for the product's Windows service (its admin IPC channel), NOT the real thing.
// Listens on a named pipe the way PrintManager.IPC.PMP_Interprocess_Client calls (one length-prefixed
// UTF-8 string each way per connection), keeps each request it reads and answers with the reply
// shape the client reads for its call type. Nothing is looked up: every value is computed from the request.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Pipes;
using System.Text;
using System.Threading;
using System.Xml.Linq;

namespace PrintManagerServiceStandIn
{
    public class StandInService : IDisposable
    {
        public const string DefaultPipeName = "PrintManager.AdminAPI";

        private readonly string pipeName;
        private readonly Action<string> log;
        private volatile bool stopping;

        /// <summary>
        /// The requests read so far, in order.
        /// </summary>
        public List<string> Received { get; } = new List<string>();

        private StandInService(string pipeName, Action<string> log)
        {
            this.pipeName = pipeName;
            this.log = log ?? (s => { });
        }

        /// <summary>
        /// Starts listening on a background thread; the pipe exists when this returns.
        /// </summary>
        public static StandInService Start(string pipeName = DefaultPipeName, Action<string> log = null)
        {
            var service = new StandInService(pipeName, log);
            var first = service.NewPipe();
            new Thread(() => service.Listen(first)) { IsBackground = true }.Start();
            return service;
        }

        private NamedPipeServerStream NewPipe()
        {
            return new NamedPipeServerStream(pipeName, PipeDirection.InOut, NamedPipeServerStream.MaxAllowedServerInstances);
        }

        private void Listen(NamedPipeServerStream pipe)
        {
            while (true)
            {
                pipe.WaitForConnection();
                if (stopping)
                {
                    pipe.Dispose();
                    return;
                }
                // The next instance listens before this one is served: under mono a connection
                // made while no instance listens is reset.
                var connected = pipe;
                pipe = NewPipe();
                ThreadPool.QueueUserWorkItem(_ => Serve(connected));
            }
        }

        private void Serve(NamedPipeServerStream pipe)
        {
            using (pipe)
            {
                try
                {
                    string request = new BinaryReader(pipe, Encoding.UTF8).ReadString();
                    lock (Received)
                    {
                        Received.Add(request);
                    }
                    log("<- " + request);
                    string reply = Answer(request);
                    if (reply == null)
                    {
                        log("-> (no reply: unknown request)");
                        return;
                    }
                    log("-> " + reply);
                    var writer = new BinaryWriter(pipe, Encoding.UTF8);
                    writer.Write(reply);
                    writer.Flush();
                }
                catch (Exception ex)
                {
                    log("!! " + ex.Message);
                }
            }
        }

        /// <summary>
        /// The reply for one request, or null for a request it does not know (the connection is
        /// then closed without a reply).
        /// Ids for names are the sum of the name's character codes; an empty name is not found.
        /// </summary>
        public static string Answer(string request)
        {
            XElement call;
            try
            {
                call = XElement.Parse(request);
            }
            catch (System.Xml.XmlException)
            {
                return null;
            }
            if (call.Name != "ServiceCall")
            {
                return null;
            }

            XElement reply;
            switch ((string)call.Attribute("Type"))
            {
                case "Status":
                    reply = new XElement("ServiceStatus",
                        new XElement("Reachable", "true"),
                        new XElement("HasConnectivity", "1"),
                        new XElement("Version", typeof(StandInService).Assembly.GetName().Version.ToString()));
                    break;
                case "HandleHeldJob":
                    // ReleaseJobResult: Success 0, NotInQueue 1, UnknownError 5; Action is JobState Printed 1 or Deleted 2.
                    string action = Text(call, "Action");
                    reply = new XElement("HeldJobResult",
                        new XElement("Result", action != "1" && action != "2" ? 5 : Number(call, "JobLogID") > 0 ? 0 : 1));
                    break;
                case "ProcessWebPrint":
                    // PrintError: Success 0, MissingOrUnknownUserID 11.
                    reply = new XElement("WebPrintResult",
                        new XElement("Error", Number(call, "UserID") > 0 ? 0 : 11));
                    break;
                case "CommitWebPrint":
                    // WebCommitResult: Success 0, JobNotFound 2.
                    reply = new XElement("WebPrintCommitResult",
                        new XElement("Result", Number(call, "JobLogID") > 0 ? 0 : 2));
                    break;
                case "LogonRequest":
                    // LoginResult: LogonFailure 0, Success 1. A Windows logon needs no password.
                    string userName = Text(call, "UserName");
                    bool success = userName.Length > 0 && (Text(call, "UseWinAuth") == "1" || Text(call, "Password").Length > 0);
                    reply = new XElement("AuthenticationResult",
                        new XElement("Result", success ? 1 : 0),
                        new XElement("UserID", success ? NameId(userName) : 0));
                    break;
                case "LookupUser":
                    int userId = NameId(Text(call, "UserName"));
                    reply = new XElement("LookupUserResult",
                        new XElement("FoundUser", userId > 0 ? 1 : 0),
                        new XElement("UserID", userId));
                    break;
                case "LookupGroupOU":
                    int groupId = NameId(Text(call, "GroupOUName"));
                    reply = new XElement("LookupGroupOUResult",
                        new XElement("Found", groupId > 0 ? 1 : 0),
                        new XElement("GroupOUID", groupId));
                    break;
                case "PaymentReciept":
                    // SendResult: Success 0, Failed 1.
                    string email = Text(call, "Email");
                    reply = email.Contains("@")
                        ? new XElement("PaymentRecieptResponse", new XElement("Result", 0))
                        : new XElement("PaymentRecieptResponse", new XElement("Result", 1), new XElement("ErrorMessage", "Not an e-mail address: " + email));
                    break;
                default:
                    return null;
            }
            return reply.ToString(SaveOptions.DisableFormatting);
        }

        private static string Text(XElement call, string name)
        {
            return (string)call.Element(name) ?? "";
        }

        private static int Number(XElement call, string name)
        {
            int value;
            return int.TryParse(Text(call, name), out value) ? value : 0;
        }

        private static int NameId(string name)
        {
            int id = 0;
            foreach (char c in name)
            {
                id += c;
            }
            return id;
        }

        /// <summary>
        /// Stops listening: a last connection of its own wakes the waiting pipe.
        /// </summary>
        public void Dispose()
        {
            stopping = true;
            try
            {
                using (var wake = new NamedPipeClientStream(".", pipeName, PipeDirection.InOut))
                {
                    wake.Connect(1000);
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
