/*
 * Contracts between a host that toggles the application UI and holds a working folder, and
 * components initialized with that host.
 */
using System.Windows.Forms;

namespace Renravo.NDev.Interfaces
{
    public interface IHost
    {
        void EnableAppUI();
        void DisableAppUI();
        string WorkingFolder { get; set;}
    }

    public interface IPluginable
    {
        string DisplayName { get; }
        void Initialize(Interfaces.IHost host);
        void RefreshUI();
        void EnableUI();
        void DisableUI();
    }

}
