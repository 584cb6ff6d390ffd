using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Data;
using System.Linq;
using System.Net;
using System.Net.Mail;
using System.Net.Mime;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using PritaVo.Interfaces;
using ZalvoviaConnector.Classes;

namespace PritaVo.Classes
{
    //Database
    internal enum DatabaseType
    {
        Access,
        MSSQL,
    }

    internal class DatabaseContext
    {
        #region Members
        ZalvoviaApp _zalvoviaApp;
        OleDbConnection _connection;                          // DB Connection
        string _lastError;
        bool _keepConnOpen;
        #endregion

        #region Constructor
        internal DatabaseContext(ZalvoviaApp zalvoviaApp)
        {
            string connString = "";

            _zalvoviaApp = zalvoviaApp;

            if (_zalvoviaApp.AppDBType == DatabaseType.Access)
            {
                // Access paths are wrapped into a Jet 4.0 connection string; the path is placed
                // inside single quotes, so a path containing a quote would break the string.
                connString = GenerateAccessConnString(_zalvoviaApp.AppDBPath);
            }
            else
            {
                // For MSSQL the registry Path value is used unchanged as the whole OleDb
                // connection string, so it must already carry its own provider.
                connString = _zalvoviaApp.AppDBPath;
            }

            _connection = new OleDbConnection(connString);
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Create the OleDb connection string from the Access DB Connection string
        /// </summary>
        /// <param name="dbPath">Path to Access DB</param>
        /// <returns>Formatted Connection String for OleDb</returns>
        private string GenerateAccessConnString(string dbPath)
        {
            string r = "Provider=Microsoft.Jet.OLEDB.4.0;";
            r += "Data Source='" + dbPath + "';";
            r += "Persist Security Info=True;Jet OLEDB:Database Password=YOUR_DB_PASSWORD";

            return r;
        }
        
        /// <summary>
        /// Prepares a query as an OleDbCommand object and prepares the Parameters for execution
        /// </summary>
        /// <param name="cmdText">Raw SQL Query with Parameter Replacement Characters</param>
        /// <param name="parameters">List of Named Parameters for use in the Query</param>
        /// <returns>Prepared OleDbCommand object, ready for execution</returns>
        private OleDbCommand PrepareCommand(string cmdText, Parameters parameters)
        {
            OleDbCommand command = _connection.CreateCommand();
            command.CommandText = cmdText; 

            //Setup parameters 
            if (parameters != null)
            {
                foreach (Parameter parameter in parameters)
                {
                    System.Data.Common.DbParameter dbParam = command.CreateParameter();
                    dbParam.ParameterName = parameter.Name;
                    dbParam.Value = parameter.Value;
                    dbParam.Direction = parameter.Direction;
                    dbParam.DbType = parameter.Type;

                    // A size of 0 means the provider's default size is kept, so Size is only
                    // applied when a caller sets a non-zero value.
                    if (parameter.Size != 0)
                    {
                        dbParam.Size = parameter.Size;
                    }

                    command.Parameters.Add(dbParam);
                }
            }

            return command; 
        }
        #endregion
        #region Mehods
        /// <summary>
        /// Opens and closes the connection once to prove the settings work; only OleDbException is
        /// caught and recorded in LastError, and any other exception propagates.
        /// </summary>
        internal bool TestConnection()
        {
            bool r;

            try
            {
                _connection.Open();
                _connection.Close();
                r = true;
            }
            catch (OleDbException ex)
            {
                _lastError = ex.Message;
                r = false;
            }

            return r;
        }
        
        /// <summary>
        /// Opens the DB connection
        /// </summary>
        internal void OpenConnection()
        {
            //Open the connection to DB
            if (_connection.State != ConnectionState.Open)
            {
                _connection.Open();
            }
        }

        /// <summary>
        /// Closes the connection
        /// </summary>
        internal void CloseConnection()
        {
            //Close the connection to DB
            //Only close if not keep open is not flagged on
            if (_connection.State != ConnectionState.Closed && !_keepConnOpen)
            {
                _connection.Close();
            }
        }
     
        /// <summary>
        /// Execute a query that returns a result set
        /// </summary>
        internal DataTable ExecuteQueryDT(string query, Parameters parameters = null)
        {
            try
            {
                OpenConnection();

                //Setup Query Command
                OleDbCommand cmd = PrepareCommand(query, parameters); 
                DataTable results = new DataTable();
                OleDbDataAdapter da = new OleDbDataAdapter(cmd);
                da.Fill(results);

                return results;
            }
            catch (Exception ex)
            {
                _lastError = "Error occurred while communicating with database: " + ex.Message;
                throw new Exception(_lastError);
            }
            finally
            {
                //Close connection
                CloseConnection();
            }
        }

        /// <summary>
        /// Execute a query that returns no result (ex. Insert or Update)
        /// </summary>
        internal int ExecuteNonQuery(string query,Parameters parameters = null)
        {
            try
            {
                int r;

                OpenConnection();

                //Setup Query Command
                OleDbCommand cmd = PrepareCommand(query, parameters);
                r = cmd.ExecuteNonQuery();

                return r; 
            }
            catch (Exception ex)
            {
                _lastError = "Error occurred while communicating with database: " + ex.Message;
                throw new Exception(_lastError);
            }
            finally
            {
                //Close connection
                CloseConnection();
            }
        }
        #endregion

        #region Accessors
        internal string LastError
        {
            get { return _lastError; }
        }
        internal string CurrentConnectionString
        {
            get { return _connection.ConnectionString; }
        }
        internal bool ConnectionOpen
        {
            get { return _connection.State == ConnectionState.Open; }
        }
        internal bool KeepConnectionOpen
        {
            get { return _keepConnOpen; }
            set { _keepConnOpen = value; }
        }
        #endregion
    }
    /// <summary>
    /// Zalvovia Applications names for registry settings
    /// </summary>
    internal enum ZalvoviaApplication
    {
        Property = 1,
        Contract = 2,
        Storage = 3,
        Vehicle = 4,
        Equipment = 5,
        Hospitality = 6,
        Relations = 7,
        InvoiceModule = 8,
    }

    /// <summary>
    /// Describes Zalvovia Application settings for database and authentication
    /// </summary>
    internal class ZalvoviaApp
    {
        #region Members
        const string _winCurrVersion = @"Software\Microsoft\Windows\CurrentVersion";
        ZalvoviaApplication _application;
        DatabaseType _dbType;
        RegistryParser _reg = new RegistryParser(RegMainKey.CURRENT_USER);
        string _dbPath = "";
        string _subKey = "";
        bool _isValid = false;
        #endregion

        #region Constructor
        /// <summary>
        /// Reads the database settings and the authorisation stamp from HKEY_CURRENT_USER at
        /// construction time, so the result reflects the registry at that moment only.
        /// </summary>
        internal ZalvoviaApp(ZalvoviaApplication application)
        {
            _application = application;
            _subKey = GetSubKeyName();

            GetDBSettings();
            ValidateAuth();
        }
        #endregion

        #region Private Methods
        private string GetSubKeyName()
        {
            return @"Software\" + GetAppDescription();
        }

        /// <summary>
        /// Obtains the relative registry keys and prepares the data for further use within the system
        /// </summary>
        private void GetDBSettings()
        {
            string subKey = _subKey;

            //Hack to circumvent Invoice Module descrepancy
            if (_application == ZalvoviaApplication.InvoiceModule)
            {
                // The Invoice Module reads its database path from this fixed subkey name, while
                // ValidateAuth still reads LastAuth from _subKey, so the two values come from
                // different registry keys for this application.
                subKey = "Zalvovia Invoice Module";
            }

            //Get database path
            _dbPath = _reg.GetKeyValue(subKey, "Path");

            //Obtain Database Type from Database Connection String
            if (_dbPath.Contains("SQL"))
            {
                _dbType = DatabaseType.MSSQL;
            }
            else
            {
                _dbType = DatabaseType.Access;
            }
        }
        /// <summary>
        /// Check validity of authentication request
        /// </summary>
        private void ValidateAuth()
        {
            
            //Get last auth key
            string str = _reg.GetKeyValue(_subKey, "LastAuth");

            // LastAuth must be exactly four characters in MMYY order; any other length, including
            // a missing value read back as "", leaves the app unauthorised.
            if (str.Length == 4)
            {
                DateTime authAppDate;
                DateTime maxAppDate;
                short iM, iY;

                //Get Auth Year and Month fromn RegKey
                short.TryParse(str.Substring(0, 2), out iM);
                short.TryParse(str.Substring(2, 2), out iY);
                // The two-digit year is widened by the current thread culture's calendar, so "24"
                // normally becomes 2024 under the culture's two-digit-year cut-off.
                int iYear = Thread.CurrentThread.CurrentCulture.Calendar.ToFourDigitYear(iY);

                //Create DateTime Object from Year and Month
                authAppDate = new DateTime(iYear, iM, 1);

                //Get Date Minimum for Authorised Usage
                DateTime dtNow = DateTime.Now;
                // The threshold is the first day of the previous month, so a stamp for the current
                // or previous month passes. Example: on 15 March 2024 the threshold is 1 February
                // 2024, and "0224" or "0324" is valid while "0124" is not.
                maxAppDate = new DateTime(dtNow.Year, dtNow.Month, 1).AddMonths(-1);

                if (authAppDate >= maxAppDate)
                {
                    _isValid = true; 
                }

            }
        }
        private string GetAppDescription()
        {
            string r = "";

            switch (_application)
            {
                case ZalvoviaApplication.Property:
                    r += "Zalvovia Property Management";
                    break;
                case ZalvoviaApplication.Contract:
                    r += "Zalvovia Contract Management";
                    break;
                case ZalvoviaApplication.Storage:
                    r += "Zalvovia Self Storage";
                    break;
                case ZalvoviaApplication.Vehicle:
                    r += "Zalvovia Vehicle Hire";
                    break;
                case ZalvoviaApplication.Equipment:
                    r += "Zalvovia Equipment Hire";
                    break;
                case ZalvoviaApplication.Hospitality:
                    r += "Zalvovia Hospitality";
                    break;
                case ZalvoviaApplication.Relations:
                    r += "Zalvovia Relations";
                    break;
                // InvoiceModule shares the Relations description, so it reads LastAuth under the
                // same Software subkey as Relations.
                case ZalvoviaApplication.InvoiceModule:
                    r += "Zalvovia Relations";
                    break;
            }

            return r;
        }
        #endregion
        #region Accessors
        internal ZalvoviaApplication Application
        {
            get { return _application; }
        }
        internal string AppSubKey
        {
            get { return _subKey; }
        }
        internal DatabaseType AppDBType
        {
            get { return _dbType; }
            set { _dbType = value; }
        }
        internal string AppDBPath
        {
            get { return _dbPath; }
        }
        internal bool ValidAuth
        {
            get { return _isValid; }
        }
        internal string AppDesc
        {
            get { return GetAppDescription(); }
        }
        #endregion
    }

    enum RegMainKey
    {
        CLASSES_ROOT,
        CURRENT_USER,
        LOCAL_MACHINE,
        USERS,
        CURRENT_CONFIG,
    }
    /// <summary>
    /// Registry Parser Class
    /// </summary>
    internal class RegistryParser
    {
        
        Microsoft.Win32.RegistryKey _key;
        bool _error;

        internal RegistryParser(RegMainKey key)
        {
            SetMainKey(key);
        }

        internal bool Error
        {
            get { return _error; }
        }

        /// <summary>
        /// Set which Registry Branch to work Under
        /// </summary>
        /// <param name="key">Main Registry Branch</param>
        private void SetMainKey(RegMainKey key)
        {
            switch (key)
            {
                case RegMainKey.CLASSES_ROOT:
                    _key = Microsoft.Win32.Registry.ClassesRoot;
                    break;
                case RegMainKey.CURRENT_USER:
                    _key = Microsoft.Win32.Registry.CurrentUser;
                    break;
                case RegMainKey.LOCAL_MACHINE:
                    _key = Microsoft.Win32.Registry.LocalMachine;
                    break;
                case RegMainKey.USERS:
                    _key = Microsoft.Win32.Registry.Users;
                    break;
                case RegMainKey.CURRENT_CONFIG:
                    _key = Microsoft.Win32.Registry.CurrentConfig;
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// Retrieve the keyvalue from the registry
        /// </summary>
        /// <param name="subKey">Specified Sub Registry Tree Key</param>
        /// <param name="name">Specified Key Value</param>
        /// <returns>Key Value in the form of a string</returns>
        internal string GetKeyValue(string subKey, string name)
        {
            // A missing subkey yields "" without setting Error; a missing value makes GetValue
            // return null, so ToString throws and the catch sets Error and returns "".
            Microsoft.Win32.RegistryKey sub = _key.OpenSubKey(subKey);
            string result = "";

            if (sub != null)
            {
                try
                {
                    result = sub.GetValue(name).ToString();
                }
                catch
                {
                    _error = true;
                    result = "";
                }
            }

            return result;
        }
        /// <summary>
        /// Sets the keyvalue within the registry
        /// </summary>
        /// <param name="subKey">Specified Sub Registry Tree Key</param>
        /// <param name="name">Specified Key Value</param>
        /// <param name="value">Value to insert in the Key's Value</param>
        internal void SetKeyValue(string subKey, string name, string value)
        {
            // The subkey is opened writable and only existing keys are written; a missing subkey
            // is silently ignored and never created.
            Microsoft.Win32.RegistryKey sub = _key.OpenSubKey(subKey, true);

            if (sub != null)
            {
                sub.SetValue(name, value);
            }
        }
    }

    #region Classes

    /// <summary>
    /// Mail Message Priority Enumeration
    /// </summary>
    public enum EnumZalvoviaMessagePriority
    {
        Low = -1,
        Normal = 0,
        High = 1,
    }

    /// <summary>
    /// Mail Attachment Encoding / Media Type Enumeration
    /// </summary>
    public enum EnumZalvoviaAttachmentType
    {
        NotSpecified = 0,
        MediaAppNonInterpreted = 1,
        MediaAppPDF = 2,
        MediaAppRTF = 3,
        MediaAppZIP = 4,
        MediaImageJPEG = 5,
        MediaImageGIF = 6,
        MediaImageTIFF = 7,
        MediaTextHTML = 8,
        MediaTextPlain = 9,
        MediaTextRichText = 10,
        MediaTextXML = 11,
    }

    /// <summary>
    /// Mail Attachment Object
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    public class ZalvoviaMailAttachment : IZalvoviaMailAttachment
    {
        private string _filePath;
        private EnumZalvoviaAttachmentType _fileType;

        /// <summary>
        /// Returns the Media Type Description based on Enumeration Value.
        /// </summary>
        /// <returns>Media Type Description in String Format</returns>
        internal string GetMediaTypeName()
        {
            // Any value with no case below, including casts from out-of-range integers, falls back
            // to application/octet-stream.
            string r = "application/octet-stream";

            switch (_fileType)
            {
                case EnumZalvoviaAttachmentType.NotSpecified:
                    r = "application/octet-stream";
                    break;
                case EnumZalvoviaAttachmentType.MediaAppNonInterpreted:
                    r = "application/octet-stream";
                    break;
                case EnumZalvoviaAttachmentType.MediaAppPDF:
                    r = "application/pdf";
                    break;
                case EnumZalvoviaAttachmentType.MediaAppRTF:
                    r = "application/rtf";
                    break;
                case EnumZalvoviaAttachmentType.MediaAppZIP:
                    r = "application/zip";
                    break;
                case EnumZalvoviaAttachmentType.MediaImageJPEG:
                    r = "image/jpeg";
                    break;
                case EnumZalvoviaAttachmentType.MediaImageGIF:
                    r = "image/gif";
                    break;
                case EnumZalvoviaAttachmentType.MediaImageTIFF:
                    r = "image/tiff";
                    break;
                case EnumZalvoviaAttachmentType.MediaTextHTML:
                    r = "text/html";
                    break;
                case EnumZalvoviaAttachmentType.MediaTextPlain:
                    r = "text/plain";
                    break;
                case EnumZalvoviaAttachmentType.MediaTextRichText:
                    r = "text/richtext";
                    break;
                case EnumZalvoviaAttachmentType.MediaTextXML:
                    r = "text/xml";
                    break;
                default:
                    break;
            }

            return r;
        }

        /// <summary>
        /// Checks to see if Attachment File Path Exists
        /// </summary>
        /// <returns>Whether file exists or not</returns>
        public bool ValidFilePath()
        {
            return System.IO.File.Exists(_filePath);
        }

        #region Accessors
        public string FilePath
        {
            get
            {
                return _filePath;
            }
            set
            {
                _filePath = value;
            }
        }
        public EnumZalvoviaAttachmentType AttachmentType
        {
            get
            {
                return _fileType;
            }
            set
            {
                _fileType = value;
            }
        }
        #endregion
    }

    /// <summary>
    /// Class that governs email between Zalvovia Applications.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    public class ZalvoviaMailClient : IZalvoviaMailClient
    {
        private ZalvoviaApp _zalvoviaApp;
        private DatabaseContext _dbContext;
        private SmtpConnection _smtpConn;

        /// <summary>
        /// Validates the SMTP Connection before attempt to send.
        /// </summary>
        /// <returns>True if all required SMTP setting present, otherwise false.</returns>
        private bool ValidateSMTPConnection()
        {
            bool r = false;

            if (_smtpConn != null)
            {
                r = _smtpConn.RequiredFieldsSet();
            }

            return r;
        }

        /// <summary>
        /// Sends the constructed mail message.
        /// </summary>
        /// <param name="zalvoviaMailMsg">ZalvoviaMailMessage containing all infromation about the mail</param>
        /// <returns>Encapsulated Send Result to gauge success or failure of sending email.</returns>
        private ZalvoviaMailSendResult SendMail(ZalvoviaMailMessage zalvoviaMailMsg)
        {
            ZalvoviaMailSendResult r = new ZalvoviaMailSendResult();

            //Validate SMTP Connection
            if (ValidateSMTPConnection())
            {
                SmtpClient client = this._smtpConn.GenerateClient();
                MailMessage message = zalvoviaMailMsg.GenerateMessage();

                try
                {
                    //Attempt to send mail
                    client.Send(message);
                    r.SetValues(true, "");
                }
                catch (SmtpException ex)
                {
                    r.SetValues(false, "SMTP Exception occurred while sending mail. Status Code: " + ex.StatusCode + "; Message: " + ex.Message);
                }
                catch (Exception ex)
                {
                    r.SetValues(false, "Error occurred while sending mail. Status Code: " + ex.Message);
                }
                finally
                {
                    client.Dispose();
                    client = null;
                    // Disposing the message releases the file handles held by its attachments.
                    message.Dispose();
                    message = null;
                }
            }
            else
            {
                r.SetValues(false, "SMTP Server configuration not set or incomplete.");
            }

            return r;
        }

        /// <summary>
        /// Performed prior any database calls. Initialized the database connection.
        /// </summary>
        /// <param name="zalvoviaAppID">Encapsulated Zalvovia Application ID corresponding to that of each Zalvovia application</param>
        public void InitializeMailClient(int zalvoviaAppID)
        {
            _zalvoviaApp = new ZalvoviaApp((ZalvoviaApplication)zalvoviaAppID);

            if (_zalvoviaApp.ValidAuth)
            {
                _dbContext = new DatabaseContext(_zalvoviaApp);
            }
            else
            {
                throw new UnauthorizedAccessException(_zalvoviaApp.AppDesc + " is not authorised for this period.");
            }
        }

        /// <summary>
        /// Sets the Encapsulated SMTP Server Configuration
        /// </summary>
        /// <param name="smtpConn">SmtpConnection containing the SMTP configuration details.</param>
        public void SetSMTPConnection(SmtpConnection smtpConn)
        {
            _smtpConn = smtpConn;
        }
        
        /// <summary>
        /// Retrieves the Encapsulated SMTP Server Configuration
        /// </summary>
        /// <returns>SmtpConnection containing the SMTP configuration details.</returns>
        public SmtpConnection GetSMTPConnection()
        {
            return _smtpConn;
        }

        /// <summary>
        /// Sends a test email message specified by the SMTP configuration of the current Zalvovia Application
        /// </summary>
        /// <param name="toAddress">Destination email address</param>
        /// <returns>Encapsulated Send Result to gauge success or failure of sending email.</returns>
        public ZalvoviaMailSendResult SendTestMailMessage(string toAddress)
        {
            ZalvoviaMailMessage message = new ZalvoviaMailMessage();
            // _smtpConn must be set first; if SetSMTPConnection has not been called, this line
            // throws NullReferenceException before validation runs.
            message.FromAddress = _smtpConn.FromAddress;
            message.ToAddress = toAddress;
            message.BodyText = "Test Email sent from PritaVo.";
            message.BodyHTML = false;
            message.FromDisplayName = "Zalvovia Email Test Service";
            message.Priority = EnumZalvoviaMessagePriority.Low;
            message.Subject = "PritaVo Test Message";

            return SendMail(message);
        }

        /// <summary>
        /// Sends an email message specified by a ZalvoviaMailMessage Obj instance.
        /// </summary>
        /// <param name="zalvoviaMailMsg">ZalvoviaMailMessage containing all infromation about the mail</param>
        /// <returns>Encapsulated Send Result to gauge success or failure of sending email.</returns>
        public ZalvoviaMailSendResult SendMailMessage(ZalvoviaMailMessage zalvoviaMailMsg)
        {
            return SendMail(zalvoviaMailMsg);
        }
    }

    /// <summary>
    /// Mail Message Container Object
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    public class ZalvoviaMailMessage : IZalvoviaMailMessage
    {
        private string _fromAddress;
        private string _fromDisplayName;
        private string _toAddress;
        private string _subject;
        private string _bodyText;
        private bool _bodyHTML;
        private EnumZalvoviaMessagePriority _priority;

        private List<string> _ccAddresses;
        private List<ZalvoviaMailAttachment> _attachments;

        /// <summary>
        /// Creates global FROM address
        /// </summary>
        /// <returns>MailAddress object</returns>
        private MailAddress GenerateFromAddress()
        {
            return new MailAddress(_fromAddress, _fromDisplayName);
        }
        /// <summary>
        ///  Creates the global TO address(s)
        /// </summary>
        /// <returns>MailAddress object</returns>
        private MailAddress GenerateToAddress()
        {
            return new MailAddress(_toAddress);
        }
        /// <summary>
        /// Pieces all Mailing CC Address components together
        /// </summary>
        /// <param name="message">Message object to attach CC components</param>
        private void SetMessageCCAddresses(MailMessage message)
        {
            if (_ccAddresses != null)
            {
                if (_ccAddresses.Count > 0)
                {
                    foreach (string address in _ccAddresses)
                    {
                        // An invalid CC address throws here, which also escapes SendMail as an
                        // exception.
                        message.CC.Add(new MailAddress(address));
                    }
                }
            }
        }
        /// <summary>
        /// Adds all the Mailing Attachment components together
        /// </summary>
        /// <param name="message">Message object to attach Attachment components</param>
        private void SetMessageAttachments(MailMessage message)
        {
            if (_attachments != null)
            {
                if (_attachments.Count > 0)
                {
                    foreach (ZalvoviaMailAttachment attachment in this._attachments)
                    {
                        // Attachments whose file no longer exists are skipped without reporting
                        // anything, so the message is sent without them.
                        if (attachment.ValidFilePath())
                        {
                            string path = attachment.FilePath;
                            ContentType cType = new System.Net.Mime.ContentType();
                            cType.MediaType = attachment.GetMediaTypeName();

                            // The Attachment keeps the file open until the MailMessage is
                            // disposed, which SendMail does in its finally block.
                            Attachment emailAttachment = new Attachment(path, cType);
                            message.Attachments.Add(emailAttachment);
                        }
                    }
                }
            }
        }
        #region Methods
        /// <summary>
        /// Attaches all the prepared parts together into one complete Mailing Message component
        /// </summary>
        /// <returns>A complete MailMessage object containing all details needed to Send a mail message.</returns>
        internal MailMessage GenerateMessage()
        {
            // MailAddress throws FormatException for an empty or malformed From or To address.
            // This runs before SendMail's try, so such errors reach the caller as exceptions and
            // not as a failed send result.
            MailMessage message = new MailMessage(this.GenerateFromAddress(), this.GenerateToAddress());

            message.Subject = _subject;
            message.Body = _bodyText;
            message.IsBodyHtml = _bodyHTML;

            this.SetMessageCCAddresses(message);
            this.SetMessageAttachments(message);

            // Out-of-range priority values leave MailMessage at its default Normal priority.
            switch (this._priority)
            {
                case EnumZalvoviaMessagePriority.Low:
                    message.Priority = MailPriority.Low;
                    break;
                case EnumZalvoviaMessagePriority.Normal:
                    message.Priority = MailPriority.Normal;
                    break;
                case EnumZalvoviaMessagePriority.High:
                    message.Priority = MailPriority.High;
                    break;
                default:
                    break;
            }

            return message;
        }

        /// <summary>
        /// Resets the CC Addresses List to a new empty instance
        /// </summary>
        public void ResetCCAddresses()
        {
            _ccAddresses = new List<string>();
        }
        /// <summary>
        /// Adds a CC Address to the CC Addresses List
        /// </summary>
        /// <param name="address">Mailto: email address to add to list</param>
        public void AddCCAddress(string address)
        {
            if (_ccAddresses == null)
            {
                this.ResetCCAddresses();
            }

            // Duplicate CC addresses are ignored; the comparison is an exact, case-sensitive
            // string match.
            if (!_ccAddresses.Contains(address))
            {
                _ccAddresses.Add(address);
            }
        }
        /// <summary>
        /// Removes a CC Address from the CC Addresses List
        /// </summary>
        /// <param name="address">Mailto: email address to remove from list</param>
        public void RemoveCCAddress(string address)
        {
            if (_ccAddresses != null)
            {
                if (_ccAddresses.Contains(address))
                {
                    _ccAddresses.Remove(address);
                }
            }
        }
        
        /// <summary>
        /// Resets the Mail Message Attachments List
        /// </summary>
        public void ResetAttachments()
        {
            _attachments = new List<ZalvoviaMailAttachment>();
        }

        /// <summary>
        /// Adds an attachment object to the Mail Message Attachments List
        /// </summary>
        /// <param name="attachment">ZalvoviaMailAttachment object encompassing specific 
        /// attachment details for use in Email</param>
        public void AddAttachment(ZalvoviaMailAttachment attachment)
        {
            bool duplicate = false;

            if (this._attachments == null)
            {
                ResetAttachments();
            }

            if (this._attachments.Count > 0)
            {
                foreach (ZalvoviaMailAttachment current in this._attachments)
                {
                    // Duplicates are detected by matching both type and path.
                    duplicate = (current.AttachmentType == attachment.AttachmentType)
                        & (current.FilePath == attachment.FilePath);

                    if (duplicate)
                    {
                        break;
                    }
                }
            }

            if (!duplicate)
            {
                _attachments.Add(attachment);
            }
        }
        /// <summary>
        /// Removes an attachment object from the attachments list
        /// </summary>
        /// <param name="attachment">ZalvoviaMailAttachment object encompassing specific 
        /// attachment details for use in Email (type and full path)</param>
        public void RemoveAttachment(ZalvoviaMailAttachment attachment)
        {
            if (_attachments != null)
            {
                foreach (ZalvoviaMailAttachment current in _attachments)
                {
                    //Attachments are matched by attachment type and file path
                    if ((current.AttachmentType == attachment.AttachmentType)
                        & current.FilePath == attachment.FilePath)
                    {
                        // Removing inside the foreach is only valid because the loop breaks at
                        // once; continuing to iterate after Remove would throw
                        // InvalidOperationException.
                        _attachments.Remove(current);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Returns an email address from the position in the list
        /// </summary>
        /// <param name="index">Position in list</param>
        /// <returns>Mailto: email address in string format</returns>
        public string GetCCAddressAtIndex(int index)
        {
            string r = "";

            if (this._ccAddresses != null)
            {
                // Only the upper bound is checked, so a negative index throws
                // ArgumentOutOfRangeException instead of returning "".
                if (_ccAddresses.Count > index)
                {
                    r = _ccAddresses[index];
                }
            }

            return r;
        }

        /// <summary>
        /// Returns an attachment from the position in the list
        /// </summary>
        /// <param name="index">Position in the list</param>
        /// <returns>ZalvoviaMailAttachment object encompassing specific 
        /// attachment details for use in Email</returns>
        public ZalvoviaMailAttachment GetAttachmentAtIndex(int index)
        {
            ZalvoviaMailAttachment r = null;

            if (this._attachments != null)
            {
                // As with CC addresses, a negative index throws ArgumentOutOfRangeException and
                // does not return null.
                if (_attachments.Count > index)
                {
                    r = _attachments[index];
                }
            }

            return r;
        }
        #endregion

        #region Accessors
        public string FromAddress
        {
            get
            {
                return _fromAddress;
            }
            set
            {
                _fromAddress = value;
            }
        }

        public string FromDisplayName
        {
            get
            {
                return _fromDisplayName;
            }
            set
            {
                _fromDisplayName = value;
            }
        }

        public string ToAddress
        {
            get { return _toAddress; }
            set { _toAddress = value; }
        }

        public string Subject
        {
            get { return _subject; }
            set { _subject = value; }
        }

        public string BodyText
        {
            get { return _bodyText; }
            set { _bodyText = value; }
        }

        public bool BodyHTML
        {
            get { return _bodyHTML; }
            set { _bodyHTML = value; }
        }

        public EnumZalvoviaMessagePriority Priority
        {
            get { return _priority; }
            set { _priority = value; }
        }

        public int CCAddressCount
        {
            get
            {
                if (_ccAddresses != null)
                {
                    return _ccAddresses.Count;
                }
                else
                {
                    return 0;
                }
            }
        }

        public int AttachmentCount
        {
            get
            {
                if (_attachments != null)
                {
                    return _attachments.Count;
                }
                else
                {
                    return 0;
                }
            }
        }
        #endregion
    }

    /// <summary>
    /// Mail Send Result Object
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    public class ZalvoviaMailSendResult : IZalvoviaMailSendResult
    {
        private bool _success;
        private string _errorMessage;

        internal void SetValues(bool success, string message)
        {
            _success = success;
            _errorMessage = message;
        }

        #region Accessors
        public bool Success
        {
            get { return _success; }
        }
        public string ErrorMessage
        {
            get { return _errorMessage; }
        }
        #endregion
    }

    /// <summary>
    /// SMTP Object that retains all SMTP configuration data from Database
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    public class SmtpConnection : ISmtpConnection
    {
        private string _hostAddress;
        private int _hostPort;
        private string _userName;
        private string _password;
        private bool _useSSL;
        private string _fromAddress;

        #region Accessors
        public string HostAddress
        {
            get { return _hostAddress; }
            set { _hostAddress = value; }
        }
        public int HostPort
        {
            get { return _hostPort; }
            set { _hostPort = value; }
        }
        public string UserName
        {
            get { return _userName; }
            set { _userName = value; }
        }
        public string Password
        {
            get { return _password; }
            set { _password = value; }
        }
        public bool UseSSL
        {
            get { return _useSSL; }
            set { _useSSL = value; }
        }
        public string FromAddress
        {
            get { return _fromAddress; }
            set { _fromAddress = value; }
        }
        #endregion

        #region Internal Methods
        /// <summary>
        /// Fashions basic authentication details based on SMTP user name and password.
        /// </summary>
        /// <returns>NetworkCredential object</returns>
        private NetworkCredential GenerateCredentials()
        {
            return new System.Net.NetworkCredential(_userName, _password);
        }
        /// <summary>
        /// Generates a send-ready SMTP Client from all the stored SMTP details.
        /// </summary>
        /// <returns>SmtpClient object</returns>
        internal SmtpClient GenerateClient()
        {
            SmtpClient smtpClient = new SmtpClient();

            smtpClient.Host = _hostAddress;
            // A port of zero or less keeps SmtpClient's default port.
            if (_hostPort > 0)
            {
                smtpClient.Port = _hostPort;
            }
            // Credentials are always supplied, since RequiredFieldsSet demands a user name and
            // password before any client is built.
            smtpClient.Credentials = this.GenerateCredentials();
            smtpClient.EnableSsl = _useSSL;

            return smtpClient;
        }

        /// <summary>
        /// Validates whether the stored SMTPConnection Object's values have appropriate data.
        /// </summary>
        /// <returns>Boolean</returns>
        internal bool RequiredFieldsSet()
        {
            // Port and SSL are optional; the four text settings must all be non-empty for sending
            // to proceed.
            return (!string.IsNullOrEmpty(_hostAddress)
                && !string.IsNullOrEmpty(_userName)
                && !string.IsNullOrEmpty(_password)
                && !string.IsNullOrEmpty(_fromAddress));
        }
        #endregion

    }
#endregion
}
