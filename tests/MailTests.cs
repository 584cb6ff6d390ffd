/*
 * Exercises the PritaVo mail client. Only the first test calls InitializeMailClient, whose licence
 * check refuses application 7. The other sending tests skip it, send through a local SMTP server,
 * and then find the delivered message by a unique marker in the server's Maildir. The last two
 * tests touch no server and check how a message's CC and attachment lists treat duplicates,
 * removal and indexes past the end.
 */
using Microsoft.VisualStudio.TestTools.UnitTesting;
using PritaVo.Classes;
using System;
using System.IO;
using System.Linq;

namespace Backend.Tests
{
    /// <summary>
    /// Mail tests begin behind the licence check: they set the SMTP connection and send without
    /// InitializeMailClient, to the aiosmtpd server that build-and-test.sh starts.
    /// </summary>
    [TestClass]
    public class MailTests
    {
        /// <summary>
        /// Read once, when the class is first used. If SMTP_PORT is unset or not a number,
        /// int.Parse throws inside the type initializer and every test that touches it fails.
        /// </summary>
        public static readonly int SmtpPort = int.Parse(Environment.GetEnvironmentVariable("SMTP_PORT"));

        /// <summary>
        /// The one message in the server's Maildir that holds the marker.
        /// </summary>
        public static string Arrived(string marker)
        {
            // Delivered messages are read from the Maildir's new folder, where newly arrived mail
            // is placed.
            string newMail = Path.Combine(Environment.GetEnvironmentVariable("SMTP_MAILDIR"), "new");
            // Single throws when no message, or more than one, holds the marker, so callers put a
            // Guid in the subject. Nothing here waits, so the message must already be in the
            // folder.
            return Directory.GetFiles(newMail).Select(File.ReadAllText).Single(mail => mail.Contains(marker));
        }

        private static ZalvoviaMailClient ConnectedClient(string password)
        {
            ZalvoviaMailClient client = new ZalvoviaMailClient();
            // The user name and the from address are the same; the password is the only value that
            // varies between tests.
            client.SetSMTPConnection(new SmtpConnection { HostAddress = "127.0.0.1", HostPort = SmtpPort, UserName = "office@zalvovia.example", Password = password, FromAddress = "office@zalvovia.example" });
            return client;
        }

        [TestMethod]
        public void LicenceCheckRefusesAnUnauthorisedApplication()
        {
            // ThrowsExactly also fails when a subclass of the exception is thrown, not only when
            // nothing is thrown.
            UnauthorizedAccessException ex = Assert.ThrowsExactly<UnauthorizedAccessException>(() => new ZalvoviaMailClient().InitializeMailClient(7));
            Assert.AreEqual("Zalvovia Relations is not authorised for this period.", ex.Message);
        }

        [TestMethod]
        public void ComposedMailArrivesWithCCAttachmentPriorityAndHTML()
        {
            string subject = "Statement " + Guid.NewGuid();
            string statement = Path.Combine(Path.GetTempPath(), "statement-" + Guid.NewGuid() + ".pdf");
            // The attachment needs a real file on disk; its content only has to exist.
            File.WriteAllText(statement, "%PDF-1.4 statement");

            ZalvoviaMailMessage message = new ZalvoviaMailMessage { FromAddress = "office@zalvovia.example", FromDisplayName = "Zalvovia Office", ToAddress = "client@mail.example", Subject = subject, BodyText = "<p>Your statement</p>", BodyHTML = true, Priority = EnumZalvoviaMessagePriority.High };
            message.AddCCAddress("manager@mail.example");
            message.AddAttachment(new ZalvoviaMailAttachment { FilePath = statement, AttachmentType = EnumZalvoviaAttachmentType.MediaAppPDF });
            // This path names no file, yet the test expects the send to succeed with that
            // attachment left out.
            message.AddAttachment(new ZalvoviaMailAttachment { FilePath = "/no/such/notes.txt", AttachmentType = EnumZalvoviaAttachmentType.MediaTextPlain });

            ZalvoviaMailSendResult result = ConnectedClient("secret").SendMailMessage(message);

            Assert.IsTrue(result.Success, result.ErrorMessage);
            string mail = Arrived(subject);
            StringAssert.Contains(mail, "From: \"Zalvovia Office\" <office@zalvovia.example>");
            StringAssert.Contains(mail, "Cc: manager@mail.example");
            // High priority is expected to appear in the header as X-Priority 1.
            StringAssert.Contains(mail, "X-Priority: 1");
            StringAssert.Contains(mail, "type: text/html");
            StringAssert.Contains(mail, "type: application/pdf; name=" + Path.GetFileName(statement));
            Assert.IsFalse(mail.Contains("notes.txt"), "the missing file is skipped");
        }

        [TestMethod]
        public void IncompleteSmtpConnectionSendsNothing()
        {
            ZalvoviaMailMessage message = new ZalvoviaMailMessage { FromAddress = "office@zalvovia.example", ToAddress = "client@mail.example", Subject = "Never sent" };

            // An empty password counts as an incomplete connection, and a client with no
            // connection at all also fails; neither reaches the server.
            Assert.AreEqual("SMTP Server configuration not set or incomplete.", ConnectedClient("").SendMailMessage(message).ErrorMessage);
            Assert.IsFalse(new ZalvoviaMailClient().SendMailMessage(message).Success);
        }

        [TestMethod]
        public void CCAddressesIgnoreDuplicatesAndRemove()
        {
            ZalvoviaMailMessage message = new ZalvoviaMailMessage();
            message.AddCCAddress("a@mail.example");
            message.AddCCAddress("b@mail.example");
            // Adding an address already in the list leaves the count at 2.
            message.AddCCAddress("a@mail.example");
            Assert.AreEqual(2, message.CCAddressCount);

            message.RemoveCCAddress("a@mail.example");
            Assert.AreEqual(1, message.CCAddressCount);
            Assert.AreEqual("b@mail.example", message.GetCCAddressAtIndex(0));
            // An index past the end gives an empty string rather than throwing.
            Assert.AreEqual("", message.GetCCAddressAtIndex(1));
        }

        [TestMethod]
        public void AttachmentsAreMatchedByPathAndType()
        {
            ZalvoviaMailMessage message = new ZalvoviaMailMessage();
            message.AddAttachment(new ZalvoviaMailAttachment { FilePath = "/tmp/a.pdf", AttachmentType = EnumZalvoviaAttachmentType.MediaAppPDF });
            message.AddAttachment(new ZalvoviaMailAttachment { FilePath = "/tmp/a.pdf", AttachmentType = EnumZalvoviaAttachmentType.MediaAppPDF });
            // The same path with a different type counts as a new attachment, while the repeated
            // PDF is ignored, so two remain.
            message.AddAttachment(new ZalvoviaMailAttachment { FilePath = "/tmp/a.pdf", AttachmentType = EnumZalvoviaAttachmentType.MediaAppZIP });
            Assert.AreEqual(2, message.AttachmentCount);

            // Removal matches on path and type using a new object, not the instance that was
            // added.
            message.RemoveAttachment(new ZalvoviaMailAttachment { FilePath = "/tmp/a.pdf", AttachmentType = EnumZalvoviaAttachmentType.MediaAppPDF });
            Assert.AreEqual(1, message.AttachmentCount);
            Assert.AreEqual(EnumZalvoviaAttachmentType.MediaAppZIP, message.GetAttachmentAtIndex(0).AttachmentType);
            // Past the end, attachments give null, where CC addresses gave an empty string.
            Assert.IsNull(message.GetAttachmentAtIndex(1));
        }
    }
}
