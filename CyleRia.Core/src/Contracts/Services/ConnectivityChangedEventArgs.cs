/*
 * Carries the connected state passed along with a connectivity change event.
 */
using System;

namespace CyleRia.Core.Contracts.Services
{
    public class ConnectivityChangedEventArgs : EventArgs
    {
        public bool IsConnected { get; set; }
    }
}
