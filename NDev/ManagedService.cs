/*
 * Models one Windows service that can be started, stopped, restarted or killed. It is identified
 * by a display name and a service name, with an optional parent name that links it to another
 * entry in ManagedServiceController.ManagedServices. Each operation first raises its matching
 * event with the display name. It then works through a fresh ServiceController and polls the
 * status with short sleeps until the wanted state appears or the retries run out. Restart notes
 * which linked services are running, stops and starts this one, then starts those again; Kill ends
 * matching processes before waiting for the stopped state.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.ServiceProcess;
using System.Threading;

namespace Renravo.NDev
{    
    public class ManagedService
    {
        private string m_name;
        private string m_svcName;
        private string m_parentSvcName;
        /// <summary>
        /// Built lazily by Children on first read and cached from then on; stays null until then
        /// unless assigned through the setter.
        /// </summary>
        private List<ManagedService> m_children;

        //These are for representing a service during different actions
        public event ServiceStartStatusUpdate OnStartingService;
        public event ServiceStopStatusUpdate OnStoppingService;
        public event ServiceKillStatusUpdate OnKillingService;

        public ManagedService(string displayName, string svcName)
        {
            m_name = displayName;
            m_svcName = svcName;
            m_parentSvcName = null;
        }

        public ManagedService(string displayName, string svcName, string parentSvcName)
            : this(displayName, svcName)
        {
            m_parentSvcName = parentSvcName;
        }

        public ManagedService(ServiceController sc)
            : this(sc.DisplayName, sc.ServiceName)
        {
            if (sc.DependentServices.Length > 0)
            {
                // Only the first dependent service is kept, and its display name rather than its
                // service name becomes the parent link that Children later looks up as a
                // dictionary key.
                m_parentSvcName = sc.DependentServices[0].DisplayName;
            }
        }

        public string DisplayName
        {
            get { return m_name; }
            set { m_name = value; }
        }

        public string ServiceName
        {
            get { return m_svcName; }
            set { m_svcName = value; }
        }

        public string ParentServiceName
        {
            get { return m_parentSvcName; }
            set { m_parentSvcName = value; }
        }

        //Gets all the service that need to be start/stopped along with this (i.e. stop) service
        public List<ManagedService> Children
        {
            get
            {
                // Built once: it holds at most the single service found under ParentServiceName,
                // and a later change to ParentServiceName does not rebuild it.
                if (m_children == null)
                {
                    m_children = new List<ManagedService>();
                    if (!String.IsNullOrEmpty(ParentServiceName))
                    {
                        ManagedService p;
                        ManagedServiceController.ManagedServices.TryGetValue(ParentServiceName, out p);
                        if (p == null)
                        {
                            // An unknown parent name surfaces on the first read of Children, not
                            // at construction.
                            throw new ApplicationException(String.Format("Unknown parent service '{0}' found.", ParentServiceName));
                        }
                        m_children.Add(p);
                    }
                }
                return m_children;
            }
            set { m_children = value; }
        }

        public ServiceControllerStatus Status
        {
            get
            {
                // A new controller on every read, because ServiceController keeps the status it
                // has read until Refresh is called.
                ServiceController sc = new ServiceController(DisplayName);
                return sc.Status;
            }
        }

        public void Restart()
        {            
            List<ManagedService> runningChildren = new List<ManagedService>();

            // Running state is captured before Stop, so only the services that were running
            // beforehand are started again once this service is back up.
            foreach (ManagedService svc in Children)
            {
                if (svc.Status == ServiceControllerStatus.Running)
                {
                    runningChildren.Add(svc);
                }
            }
            
            Stop();
            System.Threading.Thread.Sleep(250);
            Start();

            // Re-start runnings children AFTER the main service is started
            foreach (ManagedService svc in runningChildren)
            {
                svc.Start();
            }
        }
        
        public void Start()
        {
            OnStartingService(DisplayName);

            ServiceController sc = new ServiceController(DisplayName);

            try
            {
                if (sc.Status != ServiceControllerStatus.Running)
                {
                    try
                    {
                        sc.Start();
                    }
                    catch // This is for sometimes the ServiceController not accurately reporting it's status
                    {
                    }

                    // wait a little while for it to receive the call
                    for (int i = 0; i < 5; ++i)
                    {
                        // Up to five passes of 500 ms, about 2.5 s in all: each pass re-reads
                        // status from a new controller, issues Start again if needed, writes
                        // failures to the console, and leaves early once Running is seen.
                        sc = new ServiceController(DisplayName);
                        if (sc.Status != ServiceControllerStatus.Running)
                        {
                            try
                            {
                                sc = new ServiceController(DisplayName);
                                sc.Start();
                            }
                            catch (Exception e)
                            {
                                Console.WriteLine(e.ToString());
                            }
                        }

                        Thread.Sleep(500);
                        if (sc.Status == ServiceControllerStatus.Running)
                        {
                            break;
                        }
                    }
                }
            }
            catch (System.InvalidOperationException)
            {
                // Ignore service not found errors
            }
        }
        
        public void Stop()
        {
            OnStoppingService(DisplayName);

            ServiceController sc = new ServiceController(DisplayName);

            try
            {
                if (sc.Status != ServiceControllerStatus.Stopped)
                {
                    try
                    {
                        sc.Stop();
                    }
                    catch // This is for sometimes the ServiceController not accurately reporting it's status
                    {
                    }

                    // wait a little while for it to receive the call
                    for (int i = 0; i < 1000; ++i)
                    {
                        // Up to 1000 passes of 30 ms, roughly 30 s in all, re-issuing Stop until
                        // Stopped is seen; a failed Stop call is written to the console and the
                        // loop goes on.
                        sc = new ServiceController(DisplayName);
                        if (sc.Status != ServiceControllerStatus.Stopped)
                        {
                            try
                            {
                                sc = new ServiceController(DisplayName);
                                sc.Stop();
                            }
                            catch (Exception e)
                            {
                                Console.WriteLine(e.ToString());
                            }
                        }

                        Thread.Sleep(30);
                        if (sc.Status == ServiceControllerStatus.Stopped)
                        {
                            break;
                        }
                    }
                }
            }
            catch (System.InvalidOperationException)
            {
                // Ignore service not found errors
            }
        }
        
        /// <summary>
        /// Ends every process whose name equals ServiceName, compared without regard to case, e.g.
        /// "MySvc" matches a process named "mysvc". Exceptions from Process.Kill are not caught.
        /// </summary>
        public void Kill()
        {
            OnKillingService(DisplayName);

            Process[] allProcs = System.Diagnostics.Process.GetProcesses();
            foreach (Process p in allProcs)
            {
                if (p.ProcessName.ToLower() == ServiceName.ToLower())
                {
                    p.Kill();
                }
            }

            // Wait for OS to execute process kill, the Stop action will fail if this is not done
            System.Threading.Thread.Sleep(50);
            
            // wait a little while for this service to reach a stopped state
            ServiceController sc = new ServiceController(DisplayName);
            // Ten polls of 50 ms after the first 50 ms pause, about 0.55 s at most; if the service
            // is still not Stopped, the method returns without error.
            int retryCount = 10;
            while ((sc.Status != ServiceControllerStatus.Stopped) && (retryCount-- > 0))
            {
                Thread.Sleep(50);
                sc = new ServiceController(DisplayName);
            }
        }
    }
}
