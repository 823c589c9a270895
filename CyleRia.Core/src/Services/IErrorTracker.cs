/*
 * Reports errors, either as exceptions or as plain message strings.
 */
using System;

namespace CyleRia.Core.Services
{
    public interface IErrorTracker
    {
        void TrackError(Exception exception);

        void TrackError(string error);
    }
}
