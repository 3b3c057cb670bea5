// Stand-in for the add-in host's Extensibility assembly, which can't be had here: the interface
// through which MindManager loads, starts and unloads each add-in.
using System;

namespace Extensibility
{
    /// <summary>How the host loads an add-in.</summary>
    public enum ext_ConnectMode
    {
        ext_cm_Startup
    }

    /// <summary>Why the host unloads an add-in.</summary>
    public enum ext_DisconnectMode
    {
        ext_dm_HostShutdown
    }

    /// <summary>The calls a host makes on an add-in, in the order it makes them.</summary>
    public interface IDTExtensibility2
    {
        void OnConnection(object Application, ext_ConnectMode ConnectMode, object AddInInst, ref Array custom);
        void OnAddInsUpdate(ref Array custom);
        void OnStartupComplete(ref Array custom);
        void OnBeginShutdown(ref Array custom);
        void OnDisconnection(ext_DisconnectMode RemoveMode, ref Array custom);
    }
}
