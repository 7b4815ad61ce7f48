/*
 * Backs up each database named in a job to this machine's shared temp folder, packages the file,
 * copies it to a folder and/or an FTP server, mails a report, and deletes the local files.
 * PerformBackup drives the whole run while holding a machine-wide named semaphore. For each
 * database it calls ZipFisier to make the package, FTPOps to upload it and SendMailAck to notify,
 * and logs each outcome through WriteToLog. The LicenseData checks decide whether the package is a
 * zip archive or a plain copy with a .bk extension. A failed database is logged and makes the
 * overall result false, but the loop still goes on to the next one.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Mail;
using System.Data;
using System.Data.SqlClient;
using Ionic.Zip;
using System.Threading;
using System.Diagnostics;

namespace BakUtils
{
    /// <summary>
    /// The only instance field is the semaphore handle, and each PerformBackup call overwrites it.
    /// </summary>
    public class ExecBak
    {
        /// <summary>
        /// A new handle to the machine-wide named semaphore is created on each PerformBackup call
        /// and closed before it returns.
        /// </summary>
        private Semaphore sem;

        #region EventLog and error handling
        /// <summary>
        /// Writes a message to the Windows event log under the source BakSQLOverFTP. Any failure,
        /// such as lacking the rights to register the source, is swallowed, so a logging error does
        /// not propagate to the caller.
        /// </summary>
        public static void WriteToLog(string mesaj, EventLogEntryType type)
        {
            try
            {
                // EventLog.Exists tests for a log with this name. When the log is missing, the
                // source is registered into a new log of the same name, which normally needs
                // administrative rights.
                if (!EventLog.Exists("BakSQLOverFTP"))
                {
                    EventLog.CreateEventSource("BakSQLOverFTP", "BakSQLOverFTP");
                }

                using (EventLog eLog = new EventLog())
                {
                    eLog.Source = "BakSQLOverFTP";

                    eLog.WriteEntry(mesaj, type);
                }
            }
            catch (Exception)
            {
            }
        }
        #endregion
        /// <summary>
        /// Executes the backup job
        /// </summary>
        /// <param name="job">The job to be executed</param>
        /// <param name="appSettings">The Application settings</param>
        /// <param name="bPartialSuccess">Returns the success of the operation</param>
        /// <returns>True if success, False if fail</returns>
        public bool PerformBackup(JobType job, AppSettings appSettings, out bool bPartialSuccess)
        {
            //The entire operation should be part of a LOCKING MECHANISM so that only one operation would be executed at a time
            //NamedMutex would be a good solution, but the Single-Instance Application architecture does not grant a secure execution
            //by the parent process of windows call of the executable itself
            sem = new Semaphore(1, 1, "MySemaphore");
            // bRet starts true and is only ever lowered. A failed database, copy, upload or mail
            // makes the whole call return false.
            bool bRet = true;
            // The semaphore has a count of 1 and a maximum of 1 under a fixed name. If another
            // process is already inside a backup, this waits at most one second, then gives up and
            // returns false with no partial success.
            if (!sem.WaitOne(1000))
            {
                sem.Close();
                bPartialSuccess = false;
                return false;
            }
            // bPartialSuccess is raised once any database reaches the folder or the FTP server and
            // is never reset. It can therefore be true even when bRet ends false.
            bPartialSuccess = false;
            try
            {

                // One timestamp is taken for the whole run, so every database of the job gets the
                // same date suffix.
                DateTime now=DateTime.Now;

                // Builds a SQL authentication connection string with no initial catalog, because
                // the BACKUP statement names the database. ConnectTimeout is in seconds.
                SqlConnectionStringBuilder csb = new SqlConnectionStringBuilder();
                csb.DataSource = job.sqlConnData.sqlServerName;
                csb.UserID = job.sqlConnData.sqlUserName;
                csb.Password = job.sqlConnData.sqlPassword;
                csb.ConnectTimeout = 60;
                string connectionString = csb.ConnectionString;

                
                //we'll need a local working folder for the hack: BACKUP SQL DATABASE cannot specify a remote database backup file
                string folderWork = "\\\\" + System.Net.Dns.GetHostName() + "\\" +appSettings.DefaultTempSharedFolder;
                string backupFile;

                // One connection is shared by every database. It is opened before and closed after
                // each BACKUP, and closed again in the catch if the statement throws.
                SqlConnection conn = new SqlConnection(connectionString);
                // A null databases array throws on GetLength, lands in the outer catch and makes
                // the call return false.
                for (int i = 0; i < job.databases.GetLength(0); i++)
                {
                    // For a database Sales on host SRV with temp share tmp, this gives
                    // \\SRV\tmp\Sales. followed by the run's date as yyyy.MM.dd, and .bak is added
                    // for the statement.
                    backupFile = folderWork + "\\" + job.databases[i] + now.ToString(".yyyy.MM.dd");

                    // BACKUP runs on the SQL Server machine, so the target must be a UNC path that
                    // server can write to. INIT overwrites any backup set already in the file, so
                    // a second run on the same day replaces the earlier one.
                    string SQLBackup = "BACKUP DATABASE @dbName TO  DISK = @backupFile WITH NOFORMAT, INIT,  NAME = @backupName, SKIP, NOREWIND, NOUNLOAD,  STATS = 10;";

                    SqlCommand oComm = new SqlCommand(SQLBackup, conn);
                    // 300 seconds is the limit for one database's backup. A slower backup raises
                    // an exception that the inner catch logs.
                    oComm.CommandTimeout = 300;
                    oComm.CommandType = CommandType.Text;
                    // The database name and file path are bound as parameters, which BACKUP
                    // DATABASE accepts in place of literals.
                    oComm.Parameters.AddWithValue("@dbName", job.databases[i]);
                    oComm.Parameters.AddWithValue("@backupFile", backupFile + ".bak");
                    oComm.Parameters.AddWithValue("@backupName", job.databases[i] + "-Full Database Backup");

                    try
                    {
                        conn.Open();
                        oComm.ExecuteNonQuery();
                        conn.Close();

                        // The .bak suffix is appended only after the backup succeeds, so the
                        // deletes below target the file SQL Server wrote.
                        backupFile += ".bak";

                        //comprimam backup-ul
                        bool bLic = true;

                        // The && chain stops at the first failed check. chkFile also tests that
                        // license.xml exists and advances the shared key string that the next two
                        // checks finish building.
                        if (!(LicenseData.chkFile() && LicenseData.chkSign() && LicenseData.chkSID()))
                            bLic = false;

                        // Path.ChangeExtension replaces only the last extension, so
                        // Sales.yyyy.MM.dd.bak becomes Sales.yyyy.MM.dd.zip when licensed and
                        // Sales.yyyy.MM.dd.bk when not.
                        string zipFile;
                        if (bLic)
                            zipFile = Path.ChangeExtension(backupFile, "zip");
                        else
                            zipFile = Path.ChangeExtension(backupFile, "bk");

                        // If packaging fails, the .bak is deleted and the database counts as
                        // failed. No copy, upload or mail happens for that database.
                        if (ZipFisier(backupFile, zipFile, bLic))
                        {
                            bool bSaveFile;
                            bool bSendFTP;
                            string message="";
 
                            bSaveFile = false;
                            bSendFTP = false;
                            // The report is rebuilt for each database, so with email enabled one
                            // message is sent per database, made of fragments that start with br
                            // tags.
                            message = "Message from BakSQLOverFTP running on " + System.Net.Dns.GetHostName();
                            #region backup copy to folder
                            // The copy overwrites a file of the same name in the target folder. A
                            // copy failure is logged and added to the report but does not stop the
                            // FTP upload.
                            if (job.enableSaveToFolder)
                            {
                                //destination path
                                string destPath = job.folder + "\\" + Path.GetFileName(zipFile);
                                try
                                {
                                    System.IO.File.Copy(zipFile, destPath, true);
                                    string mesaj2 = "<br/>Saved " + job.sqlConnData.sqlServerName + " | " + job.databases[i] + " database to file " + destPath;
                                    message += mesaj2 + " / " + System.DateTime.Now.ToString();
                                    WriteToLog(mesaj2, System.Diagnostics.EventLogEntryType.Information);

                                    bSaveFile = true;
                                }
                                catch (Exception ex)
                                {
                                    bRet = false;
                                    string mesaj2 = "<br>Error saving " + job.sqlConnData.sqlServerName + " | " + job.databases[i] + " database to file " + destPath;
                                    mesaj2 += " error: " + ex.Message;
                                    WriteToLog(mesaj2, System.Diagnostics.EventLogEntryType.Error);
                                    message += mesaj2 + " / " + System.DateTime.Now.ToString();
                                }
                            }
                            #endregion
                            #region ftp send operations
                            if (job.enableSaveToFTP)
                            {
                                string error;
                                // A new FTPOps is filled from the job's FTP settings for each
                                // database. Failure comes back through the return value and the
                                // error text.
                                FTPOps ftpOps = new FTPOps();
                                ftpOps.ftpServer = job.ftpSettings.FTPServer;
                                ftpOps.folder = job.ftpSettings.FTPFolder;
                                ftpOps.ftpPort=job.ftpSettings.FTPPort;
                                ftpOps.ftpUser = job.ftpSettings.FTPUserName;
                                ftpOps.ftpPassword = job.ftpSettings.FTPPassword;
                                if (!ftpOps.SendFileOverFTP(zipFile, out error))
                                {
                                    bRet = false;
                                    string mesaj2 = "<br>Error sending " + job.sqlConnData.sqlServerName + " | " + job.databases[i] + " database to FTP server " + job.ftpSettings.FTPServer + "\\" + job.ftpSettings.FTPFolder;
                                    mesaj2 += " error: " + error;
                                    WriteToLog(mesaj2, System.Diagnostics.EventLogEntryType.Error);
                                    message += mesaj2 + " / " + System.DateTime.Now.ToString();
                                }
                                else
                                {
                                    string mesaj2 = "<br>Sent " + job.sqlConnData.sqlServerName + " | " + job.databases[i] + " database to FTP server " + job.ftpSettings.FTPServer + "\\" + job.ftpSettings.FTPFolder;
                                    WriteToLog(mesaj2, System.Diagnostics.EventLogEntryType.Information);
                                    message += mesaj2 + " / " + System.DateTime.Now.ToString();

                                    bSendFTP = true;
                                }
                            }
                            #endregion
                            #region email notification of action
                            // If SendMailAck fails by both of its routes, the run reports failure
                            // even though the backup itself was stored.
                            if (job.enableEMailConfirmation)
                            {
                                if (!SendMailAck(appSettings.SMTPServer, appSettings.EMailExpeditor, appSettings.EMailExpeditorUserName,
                                    appSettings.EMailExpeditorPassword, job.EmailDestinatar, message))
                                    bRet = false;
                            }
                            #endregion

                            if (bSendFTP || bSaveFile) bPartialSuccess = true;

                            //stergem fisierele
                            File.Delete(zipFile);
                            // Both local files are removed after the outputs, whatever their
                            // outcome, so a failed copy and upload leaves no local archive. A
                            // delete error falls to the catch below.
                            File.Delete(backupFile);
                        }
                        else
                        {
                            File.Delete(backupFile);
                            bRet = false;
                        }
                    }
                    catch (Exception ex)
                    {
                        // Any exception from the BACKUP through to the deletes is logged here, and
                        // the loop continues with the next database. Closing an already closed
                        // SqlConnection does nothing.
                        conn.Close();
                        bRet = false;
                        WriteToLog(ex.Message, System.Diagnostics.EventLogEntryType.Error);
                    }
                }
            }
            catch (Exception ex)
            {
                // Catches failures outside the per-database block, such as a null databases array
                // or a failed host name lookup.
                bRet = false;
                WriteToLog(ex.Message, System.Diagnostics.EventLogEntryType.Error);
            }
            finally
            {
                // Once the wait has succeeded, the slot is released and the handle closed on every
                // path, so the next run in any process can acquire it.
                sem.Release();
                sem.Close();
            }
            return bRet;
        }
        #region zip file
        /// <summary>
        /// Makes fileZip from fileIn: a DotNetZip archive holding the file when bLicentiat is true,
        /// otherwise a plain overwriting copy. Errors are logged and returned as false, which makes
        /// PerformBackup delete the .bak and count the database as failed.
        /// </summary>
        private bool ZipFisier(string fileIn, string fileZip, bool bLicentiat)
        {
            try
            {
                if (bLicentiat)
                {
                    using (ZipFile zip = new ZipFile())
                    {
                        zip.AddFile(fileIn);
                        zip.Save(fileZip);
                    }
                }
                else
                    System.IO.File.Copy(fileIn, fileZip, true);
                  
                            
            }
            catch (Exception ex)
            {
                WriteToLog(ex.Message, EventLogEntryType.Error);
                return false;
            }
            return true;
        }
        #endregion
        #region email alert
        /// <summary>
        /// Tries the configured SMTP server when both the server and the user name are non-empty.
        /// If that route is skipped or throws, it falls back to an SMTP service on this machine
        /// with the process's default network credentials. Returns true as soon as either route
        /// sends, and false only when the fallback also fails.
        /// </summary>
        public bool SendMailAck(string SMTPServer, string emailExp, string usrName,string passwd,string destination, string mesaj)
        {
            if (SMTPServer != "" && usrName != "")
            {
                try
                {
                    MailMessage mail = new MailMessage();
                    mail.To.Add(new MailAddress(destination));
                    mail.From = new MailAddress(emailExp);
                    mail.Subject = "Backup SQL";
                    // The body holds the HTML fragments built by PerformBackup, so this route
                    // sends it as HTML.
                    mail.IsBodyHtml = true;
                    mail.Body = mesaj;

                    SmtpClient smtpClient = new SmtpClient(SMTPServer);
                    smtpClient.Credentials  =new NetworkCredential(usrName,passwd);

                    smtpClient.Send(mail);

                    mail.Dispose();

                    string mesaj1 = "Sent email message to " + destination;
                    WriteToLog(mesaj1, System.Diagnostics.EventLogEntryType.Information);
                    return true;
                }
                catch (Exception ex)
                {
                    string mesaj1 = "Error sending email message with SMTP Server " + SMTPServer + ", user " + usrName + "; details: " + ex.Message;
                    WriteToLog(mesaj1, System.Diagnostics.EventLogEntryType.Error);
                }
            }

            //try sendind from local machine...
            try
            {
                // A recipient that is empty or not an address throws here, and is reported below.
                MailMessage mail1 = new MailMessage();
                mail1.To.Add(destination);
                mail1.From = new MailAddress("noreply@mailer.example");
                mail1.Subject = "Backup SQL";
                mail1.Body = mesaj;

                // The fallback addresses an SMTP server by this machine's host name. It leaves
                // IsBodyHtml at its default of false, so the br markup in the report arrives as
                // plain text.
                SmtpClient smtpClient = new SmtpClient(System.Net.Dns.GetHostName());
                smtpClient.Credentials = System.Net.CredentialCache.DefaultNetworkCredentials;

                smtpClient.Send(mail1);
                string mesaj1 = "Sent email message to " + destination;
                WriteToLog(mesaj1, System.Diagnostics.EventLogEntryType.Information);
                return true;
            }
            catch (Exception ex)
            {
                string mesaj1 = "Error sending email message to " + destination + "; details: " + ex.Message;
                WriteToLog(mesaj1, System.Diagnostics.EventLogEntryType.Error);
                return false;
            }
        }
        #endregion

    }
}
