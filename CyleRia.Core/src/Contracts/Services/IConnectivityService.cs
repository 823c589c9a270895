using System.Collections.Generic;

namespace CyleRia.Core.Contracts.Services
{
    public enum ConnectionType
    {
        Other,
        Bluetooth,
        Cellular,
        Desktop,
        WiFi,
    }

    public delegate void ConnectivityChangedEventHandler(object sender, ConnectivityChangedEventArgs e);

    public delegate void ConnectivityTypeChangedEventHandler(object sender, ConnectivityTypeChangedEventArgs e);

    public interface IConnectivityService
    {
        /// <summary>
        /// Whether event fires when connectivity changed
        /// </summary>
        event ConnectivityChangedEventHandler ConnectivityChanged;

        /// <summary>
        /// Whether event fires when connection type changed
        /// </summary>
        event ConnectivityTypeChangedEventHandler ConnectivityTypeChanged;

        /// <summary>
        /// Gets whether internet connection is awaliable
        /// </summary>
        bool IsConnected { get; }

        /// <summary>
        /// Gets which <see cref="ConnectionType"/> was used
        /// </summary>
        IEnumerable<ConnectionType> ConnectionTypes { get; }

        /// <summary>           
        /// StartTracking connectivity type changes and returns value in ConnectivityTypeChangedEvent
        /// Must run on main thread
        /// </summary>
        void StartTracking(int interval = 20, int pause = 5);

        /// <summary>
        /// Stops tracking connectivity type changes        
        /// </summary>
        void StopTracking();

        /// <summary>
        /// Refresh connection status
        /// </summary>
        void InitiativeCheckStatus(bool isConnectedAssumption);
    }
}
