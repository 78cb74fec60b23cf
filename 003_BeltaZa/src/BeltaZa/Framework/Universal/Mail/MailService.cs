/*
 * Sends one email over SMTP per call, with a new SmtpClient for the given server each time.
 * SMTPSend sends a plain-text body and SMTPSendHtml an HTML body. SMTPCalendar builds an HTML
 * message and attaches calendarBody as a text/calendar file. SMTPCalendarDefined does the same
 * attaching on a message the caller has already built. Every method sets login credentials only
 * when both the user and the password differ from the empty string.
 */
#region System.Net
using System.Net;
using System.Net.Mail;

#endregion System.Net

namespace BeltaZa.Framework.Universal.Mail
{
    public class MailService
    {

        public static void SMTPSend(string to, string from, string fromDisplay, string subject, string body, string smtpServer, string smtpUser, string smtpPassword)
        {
		    using MailMessage msg = new MailMessage();

            // MailAddress throws on a malformed address, so bad from or to values fail here,
            // before any connection is made.
            msg.From = new MailAddress(from, fromDisplay);
            msg.Priority = MailPriority.Normal;
            msg.Subject = subject;
            msg.To.Add(new MailAddress(to));
            msg.Body = body;

            using SmtpClient smtp = new SmtpClient(smtpServer);

            // If either value is an empty string, no credentials are assigned, and the client
            // sends with the credentials it was created with.
            if (smtpUser != string.Empty && smtpPassword != string.Empty)
            {
                smtp.Credentials = new NetworkCredential(smtpUser, smtpPassword);
            }

            // Send blocks until the server accepts the message and throws to the caller on
            // failure. The using declarations dispose the message and client when the method
            // returns.
            smtp.Send(msg);
        }

        public static void SMTPSendHtml(string to, string from, string fromDisplay, string subject, string body, string smtpServer, string smtpUser, string smtpPassword)
        {
            using MailMessage msg = new MailMessage();

            msg.From = new MailAddress(from, fromDisplay);
            msg.Priority = MailPriority.Normal;
            msg.Subject = subject;
            msg.To.Add(new MailAddress(to));
            msg.Body = body;
            // This flag is the only difference from SMTPSend: it marks the body as HTML instead of
            // plain text.
            msg.IsBodyHtml = true;

            using SmtpClient smtp = new SmtpClient(smtpServer);

            if (smtpUser != string.Empty && smtpPassword != string.Empty)
            {
                smtp.Credentials = new NetworkCredential(smtpUser, smtpPassword);
            }

            smtp.Send(msg);
        }

        /// <summary>
        /// The caller owns msg. This method adds an attachment to it but does not dispose it, so
        /// sending the same message twice attaches the calendar twice.
        /// </summary>
        public static void SMTPCalendarDefined(System.Net.Mail.MailMessage msg, string calendarBody, string calendarName, string smtpServer, string smtpUser, string smtpPassword)
        {
            using SmtpClient smtp = new SmtpClient(smtpServer);

            if (smtpUser != string.Empty && smtpPassword != string.Empty)
            {
                smtp.Credentials = new NetworkCredential(smtpUser, smtpPassword);
            }
            // The text/calendar content type, Base64 transfer encoding and Name together control
            // how the calendar reaches the recipient: as an attached file with the given name.
            System.Net.Mime.ContentType ct = new System.Net.Mime.ContentType("text/calendar");
            System.Net.Mail.Attachment calendarAttachment = System.Net.Mail.Attachment.CreateAttachmentFromString(calendarBody, ct);
            calendarAttachment.TransferEncoding = System.Net.Mime.TransferEncoding.Base64;
            calendarAttachment.Name = calendarName;

            // This adds the attachment to the caller's collection, so the change is still visible
            // after the method returns.
            msg.Attachments.Add(calendarAttachment);

            smtp.Send(msg);
        }

        /// <summary>
        /// This combines the message building of SMTPSendHtml with the calendar attachment of
        /// SMTPCalendarDefined, on a message it creates and disposes itself.
        /// </summary>
        public static void SMTPCalendar(string to, string from, string fromDisplay, string subject, string body, string calendarBody, string calendarName, string smtpServer, string smtpUser, string smtpPassword)
        {


            using MailMessage msg = new MailMessage();

            msg.From = new MailAddress(from, fromDisplay);
            msg.Priority = MailPriority.Normal;
            msg.Subject = subject;
            msg.To.Add(new MailAddress(to));
            msg.IsBodyHtml = true;
            msg.Body = body;

            using SmtpClient smtp = new SmtpClient(smtpServer);

            if (smtpUser != string.Empty && smtpPassword != string.Empty)
            {
                smtp.Credentials = new NetworkCredential(smtpUser, smtpPassword);
            }

            // to create an attachment from a string...

            System.Net.Mime.ContentType ct = new System.Net.Mime.ContentType("text/calendar");
            System.Net.Mail.Attachment calendarAttachment = System.Net.Mail.Attachment.CreateAttachmentFromString(calendarBody, ct);
            calendarAttachment.TransferEncoding = System.Net.Mime.TransferEncoding.Base64;
            calendarAttachment.Name = calendarName;

            msg.Attachments.Add(calendarAttachment);

            smtp.Send(msg);
        }
	}
}
