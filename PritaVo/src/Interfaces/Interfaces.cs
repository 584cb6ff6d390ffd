/*
 * Exposes the mail client, message, attachment, send result and SMTP settings to COM callers as
 * IDispatch interfaces. A caller fills an SmtpConnection and hands it to the client, builds a
 * ZalvoviaMailMessage with attachments, and then sends it. Each send returns a
 * ZalvoviaMailSendResult instead of throwing.
 */
using System.Runtime.InteropServices;
using PritaVo.Classes;

namespace PritaVo.Interfaces
{
    /// <summary>
    /// Late-bound callers reach members by these DispIds, so renumbering one changes which member
    /// an existing call reaches.
    /// </summary>
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IZalvoviaMailClient
    {
        /// <summary>
        /// Throws UnauthorizedAccessException when the registry LastAuth month (MMYY) is earlier
        /// than last month.
        /// </summary>
        [DispId(1)]
        void InitializeMailClient(int zalvoviaAppID);
        [DispId(2)]
        void SetSMTPConnection(SmtpConnection smtpConn);
        [DispId(3)]
        SmtpConnection GetSMTPConnection();
        /// <summary>
        /// Sends a plain-text, low-priority message from the configured FromAddress.
        /// </summary>
        [DispId(4)]
        ZalvoviaMailSendResult SendTestMailMessage(string toAddress);
        [DispId(5)]
        ZalvoviaMailSendResult SendMailMessage(ZalvoviaMailMessage zalvoviaMailMsg);
    }

    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IZalvoviaMailMessage
    {
        //Add remove list members
        [DispId(1)]
        void ResetCCAddresses();
        [DispId(2)]
        void AddCCAddress(string address);
        [DispId(3)]
        void RemoveCCAddress(string address);
        [DispId(4)]
        void ResetAttachments();
        [DispId(5)]
        void AddAttachment(ZalvoviaMailAttachment attachment);
        [DispId(6)]
        void RemoveAttachment(ZalvoviaMailAttachment attachment);
        
        /// <summary>
        /// Returns an empty string, or null for attachments, when the index is past the end or the
        /// list was never created.
        /// </summary>
        [DispId(7)]
        string GetCCAddressAtIndex(int index);
        [DispId(8)]
        ZalvoviaMailAttachment GetAttachmentAtIndex(int index);

        [DispId(9)]
        string FromAddress
        { get; set; }

        [DispId(10)]
        string FromDisplayName
        { get; set; }

        [DispId(11)]
        string Subject
        { get; set; }

        [DispId(12)]
        string BodyText
        { get; set; }

        [DispId(13)]
        bool BodyHTML
        { get; set; }

        [DispId(14)]
        EnumZalvoviaMessagePriority Priority
        { get; set; }

        [DispId(15)]
        int CCAddressCount
        { get; }

        [DispId(16)]
        int AttachmentCount
        { get; }

        [DispId(17)]
        string ToAddress
        { get; set; }

    }

    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IZalvoviaMailAttachment
    {
        /// <summary>
        /// Attachments whose file is missing are skipped when the message is built.
        /// </summary>
        [DispId(1)]
        bool ValidFilePath();

        [DispId(2)]
       string FilePath 
        { get; set; }
        
        /// <summary>
        /// NotSpecified sends as application/octet-stream.
        /// </summary>
        [DispId(3)]
        EnumZalvoviaAttachmentType AttachmentType
        { get; set; }
    }

    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IZalvoviaMailSendResult
    {
        [DispId(1)]
        bool Success
        { get; }
        [DispId(2)]
        string ErrorMessage
        { get; }
    }

    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface ISmtpConnection
    {
        [DispId(1)]
        string HostAddress
        { get; set; }
        [DispId(2)]
        int HostPort
        { get; set; }
        /// <summary>
        /// Sending needs HostAddress, UserName, Password and FromAddress all non-empty.
        /// </summary>
        [DispId(3)]
        string UserName
        { get; set; }
        [DispId(4)]
        string Password
        { get; set; }
        [DispId(5)]
        bool UseSSL
        { get; set; }
        [DispId(6)]
        string FromAddress
        { get; set; }
    }
}
