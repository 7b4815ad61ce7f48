using System;
using System.Diagnostics;
using System.Xml.Serialization;
using Ionic.Zip;
using System.Collections;
using System.Xml;
using System.Text;
using System.Collections.Generic;
using System.IO;
using System.Data;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.ComponentModel;
using Microsoft.Win32;
using System.Net;
using System.Threading;
using System.Security.Cryptography;

namespace BakUtils {
# region Serializations

[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
public class JobElementJob {

    private string databaseServerNameField;

    private string dBUserField;

    private string dBPasswordField;

    private bool enableLocalFolderBackupField;

    private string localFolderBackupField;

    private bool enableFTPBackupField;

    private string fTPServerField;

    private string fTPFolderField;

    private int fTPPortField;

    private string fTPUserField;

    private string fTPPasswordField;

    private bool enableEmailAckField;

    private string emailServerField;

    private string eMailUserField;

    private string eMailPasswordField;

    private string eMailDestinationField;

    private int scheduleField;

    private System.DateTime scheduleTimeField;

    private JobElementJobDatabases[] databasesField;

    private string idField;

    [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string DatabaseServerName {
        get {
            return this.databaseServerNameField;
        }
        set {
            this.databaseServerNameField = value;
        }
    }

    [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string DBUser {
        get {
            return this.dBUserField;
        }
        set {
            this.dBUserField = value;
        }
    }

    [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string DBPassword {
        get {
            return this.dBPasswordField;
        }
        set {
            this.dBPasswordField = value;
        }
    }

    [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public bool EnableLocalFolderBackup {
        get {
            return this.enableLocalFolderBackupField;
        }
        set {
            this.enableLocalFolderBackupField = value;
        }
    }

    [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string LocalFolderBackup {
        get {
            return this.localFolderBackupField;
        }
        set {
            this.localFolderBackupField = value;
        }
    }

    [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public bool EnableFTPBackup {
        get {
            return this.enableFTPBackupField;
        }
        set {
            this.enableFTPBackupField = value;
        }
    }

    [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string FTPServer {
        get {
            return this.fTPServerField;
        }
        set {
            this.fTPServerField = value;
        }
    }

    [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string FTPFolder {
        get {
            return this.fTPFolderField;
        }
        set {
            this.fTPFolderField = value;
        }
    }

    [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public int FTPPort {
        get {
            return this.fTPPortField;
        }
        set {
            this.fTPPortField = value;
        }
    }

    [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string FTPUser {
        get {
            return this.fTPUserField;
        }
        set {
            this.fTPUserField = value;
        }
    }

    [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string FTPPassword {
        get {
            return this.fTPPasswordField;
        }
        set {
            this.fTPPasswordField = value;
        }
    }

    [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public bool EnableEmailAck {
        get {
            return this.enableEmailAckField;
        }
        set {
            this.enableEmailAckField = value;
        }
    }

    [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string EmailServer {
        get {
            return this.emailServerField;
        }
        set {
            this.emailServerField = value;
        }
    }

    [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string EMailUser {
        get {
            return this.eMailUserField;
        }
        set {
            this.eMailUserField = value;
        }
    }

    [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string EMailPassword {
        get {
            return this.eMailPasswordField;
        }
        set {
            this.eMailPasswordField = value;
        }
    }

    [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string EMailDestination {
        get {
            return this.eMailDestinationField;
        }
        set {
            this.eMailDestinationField = value;
        }
    }

    [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public int Schedule {
        get {
            return this.scheduleField;
        }
        set {
            this.scheduleField = value;
        }
    }

    [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "time")]
    public System.DateTime ScheduleTime {
        get {
            return this.scheduleTimeField;
        }
        set {
            this.scheduleTimeField = value;
        }
    }

    [System.Xml.Serialization.XmlElementAttribute("Databases", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
    public JobElementJobDatabases[] Databases {
        get {
            return this.databasesField;
        }
        set {
            this.databasesField = value;
        }
    }

    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string id {
        get {
            return this.idField;
        }
        set {
            this.idField = value;
        }
    }
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
public class JobElementJobDatabases {

    private string valueField;

    [System.Xml.Serialization.XmlTextAttribute()]
    public string Value {
        get {
            return this.valueField;
        }
        set {
            this.valueField = value;
        }
    }
}


# endregion


#region AppSettings
[System.ComponentModel.DesignerCategory("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
public class AppSettings {
    public AppSettings() { }
    public AppSettings(AppSettings settOrig) {
        this.defaultLocalFolderField = settOrig.defaultLocalFolderField;
        this.defaultTempSharedFolderField = settOrig.defaultTempSharedFolderField;
        this.defaultFTPServerField = settOrig.defaultFTPServerField;
        this.defaultFTPFolderField = settOrig.defaultFTPFolderField;
        this.defaultFTPPortField = settOrig.defaultFTPPortField;
        this.defaultFTPUserField = settOrig.defaultFTPUserField;
        this.sMTPServerField = settOrig.sMTPServerField;
        this.eMailExpeditorUserNameField = settOrig.eMailExpeditorUserNameField;
        this.eMailExpeditorField = settOrig.eMailExpeditorField;
        this.eMailExpeditorPasswordField = settOrig.eMailExpeditorPasswordField;
        this.eMailDestinatarField = settOrig.eMailDestinatarField;
    }



    private string defaultLocalFolderField;

    private string defaultTempSharedFolderField;

    private string defaultFTPServerField;

    private string defaultFTPFolderField;

    private int defaultFTPPortField;

    private string defaultFTPUserField;

    private string sMTPServerField;

    private string eMailExpeditorUserNameField;

    private string eMailExpeditorField;

    private string eMailExpeditorPasswordField;

    private string eMailDestinatarField;

    [System.ComponentModel.Category("Folders")]
    [System.ComponentModel.Editor(typeof(System.Windows.Forms.Design.FolderNameEditor), typeof(System.Drawing.Design.UITypeEditor))]
    [System.ComponentModel.Description("Default local backup folder")]
    [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string DefaultLocalFolder {
        get {
            return this.defaultLocalFolderField;
        }
        set {
            this.defaultLocalFolderField = value;
        }
    }

    [System.ComponentModel.Category("Folders")]
    [System.ComponentModel.Editor(typeof(System.Windows.Forms.Design.FolderNameEditor), typeof(System.Drawing.Design.UITypeEditor))]
    [System.ComponentModel.Description("Temporary shared folder")]
    [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string DefaultTempSharedFolder {
        get {
            return this.defaultTempSharedFolderField;
        }
        set {
            this.defaultTempSharedFolderField = value;
        }
    }

    [System.ComponentModel.Category("FTP Settings")]
    [System.ComponentModel.Description("Default FTP Server")]
    [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string DefaultFTPServer {
        get {
            return this.defaultFTPServerField;
        }
        set {
            this.defaultFTPServerField = value;
        }
    }

    [System.ComponentModel.Category("FTP Settings")]
    [System.ComponentModel.Description("Default FTP folder")]
    [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string DefaultFTPFolder {
        get {
            return this.defaultFTPFolderField;
        }
        set {
            this.defaultFTPFolderField = value;
        }
    }

    [System.ComponentModel.Category("FTP Settings")]
    [System.ComponentModel.Description("Default FTP port")]
    [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public int DefaultFTPPort {
        get {
            return this.defaultFTPPortField;
        }
        set {
            this.defaultFTPPortField = value;
        }
    }

    [System.ComponentModel.Category("FTP Settings")]
    [System.ComponentModel.Description("Default FTP user name")]
    [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string DefaultFTPUser {
        get {
            return this.defaultFTPUserField;
        }
        set {
            this.defaultFTPUserField = value;
        }
    }

    [System.ComponentModel.Category("EMail Settings")]
    [System.ComponentModel.Description("SMTP Server")]
    [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string SMTPServer {
        get {
            return this.sMTPServerField;
        }
        set {
            this.sMTPServerField = value;
        }
    }

    [System.ComponentModel.Category("EMail Settings")]
    [System.ComponentModel.Description("EMail expeditor")]
    [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string EMailExpeditor {
        get {
            return this.eMailExpeditorField;
        }
        set {
            this.eMailExpeditorField = value;
        }
    }

    [System.ComponentModel.Category("EMail Settings")]
    [System.ComponentModel.Description("EMail expeditor user name")]
    [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string EMailExpeditorUserName {
        get {
            return this.eMailExpeditorUserNameField;
        }
        set {
            this.eMailExpeditorUserNameField = value;
        }
    }

    [System.ComponentModel.Category("EMail Settings")]
    [System.ComponentModel.Description("EMail expeditor password")]
    [System.ComponentModel.PasswordPropertyText(true)]
    [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string EMailExpeditorPassword {
        get {
            return this.eMailExpeditorPasswordField;
        }
        set {
            this.eMailExpeditorPasswordField = value;
        }
    }

    [System.ComponentModel.Category("EMail Settings")]
    [System.ComponentModel.Description("EMail destinator")]
    [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string EMailDestinatar {
        get {
            return this.eMailDestinatarField;
        }
        set {
            this.eMailDestinatarField = value;
        }
    }
}
#endregion

#region Database connection params
    public struct DatabaseConnType {
        public string sqlServerName;
        public string sqlUserName;
        public string sqlPassword;
    }
#endregion
#region FTP Settings
    public struct FTPSettingsType {
        public string FTPServer;
        public int FTPPort;
        public string FTPFolder;
        public string FTPUserName;
        public string FTPPassword;
    }
#endregion

#region FTP Operations
    public class FTPOps {
        public string ftpServer;
        public int ftpPort;
        public string ftpUser;
        public string ftpPassword;
        public const int dimMaxBufferTransfer = 10000000;
        public string folder;   //used with CheckDirectory
        public FTPOps() {
            this.ftpServer = "";
            this.ftpPort = 21;
            this.ftpUser = "";
            this.ftpPassword = "";
        }
        /// <summary>
        /// Verific specificarea unui server ftp.
        /// Se listeaza directorul root, prima oara in mod activ, apoi in mod pasiv
        /// </summary>
        public bool VerificaServerFTP(out string mesajEroare) {
            mesajEroare = "";

            //verificare preliminara
            if (this.ftpServer == "") {
                mesajEroare = "FTP Server not set";
                return false;
            }
            //prima listare in mod activ
            if (this.CheckListDirectories(ref mesajEroare, false, false))
                return true;
            return this.CheckListDirectories(ref mesajEroare, true, false); //a doua listare in mod pasiv
        }
        public bool CheckDirectory(out string mesajEroare) {
            mesajEroare = "";

            //verificare preliminara
            if (this.ftpServer == "") {
                mesajEroare = "FTP Server not set";
                return false;
            }
            //prima listare in mod activ
            if (this.CheckListDirectories(ref mesajEroare, false, true))
                return true;
            return this.CheckListDirectories(ref mesajEroare, true, true); //a doua listare in mod pasiv
        }
        /// <summary>
        /// Listeaza directorul root sau folderul specificat de pe serverul ftp
        /// </summary>
        private bool CheckListDirectories(ref string mesajEroare, bool bPasiv, bool bVerifFolder) {
            FtpWebRequest request;
            if (bVerifFolder)
                request = (FtpWebRequest)WebRequest.Create("ftp://" + this.ftpServer + ":" + this.ftpPort.ToString() + "/" + this.folder + "/");
            else
                request = (FtpWebRequest)WebRequest.Create("ftp://" + this.ftpServer + ":" + this.ftpPort.ToString());
            request.Method = WebRequestMethods.Ftp.ListDirectoryDetails;
            request.Credentials = new NetworkCredential(this.ftpUser, this.ftpPassword);
            request.Timeout = 60000; request.ReadWriteTimeout = 60000;
            request.KeepAlive = false;
            request.UseBinary = true;
            request.UsePassive = bPasiv;
            try {
                FtpWebResponse response = (FtpWebResponse)request.GetResponse();
                if (this.GetCode(response.StatusDescription) == 150) {
                    response.Close();
                    return true;
                } else {
                    response.Close();
                    mesajEroare = mesajEroare + "\r\n" + response.StatusDescription;
                    return false;
                }
            } catch (Exception ex) {
                mesajEroare = mesajEroare + "\r\n" + ex.Message;
                return false;
            }
        }
        /// <summary>
        /// Extrage codul din mesajul primit. Codul este textul pana la primul spatiu
        /// </summary>
        private int GetCode(string description) {
            int cod;
            int pozSpatiu = description.IndexOf(" ");
            description = description.Substring(0, pozSpatiu);
            cod = Convert.ToInt32(description);
            return cod;
        }
        /// <summary>
        /// Trimite un singur fisier la backup. Este necesar numele complet al fisierului
        /// </summary>
        public bool SendFileOverFTP(string csFisier, out string mesajEroare) {
            mesajEroare = "";
            if (this.SendFile(csFisier, ref mesajEroare, false)) //prima oara trimis cu USE PASIV=false -> „Transfer modern”->Active mode
                return true;
            else
                return this.SendFile(csFisier, ref mesajEroare, true); //a doua oara trimis cu USE PASIV=true	-> „Transfer pasiv”->Passive mode
        }
        /// <summary>
        /// Metoda care efectiv face trimiterea fisierului pe ftp. Direct in directorul root
        /// </summary>
        private bool SendFile(string csFisier, ref string mesajEroare, bool bPasiv) {
            FtpWebRequest request =
                (FtpWebRequest)WebRequest.Create("ftp://" + this.ftpServer + ":" + this.ftpPort.ToString()+"//"+Path.GetFileName(csFisier));
            request.Method = WebRequestMethods.Ftp.UploadFile;
            request.Credentials = new NetworkCredential(this.ftpUser, this.ftpPassword);
            request.Timeout = 60000; request.ReadWriteTimeout = 60000;
            request.KeepAlive = false;
            request.UseBinary = true;
            request.UsePassive = bPasiv;
            FileStream streamSursa = null;
            try {
                //citire din fisier:
                // Read and sent in pieces of dimMaxBufferTransfer bytes, so a large file is never
                // held in memory whole.
                streamSursa = File.OpenRead(csFisier);
                byte[] buffer = new byte[dimMaxBufferTransfer];
                //scriere in ftp
                Stream stm = request.GetRequestStream();
                int citit;
                while ((citit = streamSursa.Read(buffer, 0, dimMaxBufferTransfer)) > 0) {
                    stm.Write(buffer, 0, citit);
                }
                stm.Close();
                streamSursa.Close();
                //raspunsul de la FTP
                FtpWebResponse reply = (FtpWebResponse)request.GetResponse();
                string mesaj = reply.StatusDescription;
                reply.Close();
                if (this.GetCode(mesaj) == 226) {
                    return true;
                } else {
                    mesajEroare = mesajEroare + "\r\n" + mesaj;
                    return false;
                }
            } catch (Exception ex) {
                if (streamSursa != null)
                    streamSursa.Close();
                mesajEroare = mesajEroare + "\r\n" + ex.Message;
                return false;
            }
        }
    }
#endregion
#region Crypto operations
    public class Crypto {
        private string publicKey = "<RSAKeyValue><Modulus>hMIOAccLcRZkSW0Q8qPBD2FZr5jkFL/+r3ruy+qYZLOS+eW7woNLv4UmxgoSnvr/PwcA7BZTWmurHKzglFsRcAIAkD4w96qQhKR2TEzxjD4dQfocUTqUpgosVHGGvgUFAsFSIAJQn7bNyIvxIKZkSCa3GVvNEThJqwgO/+D8Iqs=</Modulus><Exponent>AQAB</Exponent></RSAKeyValue>";

        private string privateKey = "<RSAKeyValue><Modulus>hMIOAccLcRZkSW0Q8qPBD2FZr5jkFL/+r3ruy+qYZLOS+eW7woNLv4UmxgoSnvr/PwcA7BZTWmurHKzglFsRcAIAkD4w96qQhKR2TEzxjD4dQfocUTqUpgosVHGGvgUFAsFSIAJQn7bNyIvxIKZkSCa3GVvNEThJqwgO/+D8Iqs=</Modulus><Exponent>AQAB</Exponent><P>oDl1x/pE4Qi0wsN0FgbUH5uADwICpUBZmYTu/8bBGdrWnri+r8kiICkXs97qPnzT3l51zIVKTdKo0PaVBUbHTQ==</P><Q>1B2C8+W7aou0mXZoDV53BS9I43otRerGPI9cCxsvFCKWy1y+gcq21QKX/CMJ7DpLsI8phFOD0x8IL4lh7p9F1w==</Q><DP>HYm6Tv2yiRID0QwbcJwdqx4Nw7aJKlHsssKxFPJdUxjnDCfe76VS5z7sIbrs0ExO+uXLLcM86Y/2k1+CJZDg2Q==</DP><DQ>eLyzpZDGtUcAbbnwUGvM466elp0c2Adi/2W6xreafKOTof4QkmCI4YawbFylcUldfAqBX0kKaEnppuVUUTdn0Q==</DQ><InverseQ>PsH5iBgISwMUSN+94Uvs0E2uEd+sKpn4wFdIiux7Z2g6SsxC5/SsoT/T9PKvkJoDBjITa6CbxCz57gVl2LRmog==</InverseQ><D>cpG94M7UEv5OAgf77kpf3FQZQC9j9nxS4UHoP1bvuUg3+S3Hwe/pORlCAvrCYy0dhlkW9Ke3u3rbqt2O2rlU6+GZkEVIdpMkYq8OaYWRosSlpglsqhKMcOMYM1S/uVxvEPS+QYx+vdBxgZ6cY/k/0J5do9M8RYIpzH8lc4CX5HE=</D></RSAKeyValue>";
        /// <summary>
        /// encrypt a string
        /// </summary>
        public string EncryptString(string inputString) {
            int dwKeySize = 1024;
            RSACryptoServiceProvider  rsaCryptoServiceProvider = new RSACryptoServiceProvider(dwKeySize);
            rsaCryptoServiceProvider.FromXmlString(publicKey);
            int keySize = dwKeySize / 8;
            byte[] bytes = UTF32Encoding.UTF32.GetBytes(inputString);
            // The hash function in use by the .NET RSACryptoServiceProvider here is SHA1
            int maxLength = keySize - 42;
            int dataLength = bytes.Length;
            int iterations = dataLength / maxLength;
            StringBuilder stringBuilder = new StringBuilder();
            for( int i = 0;i <= iterations;i++ ) {
                byte[] tempBytes = new byte[ ( dataLength - maxLength * i > maxLength ) ? maxLength : dataLength - maxLength * i ];
                Buffer.BlockCopy( bytes, maxLength * i, tempBytes, 0, tempBytes.Length );
                byte[] encryptedBytes = rsaCryptoServiceProvider.Encrypt( tempBytes, true );
                // Be aware the RSACryptoServiceProvider reverses the order of encrypted bytes. It does this after encryption and before decryption.
                // If you do not require compatibility with Microsoft Cryptographic API (CAPI) and/or other vendors.
                // Comment out the next line and the corresponding one in the DecryptString function.
                Array.Reverse( encryptedBytes );
                // Why convert to base 64?
                // Because it is the largest power-of-two base printable using only ASCII characters
                stringBuilder.Append( Convert.ToBase64String( encryptedBytes ) );
            }
            return stringBuilder.ToString();
        }
        /// <summary>
        /// Dectypt a string
        /// </summary>
        public string DecryptString(string inputString) {
            int dwKeySize = 1024;
            RSACryptoServiceProvider rsaCryptoServiceProvider = new RSACryptoServiceProvider(dwKeySize);
            rsaCryptoServiceProvider.FromXmlString(privateKey);
            int base64BlockSize = ((dwKeySize / 8) % 3 != 0) ?
              (((dwKeySize / 8) / 3) * 4) + 4 : ((dwKeySize / 8) / 3) * 4;
            int iterations = inputString.Length / base64BlockSize;
            ArrayList arrayList = new ArrayList();
            for( int i = 0;i < iterations;i++ ) {
                byte[] encryptedBytes = Convert.FromBase64String( inputString.Substring( base64BlockSize * i, base64BlockSize ) );
                // Be aware the RSACryptoServiceProvider reverses the order of encrypted bytes after encryption and before decryption.
                // If you do not require compatibility with Microsoft Cryptographic API (CAPI) and/or other vendors.
                // Comment out the next line and the corresponding one in the EncryptString function.
                Array.Reverse( encryptedBytes );
                arrayList.AddRange( rsaCryptoServiceProvider.Decrypt( encryptedBytes, true ) );
            }
            return UTF32Encoding.UTF32.GetString( ( arrayList.ToArray( Type.GetType( "System.Byte" ) ) as byte[] ) );
        }
    }
#endregion
}
