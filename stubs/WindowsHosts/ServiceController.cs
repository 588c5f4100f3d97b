// Stand-in for the Windows Service Control Manager, reached through System.ServiceProcess.ServiceController.
// Services are registered in services.txt in the stand-in's folder (see HostsFolder). Starting one runs
// a copy of sleep named after the service, so the process carries the service's name; Stop ends it.
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using WindowsHosts;

namespace System.ServiceProcess
{
    public enum ServiceControllerStatus
    {
        Stopped = 1,
        Running = 4
    }

    public class ServiceController : IDisposable
    {
        private readonly string m_name;

        /// <summary>Takes a service name or a display name; an unregistered one throws on first use.</summary>
        public ServiceController(string name)
        {
            m_name = name;
        }

        public void Dispose()
        {
        }

        public string ServiceName
        {
            get { return HostsFolder.Service(m_name)[0]; }
        }

        public string DisplayName
        {
            get { return HostsFolder.Service(m_name)[1]; }
        }

        public ServiceController[] DependentServices
        {
            get
            {
                string names = HostsFolder.Service(m_name)[3] ?? string.Empty;
                return names.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(n => new ServiceController(n.Trim())).ToArray();
            }
        }

        public ServiceControllerStatus Status
        {
            get { return RunningProcess() != null ? ServiceControllerStatus.Running : ServiceControllerStatus.Stopped; }
        }

        public void Start()
        {
            string program = HostsFolder.FilePath(Path.Combine("bin", ServiceName));
            if (!File.Exists(program))
            {
                Directory.CreateDirectory(Path.GetDirectoryName(program));
                File.Copy("/bin/sleep", program);
            }
            Process process = Process.Start(new ProcessStartInfo(program, "infinity") { UseShellExecute = false });
            File.WriteAllText(HostsFolder.FilePath(ServiceName + ".pid"), process.Id.ToString());
            // Until the new process has replaced the forked copy of this one, it doesn't carry the service's name.
            SpinWait.SpinUntil(() => RunningProcess() != null || process.HasExited, 5000);
        }

        public void Stop()
        {
            Process process = RunningProcess();
            if (process != null)
            {
                process.Kill();
                process.WaitForExit();
            }
        }

        public static ServiceController[] GetServices()
        {
            return HostsFolder.Read("services.txt").Select(row => new ServiceController(row[0])).ToArray();
        }

        private Process RunningProcess()
        {
            string pidFile = HostsFolder.FilePath(ServiceName + ".pid");
            if (!File.Exists(pidFile))
            {
                return null;
            }
            try
            {
                Process process = Process.GetProcessById(int.Parse(File.ReadAllText(pidFile)));
                return !process.HasExited && process.ProcessName == ServiceName ? process : null;
            }
            catch (ArgumentException)
            {
                return null;
            }
        }
    }
}
