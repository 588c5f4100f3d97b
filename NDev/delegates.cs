/*
 * Delegate signatures for service start, stop and kill status callbacks taking a service name,
 * plus status-text and error-message callbacks.
 */
using System.ServiceProcess;
using System.Management;

namespace Renravo.NDev
{
    public delegate void ServiceStartStatusUpdate(string serviceName);
    public delegate void ServiceStopStatusUpdate(string serviceName);
    public delegate void ServiceKillStatusUpdate(string serviceName);

    public delegate void UpdateStatusDelegate(string status);
    public delegate void ShowErrorDelegate(string errorMsg);
    
}
