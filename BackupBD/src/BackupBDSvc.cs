/*
 * Runs a Windows service that reads application settings and backup job definitions from XML files
 * in its own folder, then starts one worker thread per job. Each worker loops: it works out the
 * next scheduled moment from a weekday bit mask and a time of day, waits on a shared manual-reset
 * event until that moment, then calls ExecBak.PerformBackup, retrying a failed run at ten-minute
 * intervals. OnStart fills the static settings before LoadJobs starts any worker, so every worker
 * sees them already loaded. OnStop sets the event so waiting workers return, then aborts the
 * threads. License counts cap how many jobs and databases are loaded, and an installer class
 * registers the service to run as LocalSystem and start automatically.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration.Install;
using System.ServiceProcess;
using System.Threading;
using System.Diagnostics;
using System.IO;
using System.Xml.Serialization;
using BakUtils;
using System.ComponentModel;

namespace BackupBD
{
	static class Program
	{
		static void Main()
		{
			ServiceBase[] ServicesToRun;
			ServicesToRun = new ServiceBase[] { new ServiceBakBD() };
			// ServiceBase.Run hands the instance to the service control manager and blocks until
			// the service process ends.
			ServiceBase.Run(ServicesToRun);
		}
	}

	/// <summary>
	/// RunInstaller(true) lets installation tools find this class and run its installers when the
	/// assembly is installed.
	/// </summary>
	[RunInstaller(true)]
	public class InstallerSvc : System.Configuration.Install.Installer
	{
		private ServiceProcessInstaller serviceProcessInstallerSimple;
		private ServiceInstaller serviceInstallerSimple;
		private System.ComponentModel.IContainer components = null;

		public InstallerSvc()
		{
			InitializeComponent();
		}

		public override void Install(IDictionary stateSaver)
		{
			base.Install(stateSaver);
		}

		public override void Commit(IDictionary savedState)
		{
			base.Commit(savedState);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// The process installer runs the service under LocalSystem, so no user name or password is
		/// needed. The service installer registers it as "backupBD" with automatic start.
		/// </summary>
		private void InitializeComponent()
		{
			this.serviceProcessInstallerSimple = new ServiceProcessInstaller();
			this.serviceInstallerSimple = new ServiceInstaller();

			// Service Account Information
			this.serviceProcessInstallerSimple.Account = ServiceAccount.LocalSystem;
			this.serviceProcessInstallerSimple.Password = null;
			this.serviceProcessInstallerSimple.Username = null;

			// Service Information
			this.serviceInstallerSimple.ServiceName = "backupBD";
			this.serviceInstallerSimple.StartType = ServiceStartMode.Automatic;

			// Add Installers to Collection
			Installers.AddRange(new Installer[] { serviceProcessInstallerSimple, serviceInstallerSimple });
		}
	}

	public class ServiceBakBD : ServiceBase
	{
		/// <summary>
		/// Static so the static worker method can pass it to every PerformBackup call. Each OnStart
		/// replaces it.
		/// </summary>
		protected static AppSettings appSettings;

		/// <summary>
		/// Keeps every started worker so OnStop can abort the ones still running and then clear the
		/// list.
		/// </summary>
		private List<Thread> listThreads;
		/// <summary>
		/// Manual reset: once OnStop sets it, it stays signalled, so every worker wakes at its next
		/// wait, not just one of them.
		/// </summary>
		private static EventWaitHandle setEvent = new EventWaitHandle(false, EventResetMode.ManualReset);

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.ServiceName = "SvcBakSQL";
		}

		/// <summary>
		/// Created in InitializeComponent and disposed in Dispose.
		/// </summary>
		IContainer components = null;

		public ServiceBakBD()
		{
			listThreads = new List<Thread>();
			InitializeComponent();
		}

		/// <summary>
		/// The XML files are opened by relative path, so the current directory is moved to the
		/// service's folder before anything is read. Settings are loaded before jobs because the
		/// workers read appSettings.
		/// </summary>
		protected override void OnStart(string[] args)
		{
			Directory.SetCurrentDirectory(AppDomain.CurrentDomain.BaseDirectory);

			LoadAppSettings();
			LoadJobs();
		}

		/// <summary>
		/// Deserializes AppSettings.xml into the static settings and decrypts the e-mail password
		/// in place when it is non-empty. Any failure, including a failed decryption, is logged and
		/// replaces the settings with empty strings and FTP port 21, so the jobs still start.
		/// </summary>
		private void LoadAppSettings()
		{
			StreamReader myStreamReader = null;
			try
			{
				myStreamReader = new StreamReader("AppSettings.xml");
				XmlSerializer serializer = new XmlSerializer(typeof(AppSettings));
				appSettings = (AppSettings)serializer.Deserialize(myStreamReader);

				if (appSettings.EMailExpeditorPassword != "")
				{
					Crypto MyCrypto = new Crypto();
					appSettings.EMailExpeditorPassword = MyCrypto.DecryptString(appSettings.EMailExpeditorPassword);
				}

				myStreamReader.Close();
			}
			catch (Exception e)
			{
				if (myStreamReader != null)
					myStreamReader.Close();
				ExecBak.WriteToLog(e.Message, System.Diagnostics.EventLogEntryType.Error);
				appSettings = new AppSettings();
				appSettings.DefaultFTPFolder = "";
				appSettings.DefaultFTPPort = 21;
				appSettings.DefaultFTPServer = "";
				appSettings.DefaultFTPUser = "";
				appSettings.DefaultLocalFolder = "";
				appSettings.DefaultTempSharedFolder = "";
				appSettings.EMailDestinatar = "";
				appSettings.EMailExpeditorPassword = "";
				appSettings.EMailExpeditorUserName = "";
				appSettings.SMTPServer = "";
			}
		}

		/// <summary>
		/// Reads BackupJobs.xml, turns each job element into a JobType within the license limits,
		/// and starts one thread running BakWork for each job.
		/// </summary>
		protected void LoadJobs()
		{
			// OnStop leaves the event signalled. Without this reset a service started again would
			// see a set event and every new worker would return at its first wait.
			setEvent.Reset();

			int sqlNrJobsLicense = LicenseData.chkNumberJobs();
			int sqlNrDatabasesLicense = LicenseData.chkNumberDatabases();
			int nrDBsCopiate = 0;

			StreamReader myStreamReader = null;
			XmlSerializer xmlReader;
			JobElement myJob;

			// se deseriaza job-urile
			try
			{
				myStreamReader = new StreamReader("BackupJobs.xml");
				xmlReader = new XmlSerializer(typeof(JobElement));
				myJob = (JobElement)xmlReader.Deserialize(myStreamReader);
				myStreamReader.Close();
			}
			catch (Exception e)
			{
				if (myStreamReader != null)
					myStreamReader.Close();
				ExecBak.WriteToLog(e.Message, System.Diagnostics.EventLogEntryType.Error);
				// With an unreadable jobs file no worker starts; the error only reaches the event
				// log.
				return;
			}

			// se incarca job-urile
			// A file with no jobs (the config program writes one when the last job is removed)
			// starts no worker.
			if (myJob.Items == null)
				return;
			Crypto MyCrypto = new Crypto();
			// Only the first sqlNrJobsLicense jobs are loaded. For example, 5 jobs with a license
			// of 3 start workers for jobs 0, 1 and 2.
			for (int i = 0; i < myJob.Items.GetLength(0) && i < sqlNrJobsLicense; ++i)
			{
				JobType j = new JobType();

				j.id = Convert.ToInt32(myJob.Items[i].id);
				j.type = 1;

				j.sqlConnData.sqlServerName = myJob.Items[i].DatabaseServerName;
				j.sqlConnData.sqlUserName = myJob.Items[i].DBUser;
				// The database and FTP passwords are stored encrypted and are decrypted here, once
				// per job, before the worker gets them.
				j.sqlConnData.sqlPassword = MyCrypto.DecryptString(myJob.Items[i].DBPassword);

				j.enableSaveToFolder = myJob.Items[i].EnableLocalFolderBackup;
				j.folder = myJob.Items[i].LocalFolderBackup;

				j.enableSaveToFTP = myJob.Items[i].EnableFTPBackup;
				j.ftpSettings.FTPServer = myJob.Items[i].FTPServer;
				j.ftpSettings.FTPPort = myJob.Items[i].FTPPort;
				j.ftpSettings.FTPFolder = myJob.Items[i].FTPFolder;
				j.ftpSettings.FTPUserName = myJob.Items[i].FTPUser;
				j.ftpSettings.FTPPassword = MyCrypto.DecryptString(myJob.Items[i].FTPPassword);

				j.enableEMailConfirmation = myJob.Items[i].EnableEmailAck;
				j.EmailDestinatar = myJob.Items[i].EMailDestination;
				j.schedule = myJob.Items[i].Schedule;
				DateTime dNow = DateTime.Now;
				// Only Hour and Minute of this value are used later; the date part is today and is
				// ignored by the scheduler.
				j.timeSchedule = new DateTime(
					dNow.Year, dNow.Month, dNow.Day,
					myJob.Items[i].ScheduleTime.Hour,
					myJob.Items[i].ScheduleTime.Minute,
					0
					);
				// Databases are shared out against the license in job order. With a license of 10:
				// a job with 4 databases gets all 4 (0+4 < 10, count 4); a next job with 6 goes to
				// the else branch (4+6 is not < 10) and gets 10-4 = 6, count 10; any later job
				// gets an empty array but still gets a worker.
				if (nrDBsCopiate + myJob.Items[i].Databases.GetLength(0) < sqlNrDatabasesLicense)
				{
					j.databases = new string[myJob.Items[i].Databases.GetLength(0)];
					for (int k = 0; k < myJob.Items[i].Databases.GetLength(0); ++k)
					{
						j.databases[k] = myJob.Items[i].Databases[k].Value;
					}
					nrDBsCopiate += myJob.Items[i].Databases.GetLength(0);
				}
				else
				{
					j.databases = new string[sqlNrDatabasesLicense - nrDBsCopiate];
					for (int k = 0; k < sqlNrDatabasesLicense - nrDBsCopiate; ++k)
					{
						j.databases[k] = myJob.Items[i].Databases[k].Value;
					}
					nrDBsCopiate = sqlNrDatabasesLicense;
				}

				// The thread is not marked as background, and the JobType travels to BakWork as
				// its start parameter.
				Thread servWorker = new Thread(BakWork);
				servWorker.Start(j);
				listThreads.Add(servWorker);
			}
		}

		/// <summary>
		/// Worker loop for one job. The outer loop asks for the next slot, and the inner loop waits
		/// for it, runs the backup and retries on failure. It returns only when setEvent is
		/// signalled during a wait.
		/// </summary>
		public static void BakWork(object data)
		{
			JobType j = (JobType)data;
			bool ret;
			ExecBak bakObj = new ExecBak();

			while (true)
			{
				DateTime tExact;
				// Retry counter, reset to zero for each new slot.
				int i = 0;
				ret = GetTimpPanaLaBackup(j.schedule, j.timeSchedule, out tExact);
				if (!ret)
				{
					// This is reached when the job has no weekday or the semaphore timed out. It
					// waits one minute before trying again, unless a stop is signalled first.
					ret = setEvent.WaitOne(60000, false);
					if (ret) return;
					continue;
				}

				// Leaves by break once the slot's backup has succeeded or used all its retries;
				// the outer loop then asks for the following slot.
				while (true)
				{
					DateTime tNow = DateTime.Now;
					if (tNow > tExact)
					{
						bool success;
                        bakObj.PerformBackup(j, appSettings, out success);
						// A failed run is repeated 10 minutes later up to three times, so one slot
						// gets at most four attempts. After a success at, say, 02:00:05, the next
						// call sees today's 02:00 already past and picks a later scheduled day.
						if (success == false && i < 3)
						{
							tExact = DateTime.Now.AddMinutes(10);
							++i;
							continue;
						}
						else
							break;
					}
					else
					{
                        // Waits for the time left until the slot. WaitOne returns true only when
                        // OnStop sets the event, which ends the worker; a timeout goes round the
                        // loop again.
                        var tWait = tExact.Subtract(tNow);
						ret = setEvent.WaitOne(tWait, false);
						if(ret) return;
						// The clock is read again after the wait, and the test is strictly later
						// than tExact, so a wait ending at or before tExact just waits once more.
						continue;
					}
				}
			}
		}

		/// <summary>
		/// A named semaphore with one slot, so schedule calculations run one at a time, across
		/// processes too, since the name is system-wide.
		/// </summary>
		private static Semaphore sem = new Semaphore(1, 1, "BackBDCalcule");

		/// <summary>
		/// Finds the next backup moment for a weekday bit mask and a time of day, using only the
		/// Hour and Minute of tBak. It returns false when no weekday bit is set in schedule or the
		/// semaphore is not obtained within 10 seconds, and true in every other case, including after
		/// a caught exception.
		/// </summary>
		private static bool GetTimpPanaLaBackup(int schedule, DateTime tBak, out DateTime tExactBackup)
		{
			// The out value must be set on every path; callers ignore it when the result is false.
			tExactBackup = DateTime.Now;

			// A job with no weekday has no slot. The caller waits 60 seconds and then asks again.
			if ((schedule & 0x7F) == 0) return false;

			// Waits at most 10 seconds. On timeout the worker takes the 60-second retry path in
			// BakWork.
			bool bSem = sem.WaitOne(10 * 1000, false);
			if (!bSem) return false;

			try
			{
				DateTime tNow = DateTime.Now;
				DayOfWeek d = tNow.DayOfWeek;
				// Today's date with the job's hour and minute, seconds zero, used to decide
				// whether today's slot is still ahead.
				DateTime tValoarea = new DateTime(
					tNow.Year, tNow.Month, tNow.Day,
					tBak.Hour, tBak.Minute, 0
					);
				// This is the offset in days from today. A day bit is set, so the search below
				// always finds one.
				int day_wk = -1;

				// Today's slot has passed, so the search starts tomorrow, and today's own weekday
				// is reached only at offset 7. Example: Wednesday 15:00, slot 14:00, only Monday
				// set gives 5, the next Monday at 14:00.
				if (tValoarea < tNow)
				{
					switch (d)
					{
						case DayOfWeek.Monday:
							if ((schedule & (int)DaySchedule.Tuesday) != 0)
								day_wk = 1;
							else
								if ((schedule & (int)DaySchedule.Wednesday) != 0)
									day_wk = 2;
								else
									if ((schedule & (int)DaySchedule.Thursday) != 0)
										day_wk = 3;
									else
										if ((schedule & (int)DaySchedule.Friday) != 0)
											day_wk = 4;
										else
											if ((schedule & (int)DaySchedule.Saturday) != 0)
												day_wk = 5;
											else
												if ((schedule & (int)DaySchedule.Sunday) != 0)
													day_wk = 6;
												else
													if ((schedule & (int)DaySchedule.Monday) != 0)
														day_wk = 7;
							break;
						case DayOfWeek.Tuesday:
							if ((schedule & (int)DaySchedule.Wednesday) != 0)
								day_wk = 1;
							else
								if ((schedule & (int)DaySchedule.Thursday) != 0)
									day_wk = 2;
								else
									if ((schedule & (int)DaySchedule.Friday) != 0)
										day_wk = 3;
									else
										if ((schedule & (int)DaySchedule.Saturday) != 0)
											day_wk = 4;
										else
											if ((schedule & (int)DaySchedule.Sunday) != 0)
												day_wk = 5;
											else
												if ((schedule & (int)DaySchedule.Monday) != 0)
													day_wk = 6;
												else
													if ((schedule & (int)DaySchedule.Tuesday) != 0)
														day_wk = 7;
							break;
						case DayOfWeek.Wednesday:
							if ((schedule & (int)DaySchedule.Thursday) != 0)
								day_wk = 1;
							else
								if ((schedule & (int)DaySchedule.Friday) != 0)
									day_wk = 2;
								else
									if ((schedule & (int)DaySchedule.Saturday) != 0)
										day_wk = 3;
									else
										if ((schedule & (int)DaySchedule.Sunday) != 0)
											day_wk = 4;
										else
											if ((schedule & (int)DaySchedule.Monday) != 0)
												day_wk = 5;
											else
												if ((schedule & (int)DaySchedule.Tuesday) != 0)
													day_wk = 6;
												else
													if ((schedule & (int)DaySchedule.Wednesday) != 0)
														day_wk = 7;
							break;
						case DayOfWeek.Thursday:
							if ((schedule & (int)DaySchedule.Friday) != 0)
								day_wk = 1;
							else
								if ((schedule & (int)DaySchedule.Saturday) != 0)
									day_wk = 2;
								else
									if ((schedule & (int)DaySchedule.Sunday) != 0)
										day_wk = 3;
									else
										if ((schedule & (int)DaySchedule.Monday) != 0)
											day_wk = 4;
										else
											if ((schedule & (int)DaySchedule.Tuesday) != 0)
												day_wk = 5;
											else
												if ((schedule & (int)DaySchedule.Wednesday) != 0)
													day_wk = 6;
												else
													if ((schedule & (int)DaySchedule.Thursday) != 0)
														day_wk = 7;
							break;
						case DayOfWeek.Friday:
							if ((schedule & (int)DaySchedule.Saturday) != 0)
								day_wk = 1;
							else
								if ((schedule & (int)DaySchedule.Sunday) != 0)
									day_wk = 2;
								else
									if ((schedule & (int)DaySchedule.Monday) != 0)
										day_wk = 3;
									else
										if ((schedule & (int)DaySchedule.Tuesday) != 0)
											day_wk = 4;
										else
											if ((schedule & (int)DaySchedule.Wednesday) != 0)
												day_wk = 5;
											else
												if ((schedule & (int)DaySchedule.Thursday) != 0)
													day_wk = 6;
												else
													if ((schedule & (int)DaySchedule.Friday) != 0)
														day_wk = 7;
							break;
						case DayOfWeek.Saturday:
							if ((schedule & (int)DaySchedule.Sunday) != 0)
								day_wk = 1;
							else
								if ((schedule & (int)DaySchedule.Monday) != 0)
									day_wk = 2;
								else
									if ((schedule & (int)DaySchedule.Tuesday) != 0)
										day_wk = 3;
									else
										if ((schedule & (int)DaySchedule.Wednesday) != 0)
											day_wk = 4;
										else
											if ((schedule & (int)DaySchedule.Thursday) != 0)
												day_wk = 5;
											else
												if ((schedule & (int)DaySchedule.Friday) != 0)
													day_wk = 6;
												else
													if ((schedule & (int)DaySchedule.Saturday) != 0)
														day_wk = 7;
							break;
						case DayOfWeek.Sunday:
							if ((schedule & (int)DaySchedule.Monday) != 0)
								day_wk = 1;
							else
								if ((schedule & (int)DaySchedule.Tuesday) != 0)
									day_wk = 2;
								else
									if ((schedule & (int)DaySchedule.Wednesday) != 0)
										day_wk = 3;
									else
										if ((schedule & (int)DaySchedule.Thursday) != 0)
											day_wk = 4;
										else
											if ((schedule & (int)DaySchedule.Friday) != 0)
												day_wk = 5;
											else
												if ((schedule & (int)DaySchedule.Saturday) != 0)
													day_wk = 6;
												else
													if ((schedule & (int)DaySchedule.Sunday) != 0)
														day_wk = 7;
							break;
					}
				}
				else
				{
					// Today's slot is still ahead or exactly now, so today counts at offset 0.
					// Example: Monday 01:00, slot 02:00, Monday set gives 0, today at 02:00. The
					// search goes up to offset 6.
					switch (d)
					{
						case DayOfWeek.Monday:
							if ((schedule & (int)DaySchedule.Monday) != 0)
								day_wk = 0;
							else
								if ((schedule & (int)DaySchedule.Tuesday) != 0)
									day_wk = 1;
								else
									if ((schedule & (int)DaySchedule.Wednesday) != 0)
										day_wk = 2;
									else
										if ((schedule & (int)DaySchedule.Thursday) != 0)
											day_wk = 3;
										else
											if ((schedule & (int)DaySchedule.Friday) != 0)
												day_wk = 4;
											else
												if ((schedule & (int)DaySchedule.Saturday) != 0)
													day_wk = 5;
												else
													if ((schedule & (int)DaySchedule.Sunday) != 0)
														day_wk = 6;
							break;
						case DayOfWeek.Tuesday:
							if ((schedule & (int)DaySchedule.Tuesday) != 0)
								day_wk = 0;
							else
								if ((schedule & (int)DaySchedule.Wednesday) != 0)
									day_wk = 1;
								else
									if ((schedule & (int)DaySchedule.Thursday) != 0)
										day_wk = 2;
									else
										if ((schedule & (int)DaySchedule.Friday) != 0)
											day_wk = 3;
										else
											if ((schedule & (int)DaySchedule.Saturday) != 0)
												day_wk = 4;
											else
												if ((schedule & (int)DaySchedule.Sunday) != 0)
													day_wk = 5;
												else
													if ((schedule & (int)DaySchedule.Monday) != 0)
														day_wk = 6;
							break;
						case DayOfWeek.Wednesday:
							if ((schedule & (int)DaySchedule.Wednesday) != 0)
								day_wk = 0;
							else
								if ((schedule & (int)DaySchedule.Thursday) != 0)
									day_wk = 1;
								else
									if ((schedule & (int)DaySchedule.Friday) != 0)
										day_wk = 2;
									else
										if ((schedule & (int)DaySchedule.Saturday) != 0)
											day_wk = 3;
										else
											if ((schedule & (int)DaySchedule.Sunday) != 0)
												day_wk = 4;
											else
												if ((schedule & (int)DaySchedule.Monday) != 0)
													day_wk = 5;
												else
													if ((schedule & (int)DaySchedule.Tuesday) != 0)
														day_wk = 6;
							break;
						case DayOfWeek.Thursday:
							if ((schedule & (int)DaySchedule.Thursday) != 0)
								day_wk = 0;
							else
								if ((schedule & (int)DaySchedule.Friday) != 0)
									day_wk = 1;
								else
									if ((schedule & (int)DaySchedule.Saturday) != 0)
										day_wk = 2;
									else
										if ((schedule & (int)DaySchedule.Sunday) != 0)
											day_wk = 3;
										else
											if ((schedule & (int)DaySchedule.Monday) != 0)
												day_wk = 4;
											else
												if ((schedule & (int)DaySchedule.Tuesday) != 0)
													day_wk = 5;
												else
													if ((schedule & (int)DaySchedule.Wednesday) != 0)
														day_wk = 6;
							break;
						case DayOfWeek.Friday:
							if ((schedule & (int)DaySchedule.Friday) != 0)
								day_wk = 0;
							else
								if ((schedule & (int)DaySchedule.Saturday) != 0)
									day_wk = 1;
								else
									if ((schedule & (int)DaySchedule.Sunday) != 0)
										day_wk = 2;
									else
										if ((schedule & (int)DaySchedule.Monday) != 0)
											day_wk = 3;
										else
											if ((schedule & (int)DaySchedule.Tuesday) != 0)
												day_wk = 4;
											else
												if ((schedule & (int)DaySchedule.Wednesday) != 0)
													day_wk = 5;
												else
													if ((schedule & (int)DaySchedule.Thursday) != 0)
														day_wk = 6;
							break;
						case DayOfWeek.Saturday:
							if ((schedule & (int)DaySchedule.Saturday) != 0)
								day_wk = 0;
							else
								if ((schedule & (int)DaySchedule.Sunday) != 0)
									day_wk = 1;
								else
									if ((schedule & (int)DaySchedule.Monday) != 0)
										day_wk = 2;
									else
										if ((schedule & (int)DaySchedule.Tuesday) != 0)
											day_wk = 3;
										else
											if ((schedule & (int)DaySchedule.Wednesday) != 0)
												day_wk = 4;
											else
												if ((schedule & (int)DaySchedule.Thursday) != 0)
													day_wk = 5;
												else
													if ((schedule & (int)DaySchedule.Friday) != 0)
														day_wk = 6;
							break;
						case DayOfWeek.Sunday:
							if ((schedule & (int)DaySchedule.Sunday) != 0)
								day_wk = 0;
							else
								if ((schedule & (int)DaySchedule.Monday) != 0)
									day_wk = 1;
								else
									if ((schedule & (int)DaySchedule.Tuesday) != 0)
										day_wk = 2;
									else
										if ((schedule & (int)DaySchedule.Wednesday) != 0)
											day_wk = 3;
										else
											if ((schedule & (int)DaySchedule.Thursday) != 0)
												day_wk = 4;
											else
												if ((schedule & (int)DaySchedule.Friday) != 0)
													day_wk = 5;
												else
													if ((schedule & (int)DaySchedule.Saturday) != 0)
														day_wk = 6;
							break;
					}
				}
				// AddDays moves across month and year ends. The date is then rebuilt with the
				// job's hour and minute and zero seconds.
				DateTime t_af = tNow.AddDays(day_wk);
				tExactBackup = new DateTime(t_af.Year, t_af.Month, t_af.Day, tBak.Hour, tBak.Minute, 0);
			}
			catch (Exception e)
			{
				ExecBak.WriteToLog(e.Message, System.Diagnostics.EventLogEntryType.Error);
			}

			// Runs after the calculation, whether or not it threw, so the semaphore is given back
			// for the next worker. Its own try keeps a failed release from escaping and is only
			// logged.
			try
			{
				sem.Release();
			}
			catch (Exception e)
			{
				ExecBak.WriteToLog(e.Message, System.Diagnostics.EventLogEntryType.Error);
			}

			return true;
		}

		/// <summary>
		/// Sets the stop event, gives workers five seconds to leave their waits and return, then
		/// aborts every thread in the list. A worker in the middle of PerformBackup is not waiting
		/// on the event, so it is ended by the abort. Clearing the list lets a later OnStart build
		/// a fresh one.
		/// </summary>
		protected override void OnStop()
		{
			setEvent.Set();
			Thread.Sleep(5000);
			for (int i = 0; i < listThreads.Count; ++i)
			{
				try
				{
					listThreads[i].Abort();
				}
				catch (Exception e)
				{
					ExecBak.WriteToLog(e.Message, System.Diagnostics.EventLogEntryType.Error);
				}
			}
			listThreads.Clear();
		}
	}
}
