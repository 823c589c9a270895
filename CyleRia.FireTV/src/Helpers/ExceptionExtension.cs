/*
 * Logs an exception through Core's LogHelper, keeping the caller's place in the log line.
 */
using System;
using System.Runtime.CompilerServices;
using CyleRia.Core.Helpers;

namespace CyleRia.FireTV.Helpers
{
    public static class ExceptionExtension
    {
        public static void Error(this Exception exception, string message = null,
            [CallerFilePath] string callerFilePath = null,
            [CallerMemberName] string callerName = null,
            [CallerLineNumber] int callerLine = -1)
        {
            LogHelper.Error(exception, message, callerFilePath, callerName, callerLine);
        }
    }
}
