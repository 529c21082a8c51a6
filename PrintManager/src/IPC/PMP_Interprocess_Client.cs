using System;
using System.IO;
using System.IO.Pipes;
using System.Text;

namespace PrintManager.IPC
{
    /// <summary>
    /// The admin channel to the local service: a named pipe on the given server ("." is this
    /// machine). Each message, request and reply, travels as one length-prefixed UTF-8 string
    /// (BinaryWriter.Write(string)), one request per connection.
    /// </summary>
    public static class PMP_Interprocess_Client
    {
        internal static string PipeName = "PrintManager.AdminAPI";

        /// <summary>
        /// How long to wait for the service to take the connection, in milliseconds.
        /// </summary>
        internal const int ConnectTimeout = 2000;

        /// <summary>
        /// Sends the request and returns the reply text. False when the service cannot be reached
        /// or drops the connection before it replies; xmlReply is then null.
        /// </summary>
        public static bool PMPIPCAdminAPICall(string xmlRequest, out string xmlReply, string serverName)
        {
            xmlReply = null;
            try
            {
                using (NamedPipeClientStream pipe = new NamedPipeClientStream(serverName, PipeName, PipeDirection.InOut))
                {
                    pipe.Connect(ConnectTimeout);
                    BinaryWriter writer = new BinaryWriter(pipe, Encoding.UTF8);
                    writer.Write(xmlRequest);
                    writer.Flush();
                    xmlReply = new BinaryReader(pipe, Encoding.UTF8).ReadString();
                    return true;
                }
            }
            // PlatformNotSupportedException: pipes on another machine are Windows-only.
            catch (Exception ex) when (ex is IOException || ex is TimeoutException || ex is UnauthorizedAccessException || ex is PlatformNotSupportedException)
            {
                return false;
            }
        }
    }
}
