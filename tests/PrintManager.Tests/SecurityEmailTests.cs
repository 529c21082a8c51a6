/*
 * Tests the licence loader, the password hashes and data encryption of PMPSecurityV2, and
 * PMPEmail.SendEmail. Licences are built with XmlSerializer and must be refused whether unsigned
 * or signed with the PM_XML_1 salted hash. Each hash and encryption type is generated and checked
 * back, including the user name or database value it needs. Email tests start a Python SMTP server
 * in a child process on a free loopback port. They send through it and read each received message
 * back as JSON from the server's folder.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Mail;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Xml;
using System.Xml.Serialization;
using Newtonsoft.Json.Linq;
using PrintManager.Common;
using PrintManager.Crypt;
using PrintManager.Email;
using PrintManager.Licensing;
using PrintManager.Net35;
using PrintManager.XML;
using Xunit;

namespace PrintManager.Tests
{
    public class SecurityEmailTests
    {
        #region Licence

        /// <summary>
        /// A licence as the XmlSerializer writes it, unsigned.
        /// </summary>
        private static string LicenceXml()
        {
            var license = new PMPLicense { RunsUntil = "2031-12-31" };
            license.Customer.Company = "Example Company";
            license.Product.Devices = new LicenseCount { Count = 25 };

            var builder = new StringBuilder();
            using (var writer = new StringWriter(builder))
            {
                // Writing through a StringWriter gives the text with a utf-16 declaration, which
                // LoadXml and LoadLicense accept because they read from a string.
                new XmlSerializer(typeof(PMPLicense)).Serialize(writer, license);
            }
            return builder.ToString();
        }

        [Fact]
        public void NoLicenceIsSignedAndOneUnsignedIsRefused()
        {
            // SignXMLDocument returns false with a null output here. LoadLicense gives null rather
            // than throwing for the unsigned text.
            Assert.False(PMPXMLSign.SignXMLDocument(LicenceXml(), "LicenseID", out var signed));
            Assert.Null(signed);
            Assert.Null(PMPLicense.LoadLicense(LicenceXml()));
        }

        /// <summary>
        /// A salted hash made the PM_XML_1 way (no secret) is no Licensed signature.
        /// </summary>
        [Fact]
        public void ALicenceSignedThePmXml1WayIsRefused()
        {
            var doc = new XmlDocument();
            doc.LoadXml(LicenceXml());
            // Dropping the root's attributes removes the namespace declarations the serializer
            // added before the bytes are taken.
            doc.DocumentElement.RemoveAllAttributes();
            // Of the UTF-8 text only ASCII letters and digits are kept, so whitespace, markup and
            // non-ASCII bytes do not enter the hash.
            var relevantBytes = Encoding.UTF8.GetBytes(doc.DocumentElement.OuterXml).Where(b => b < 128 && char.IsLetterOrDigit((char)b)).ToArray();
            // GenerateXMLSignature succeeds with the LicenseID text as its second argument. The
            // resulting Licensed attribute still does not make LoadLicense accept the document.
            Assert.True(new PMPSecurity().GenerateXMLSignature(relevantBytes, doc.DocumentElement["LicenseID"].InnerText, PMPSecurity.PMP_SIGN_TYPE.PM_XML_1, out var signature));
            doc.DocumentElement.SetAttribute("Licensed", signature);

            Assert.Null(PMPLicense.LoadLicense(doc.OuterXml));
        }

        [Theory]
        [InlineData(null)]
        [InlineData("")]
        public void NoLicenceTextGivesNoLicence(string xml)
        {
            // Null and empty text both return null rather than throwing.
            Assert.Null(PMPLicense.LoadLicense(xml));
        }

        [Fact]
        public void ALicenceThatIsNotXmlThrowsAnXmlException()
        {
            // Text that is not XML is not treated as missing: the XmlException reaches the caller.
            Assert.Throws<XmlException>(() => PMPLicense.LoadLicense("Customer=Example Company; Devices=25"));
        }

        #endregion

        #region Password hashes and encryption

        [Theory]
        [InlineData("PMH_L")]
        [InlineData("PMH_1")]
        [InlineData("PMH_1_DBE")]
        public void APasswordHashVerifiesItsPasswordOnly(string typeName)
        {
            // Enum.Parse maps the inline name to the hash type, so one body covers all three
            // types.
            var type = (PMPSecurity.PMP_HASH_TYPE)Enum.Parse(typeof(PMPSecurity.PMP_HASH_TYPE), typeName);

            // The hash is generated with both user and entropy given, so each type has what it
            // needs. It must start with the type's prefix and verify only the exact password, with
            // case counted.
            Assert.True(new PMPSecurityV2().GeneratePasswordHash("S3cret!", out var hash, type, "Alice", "DB-ENTROPY"));

            Assert.StartsWith(PMPSecurity.GetHashTypeString(type), hash);
            Assert.True(new PMPSecurityV2().VerifyPassword(hash, "S3cret!", "Alice", "DB-ENTROPY"));
            Assert.False(new PMPSecurityV2().VerifyPassword(hash, "S3cret?", "Alice", "DB-ENTROPY"));
            Assert.False(new PMPSecurityV2().VerifyPassword(hash, "s3cret!", "Alice", "DB-ENTROPY"));
        }

        [Theory]
        // The legacy hash mixes in the user name, case-insensitively, and needs one.
        [InlineData("PMH_L", "ALICE", "DB-ENTROPY", true)]
        [InlineData("PMH_L", "Bob", "DB-ENTROPY", false)]
        [InlineData("PMH_L", null, "DB-ENTROPY", false)]
        // PMH_1 ignores user and entropy.
        [InlineData("PMH_1", "Bob", null, true)]
        // PMH_1_DBE needs the same entropy (the database's).
        [InlineData("PMH_1_DBE", "Alice", "OTHER-DB", false)]
        [InlineData("PMH_1_DBE", "Alice", null, false)]
        public void APasswordHashIsBoundToWhatItMixesIn(string typeName, string user, string entropy, bool verifies)
        {
            var type = (PMPSecurity.PMP_HASH_TYPE)Enum.Parse(typeof(PMPSecurity.PMP_HASH_TYPE), typeName);

            Assert.True(new PMPSecurityV2().GeneratePasswordHash("S3cret!", out var hash, type, "Alice", "DB-ENTROPY"));

            // Each case generates with the values on the line above and verifies with the case's
            // own user and entropy.
            Assert.Equal(verifies, new PMPSecurityV2().VerifyPassword(hash, "S3cret!", user, entropy));
        }

        [Fact]
        public void AHashWithoutPrefixIsReadAsTheLegacyHash()
        {
            Assert.True(new PMPSecurityV2().GeneratePasswordHash("S3cret!", out var hash, PMPSecurity.PMP_HASH_TYPE.PMH_L, "Alice"));

            // Cutting off the seven characters of the prefix leaves the bare hash, which
            // VerifyPassword still reads as PMH_L.
            Assert.True(new PMPSecurityV2().VerifyPassword(hash.Substring("{PMH_L}".Length), "S3cret!", "alice"));
        }

        [Theory]
        // PMH_L needs the user, PMH_1_DBE the entropy.
        [InlineData("PMH_L", null, "DB-ENTROPY")]
        [InlineData("PMH_1_DBE", "Alice", null)]
        public void AHashTypeWithoutWhatItMixesInMakesNoHash(string typeName, string user, string entropy)
        {
            var type = (PMPSecurity.PMP_HASH_TYPE)Enum.Parse(typeof(PMPSecurity.PMP_HASH_TYPE), typeName);

            // GeneratePasswordHash returns false and leaves the hash null when the value its type
            // mixes in is missing.
            Assert.False(new PMPSecurityV2().GeneratePasswordHash("S3cret!", out var hash, type, user, entropy));
            Assert.Null(hash);
        }

        private const string DbIdHash = "0A1B2C3D4E5F6071";

        [Theory]
        [InlineData("PMPE_B_1", "{PME_B_1}")]
        [InlineData("PMPE_DT_1", "{PME_DT_1}")]
        [InlineData("PMPE_DBE_1", "{PME_DBE_1}")]
        public void EncryptedDataDecryptsWithItsPassOnly(string typeName, string prefix)
        {
            var type = (PMPSecurity.PMP_ENCRYPT_TYPE)Enum.Parse(typeof(PMPSecurity.PMP_ENCRYPT_TYPE), typeName);

            // The plain text runs past 100 characters and ends in a non-ASCII letter, so the round
            // trip covers several cipher blocks and multi-byte UTF-8.
            var data = "smtp password: " + new string('x', 100) + " é";

            // DecryptData is given no type, so the prefix the data carries is what tells it the
            // type. The plain text must not appear in the output.
            Assert.True(new PMPSecurityV2().EncryptData(type, data, "EMAIL_PASSWORD_KEY", out var encrypted, DbIdHash));
            Assert.StartsWith(prefix, encrypted);
            Assert.DoesNotContain("smtp", encrypted);

            Assert.True(new PMPSecurityV2().DecryptData(encrypted, "EMAIL_PASSWORD_KEY", out var decrypted, DbIdHash));
            Assert.Equal(data, decrypted);

            // A wrong key almost always breaks the padding (false); if the padding happens to
            // pass, the text still differs.
            var other = new PMPSecurityV2().DecryptData(encrypted, "EMAIL_PASSWORD_KEX", out var wrong, DbIdHash);
            Assert.False(other && wrong == data);
        }

        [Fact]
        public void DatabaseBoundDataNeedsItsDatabaseHash()
        {
            // Without the database hash the database-bound type refuses to encrypt and leaves the
            // output null.
            Assert.False(new PMPSecurityV2().EncryptData(PMPSecurity.PMP_ENCRYPT_TYPE.PMPE_DBE_1, "data", "pass", out var none));
            Assert.Null(none);

            Assert.True(new PMPSecurityV2().EncryptData(PMPSecurity.PMP_ENCRYPT_TYPE.PMPE_DBE_1, "data", "pass", out var encrypted, DbIdHash));
            // Decrypting without the hash fails. A hash differing only in its first character does
            // not give back the text either.
            Assert.False(new PMPSecurityV2().DecryptData(encrypted, "pass", out _));
            var other = new PMPSecurityV2().DecryptData(encrypted, "pass", out var wrong, "1A1B2C3D4E5F6071");
            Assert.False(other && wrong == "data");
        }

        #endregion

        #region Email

        private static int FreePort()
        {
            // Binding to port 0 lets the system pick an unused loopback port, which is read and
            // then released for the caller to use.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>
        /// Runs smtp_sink.py (Debian's python3-aiosmtpd) on a free port until disposed; each
        /// message it receives is saved as a JSON file in Folder.
        /// </summary>
        private sealed class SmtpSink : IDisposable
        {
            private readonly Process _process;
            /// <summary>
            /// Port and folder are set by field initializers before the constructor starts the
            /// script, which receives both on its command line.
            /// </summary>
            public readonly int Port = FreePort();
            public readonly string Folder = Path.Combine(Path.GetTempPath(), "pm-smtp-" + Guid.NewGuid().ToString("N"));

            public SmtpSink()
            {
                Directory.CreateDirectory(Folder);
                // The script sits beside this file; the tests run from bin/Debug/net48.
                var script = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(typeof(SmtpSink).Assembly.Location), "..", "..", "..", "smtp_sink.py"));
                // Debian's interpreter, which has aiosmtpd, even when another python3 comes first on PATH.
                var python = File.Exists("/usr/bin/python3") ? "/usr/bin/python3" : "python3";
                // Standard input is redirected so Dispose can close it, and standard output so the
                // constructor can wait for the script's first line.
                _process = Process.Start(new ProcessStartInfo(python, $"\"{script}\" {Port} \"{Folder}\"")
                {
                    UseShellExecute = false,
                    RedirectStandardInput = true,
                    RedirectStandardOutput = true,
                });
                // This line blocks until the script prints ready, so no test sends before the
                // server listens. Any other first line fails the constructor.
                Assert.Equal("ready", _process.StandardOutput.ReadLine());
            }

            public JObject[] Messages()
            {
                // There is one JSON file per received message; the array order follows the
                // directory listing.
                return Directory.GetFiles(Folder, "*.json").Select(f => JObject.Parse(File.ReadAllText(f))).ToArray();
            }

            public void Dispose()
            {
                // Closing standard input asks the script to stop. After five seconds it is killed,
                // and only then is the folder deleted.
                _process.StandardInput.Close();
                if (!_process.WaitForExit(5000))
                    _process.Kill();
                _process.Dispose();
                Directory.Delete(Folder, true);
            }
        }

        private static EmailSettings Settings(int port, EmailTLSOption tls = EmailTLSOption.None, bool enabled = true)
        {
            // These settings point at the sink on loopback with credentials and a sender address.
            // TLS and the enabled switch vary by test.
            return new EmailSettings
            {
                Enabled = enabled,
                Server = "127.0.0.1",
                Port = port,
                UserName = "mailer",
                Password = "secret",
                FromAddress = "printing@example.test",
                Tls = tls,
            };
        }

        [Fact]
        public void SendEmailDeliversSubjectBodyAndAttachment()
        {
            using (var sink = new SmtpSink())
            using (var attachment = new Attachment(new MemoryStream(Encoding.UTF8.GetBytes("page,cost\n1,0.10\n")), "report.csv"))
            {
                // Two addresses separated by a semicolon must become two recipients. The
                // attachment is a small CSV read from memory.
                Assert.True(PMPEmail.SendEmail(Settings(sink.Port), "alice@example.test;bob@example.test",
                    "Monthly report", "The report is attached.", attachment));

                var message = Assert.Single(sink.Messages());
                Assert.Equal("printing@example.test", (string)message["from"]);
                Assert.Equal(new[] { "alice@example.test", "bob@example.test" }, message["to"].Select(t => (string)t));
                Assert.Equal("Monthly report", (string)message["subject"]);
                // Trailing line breaks added in transit are trimmed from the body, and the
                // attachment's CRLF endings are turned back to LF before comparing.
                Assert.Equal("The report is attached.", ((string)message["body"]).TrimEnd());
                var saved = Assert.Single(message["attachments"]);
                Assert.Equal("report.csv", (string)saved["name"]);
                Assert.Equal("page,cost\n1,0.10\n", ((string)saved["content"]).Replace("\r\n", "\n"));
            }
        }

        [Theory]
        // Email switched off: nothing is sent.
        [InlineData(false, EmailTLSOption.None)]
        // TLS required or preferred, but this server offers none: the send fails.
        [InlineData(true, EmailTLSOption.Require)]
        [InlineData(true, EmailTLSOption.Prefer)]
        public void SendEmailReportsFailureAndSendsNothing(bool enabled, EmailTLSOption tls)
        {
            using (var sink = new SmtpSink())
            {
                // Each case returns false, and the sink's folder stays empty.
                Assert.False(PMPEmail.SendEmail(Settings(sink.Port, tls, enabled), "alice@example.test", "Subject", "Body"));
                Assert.Empty(sink.Messages());
            }
        }

        [Fact]
        public void SendEmailReportsFailureWhenNoServerListens()
        {
            // A port just released has nothing listening, so the connection fails and SendEmail
            // returns false rather than throwing.
            Assert.False(PMPEmail.SendEmail(Settings(FreePort()), "alice@example.test", "Subject", "Body"));
        }

        #endregion
    }
}
