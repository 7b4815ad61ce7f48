/*
 * A plain value holding one backup job's settings: the SQL connection, the databases, the folder
 * and FTP targets, the email recipient and the scheduling values. Clean resets them to empty
 * defaults.
 */
using System;

namespace BakUtils
{
    public struct JobType
    {
        public int id;
        public DatabaseConnType sqlConnData;
        public string[] databases;
        //salvare FTP
        public bool enableSaveToFTP;
        public FTPSettingsType ftpSettings;
        //copy to folder
        public bool enableSaveToFolder;
        public string folder;
        //notification
        public bool enableEMailConfirmation;
        public string EmailDestinatar;
        //Repetition scheduling
        public int schedule;
        public DateTime timeSchedule;
        public int type;

        /// <summary>
        /// Resets every field except id. databases becomes null, FTPPort goes back to 21, the
        /// standard FTP control port, and timeSchedule takes the current time.
        /// </summary>
        public void Clean()
        {
            sqlConnData.sqlServerName = "";
            sqlConnData.sqlUserName = "";
            sqlConnData.sqlPassword = "";
            databases = null;
            enableSaveToFTP = false;
            ftpSettings.FTPFolder = "";
            ftpSettings.FTPPassword="";
            ftpSettings.FTPPort = 21;
            ftpSettings.FTPServer="";
            ftpSettings.FTPUserName="";
            enableSaveToFolder = false;
            folder = "";
            enableEMailConfirmation = false;
            EmailDestinatar = "";
            schedule = 0;
            timeSchedule = DateTime.Now;
            type = 0;
        }
    }
}
