/*
 * Carries the connected state and the current connection types for a connection-type change event.
 */
using System;
using System.Collections.Generic;

namespace CyleRia.Core.Contracts.Services
{
    public class ConnectivityTypeChangedEventArgs : EventArgs
    {
        public bool IsConnected { get; set; }
        public IEnumerable<ConnectionType> ConnectionTypes { get; set; }
    }
}
