/*
 * Runs a function on the UI thread and blocks the caller until it returns, rethrowing the
 * function's own exception rather than the AggregateException wrapper.
 */
using System;
using Xamarin.Essentials;

namespace CyleRia.Core.Helpers
{
    public static class AsyncUtil
    {
        public static TResult RunOnMainThreadSync<TResult>(Func<TResult> action)
        {
            TResult r = default(TResult);

            try
            {
                r = MainThread.InvokeOnMainThreadAsync<TResult>(action).Result;
            }
            catch (AggregateException ex)
            {
                throw ex.InnerException;
            }

            return r;
        }
    }
}
