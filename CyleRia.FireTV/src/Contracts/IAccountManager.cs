/*
 * Account contract with property-change notification that reads or fetches the access mode, checks
 * the access token, logs out, and starts or stops tracking on an interval.
 */
namespace CyleRia.FireTV.Contracts
{
    using System;
    using System.ComponentModel;
    using System.Threading.Tasks;
    using CyleRia.FireTV.Models;

    public interface IAccountManager : INotifyPropertyChanged
    {
        AccessMode AccessMode { get; }

        bool IsAccessTokenInvalid();

        void LogOut();
                
        Task<AccessMode> GetAccessModeAsync();

        void StartTracking(TimeSpan interval);

        void StopTracking();
    }
}
