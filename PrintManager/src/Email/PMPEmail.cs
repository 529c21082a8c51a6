/*
 * Sends a plain-text email with an optional attachment through SMTP using the given settings, and
 * returns true only when the send completes. Recipients come from a semicolon-separated string,
 * and send failures are logged and reported as false rather than thrown.
 */
using System.Data.SqlClient;
using System.ServiceModel.Security;
using Dapper;
using PrintManager.Crypt;
using PrintManager.Licensing;
using System;
using NLog;

namespace PrintManager.Email
{
    public class PMPEmail
    {
        private static Logger logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Returns false at once when the settings are disabled. The to string must not be null,
        /// and a malformed FromAddress throws out of the method because it is built outside any
        /// try.
        /// </summary>
        public static bool SendEmail(EmailSettings settings,string to, string subject, string body, System.Net.Mail.Attachment attachment = null)
        {
            if (settings.Enabled)
            {
                using (System.Net.Mail.MailMessage mailMessage = new System.Net.Mail.MailMessage())
                {
                    mailMessage.From = new System.Net.Mail.MailAddress(settings.FromAddress);
                    string[] toaddresses = to.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                    if (toaddresses != null && toaddresses.Length > 0)
                    {
                        foreach (var toaddress in toaddresses)
                        {
                            try
                            {
                                mailMessage.To.Add(new System.Net.Mail.MailAddress(toaddress));
                            }
                            catch (Exception ex)
                            {
                                logger.Error("Email could not be sent to {0} with error: {1}", toaddress, ex.Message);
                            }
                        }
                    }
                    else
                    {
                        // Reached when splitting leaves no entries, for example "" or ";;", so the
                        // whole string is tried as one address and any failure returns false.
                        try
                        {
                            mailMessage.To.Add(new System.Net.Mail.MailAddress(to));
                        }
                        catch (Exception)
                        {
                            return false;
                        }
                    }
                    mailMessage.Subject = subject;
                    mailMessage.Body = body;
                    mailMessage.IsBodyHtml = false;

                    if (attachment != null)
                    {
                        // Disposing the MailMessage at the end of the using block also disposes
                        // its attachments, so the caller's attachment cannot be reused afterwards.
                        mailMessage.Attachments.Add(attachment);
                    }

                    try
                    {
                        using (System.Net.Mail.SmtpClient smtp = new System.Net.Mail.SmtpClient(settings.Server, settings.Port))
                        {
                            smtp.Credentials = new System.Net.NetworkCredential(settings.UserName, settings.Password);
                            // Only Prefer and Require turn SSL on; any other option sends without
                            // it.
                            smtp.EnableSsl = (settings.Tls == Common.EmailTLSOption.Prefer || settings.Tls == Common.EmailTLSOption.Require);
                            smtp.Send(mailMessage);
                            return true;
                        }
                    }
                    catch (Exception err)
                    {
                        logger.ErrorException("Error sending email", err);
                        return false;
                    }
                    
                }
            }
            return false;
        }
    }
}
