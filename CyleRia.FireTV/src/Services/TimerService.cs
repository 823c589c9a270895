/*
 * Runs a callback on the Android main thread after each interval until the callback returns false.
 */
using System;
using Android.App;
using Android.OS;
using CyleRia.Core.Contracts.Services;

namespace CyleRia.FireTV.Services
{
    public class TimerService : ITimerService
    {
        public void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            var handler = new Handler(Looper.MainLooper);
            handler.PostDelayed(() =>
            {
                if (callback.Invoke())
                {
                    // A true result schedules the next run on a fresh Handler.
                    StartTimer(interval, callback);
                }
                handler.Dispose();
                handler = null;
            }, (long)interval.TotalMilliseconds);
        }
    }
}
