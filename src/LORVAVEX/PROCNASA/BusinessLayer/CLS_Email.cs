/*
 * Both shorter overloads forward to the full SendEmailMessage with the missing options filled in.
 * The full overload opens one SmtpClient for the whole call and builds and sends one MailMessage
 * per recipient group, in order. IsValidEmailAddress is a separate regex check that the senders do
 * not call.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Mail;
using System.Text.RegularExpressions;

namespace LORVAVEX.PROCNASA.BusinessLayer
{
    /// <summary>
    /// Sends e-mail through an SMTP server.
    /// </summary>
    public static class CLS_Email
    {
        #region "Metodos"
        public static void SendEmailMessage(string SmtpServer, int SmtpPort, string SmtpLogin, string SmtpPass, string From, string DisplayName,
                                            List<string> To, string Subject, string Body)
        {
            // Defaults: one message to all recipients, plain-text body, no attachments, no SSL and
            // no copies.
            SendEmailMessage(SmtpServer, SmtpPort, SmtpLogin, SmtpPass, From, DisplayName, To, Subject, Body, false, false, null, false, null);
        }

        public static void SendEmailMessage(string SmtpServer, int SmtpPort, string SmtpLogin, string SmtpPass, string From, string DisplayName,
                                            List<string> To, string Subject, string Body, bool Batch, bool IsHtml, List<string> Attachments, bool EnableSsl)
        {
            // Same as the full overload with no CC list.
            SendEmailMessage(SmtpServer, SmtpPort, SmtpLogin, SmtpPass, From, DisplayName, To, Subject, Body, Batch, IsHtml, Attachments, EnableSsl, null);
        }

        /// <summary>
        /// Sends the message from From (shown as DisplayName) to the To addresses, with copy to CC
        /// and the files of Attachments. With Batch, each recipient of To gets a message of its own
        /// (with the same copies); otherwise one message goes to all of them.
        /// </summary>
        public static void SendEmailMessage(string SmtpServer, int SmtpPort, string SmtpLogin, string SmtpPass, string From, string DisplayName,
                                            List<string> To, string Subject, string Body, bool Batch, bool IsHtml, List<string> Attachments, bool EnableSsl,
                                            List<string> CC)
        {
            using (SmtpClient client = new SmtpClient(SmtpServer, SmtpPort))
            {
                client.EnableSsl = EnableSsl;
                // Credentials are set only when a login is given; otherwise the client sends
                // without them.
                if (!string.IsNullOrEmpty(SmtpLogin))
                {
                    client.Credentials = new NetworkCredential(SmtpLogin, SmtpPass);
                }
                // Each group becomes one message. For example, To = [a, b] gives [[a], [b]] with
                // Batch, so two sends, and [[a, b]] without it, so one send.
                List<List<string>> groups = new List<List<string>>();
                if (Batch)
                {
                    foreach (string address in To)
                    {
                        groups.Add(new List<string>() { address });
                    }
                }
                else
                {
                    groups.Add(To);
                }
                foreach (List<string> group in groups)
                {
                    // Disposing each message releases the attachment files it opened before the
                    // next group builds its own.
                    using (MailMessage message = new MailMessage())
                    {
                        message.From = new MailAddress(From, DisplayName);
                        foreach (string address in group)
                        {
                            message.To.Add(address);
                        }
                        if (CC != null)
                        {
                            foreach (string address in CC)
                            {
                                message.CC.Add(address);
                            }
                        }
                        message.Subject = Subject;
                        message.Body = Body;
                        message.IsBodyHtml = IsHtml;
                        if (Attachments != null)
                        {
                            foreach (string file in Attachments)
                            {
                                message.Attachments.Add(new Attachment(file));
                            }
                        }
                        // The send is synchronous, and an exception here ends the whole call. The
                        // groups already sent stay sent, and the later groups are never sent.
                        client.Send(message);
                    }
                }
            }
        }

        /// <summary>
        /// True for a single address of the form name@domain.tld.
        /// </summary>
        public static bool IsValidEmailAddress(string Email)
        {
            // Null, empty or blank input is false without reaching the regex.
            if (string.IsNullOrWhiteSpace(Email))
            {
                return false;
            }
            return Regex.IsMatch(Email.Trim(), @"^[^@\s;,]+@[^@\s;,]+\.[^@\s;,]+$");
        }
        #endregion
    }
}
