/*
 * Holds the SMTP settings that PMPEmail.SendEmail reads: the on/off switch, server, port,
 * credentials, sender address and TLS choice.
 */
using System;

namespace PrintManager.Email
{
    public class EmailSettings
    {
        public Int32 Id { get; set; }

        public Boolean Enabled { get; set; }
        public String Server { get; set; }
        public Int32 Port { get; set; }
        public String UserName { get; set; }
        public String Password { get; set; }
        public String FromAddress { get; set; }
        public Common.EmailTLSOption Tls { get; set; }
    }
}
