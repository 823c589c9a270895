/*
 * Starts a timer with a given interval and a callback that returns a bool.
 */
using System;

namespace CyleRia.Core.Contracts.Services
{
    public interface ITimerService
    {
        void StartTimer(TimeSpan interval, Func<bool> callback);
    }
}
