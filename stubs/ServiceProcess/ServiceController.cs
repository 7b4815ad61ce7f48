// Stand-in for System.ServiceProcess.ServiceController, which Mono does not implement (there is no
// Windows service manager). It drives a service run by mono-service: the service is Running while
// the pid in mono-service's lock file <temp folder>/<ServiceName>.exe.lock lives; Stop sends that
// pid SIGTERM; Start runs mono-service on <ServiceName>.exe in this program's own folder.
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;

namespace System.ServiceProcess
{
    public enum ServiceControllerStatus
    {
        Stopped = 1,
        StartPending = 2,
        StopPending = 3,
        Running = 4
    }

    public class ServiceController
    {
        public string MachineName { get; set; }
        public string ServiceName { get; set; }

        string LockFile
        {
            get { return Path.Combine(Path.GetTempPath(), ServiceName + ".exe.lock"); }
        }

        /// <summary>The pid in the lock file, or 0 when there is none.</summary>
        int Pid()
        {
            int pid;
            try
            {
                if (int.TryParse(File.ReadAllText(LockFile).Trim(), out pid))
                    return pid;
            }
            catch (IOException)
            {
            }
            return 0;
        }

        public ServiceControllerStatus Status
        {
            get
            {
                int pid = Pid();
                return pid != 0 && Directory.Exists("/proc/" + pid) ? ServiceControllerStatus.Running : ServiceControllerStatus.Stopped;
            }
        }

        public void Stop()
        {
            int pid = Pid();
            if (pid == 0)
                throw new InvalidOperationException("Service " + ServiceName + " is not running.");
            Process.Start(new ProcessStartInfo("kill", "-TERM " + pid) { UseShellExecute = false }).WaitForExit();
        }

        public void Start()
        {
            // mono-service does not start while the lock file of a service that died is left.
            if (Status == ServiceControllerStatus.Stopped)
                File.Delete(LockFile);
            string folder = AppDomain.CurrentDomain.BaseDirectory;
            ProcessStartInfo psi = new ProcessStartInfo("mono-service",
                "-d:\"" + folder + "\" \"" + Path.Combine(folder, ServiceName + ".exe") + "\"");
            psi.UseShellExecute = false;
            Process.Start(psi).WaitForExit();
        }

        public void WaitForStatus(ServiceControllerStatus desiredStatus)
        {
            WaitForStatus(desiredStatus, TimeSpan.MaxValue);
        }

        public void WaitForStatus(ServiceControllerStatus desiredStatus, TimeSpan timeout)
        {
            Stopwatch waited = Stopwatch.StartNew();
            while (Status != desiredStatus)
            {
                if (waited.Elapsed > timeout)
                    throw new TimeoutException("Service " + ServiceName + " did not reach the status " + desiredStatus + " in time.");
                Thread.Sleep(250);
            }
        }
    }
}
