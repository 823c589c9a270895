/*
 * Routes the app's log calls through NLog to a per-session file, a permanent history file and the
 * console, and reports errors to App Center Crashes. Setup moves the previous session's file
 * aside, builds the NLog configuration and marks the logger ready. Every public log method calls
 * Setup first while that flag is false, so no separate start-up call is needed. Each log method
 * tags its event with a calledPlace property built from compiler-supplied caller info, and the
 * layouts print it. The Get...Bytes methods read the files back under the same lock that guards
 * the move, returning null for missing, oversized or unreadable files.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;
using Microsoft.AppCenter.Crashes;
using NLog;
using NLog.Config;
using NLog.Layouts;
using NLog.Targets;

namespace CyleRia.Core.Helpers
{
    public static class LogHelper
    {
        /// <summary>
        /// Both logger names must match the names passed to the AddRule calls in Setup, or events
        /// from that logger reach no target.
        /// </summary>
        const string LoggerName = "logger";
        const string PermanentLoggerName = "permanentLoger";

        //7000000 bytes = 7 MB : FileLimitLow
        //7300000 bytes = 7.3 MB : FileLimitHigh
        //100000000 bytes = 100 MB
        const int FileLimitLow = 7000000;
        /// <summary>
        /// NLog archives the session file once it grows above FileLimitLow (7,000,000 bytes), while
        /// GetLogBytes refuses any file of FileLimitHigh (7,300,000 bytes) or more.
        /// </summary>
        const int FileLimitHigh = 7300000;
        /// <summary>
        /// Setup deletes the history file when it is larger than this, since its targets never
        /// archive or delete it themselves.
        /// </summary>
        const int PermanentFileLimit = 100000000;
        static Logger _logger = LogManager.GetLogger(LoggerName);
        static Logger _permanentlogger = LogManager.GetLogger(PermanentLoggerName);
        /// <summary>
        /// All three files live in the app's LocalApplicationData folder; the current file becomes
        /// the previous one on the next Setup.
        /// </summary>
        static string _previousFilePath = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "LastSessionLog.log");
        static string _currentFilePath = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "CurrentSessionLog.log");
        static string _permanentFilePath = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "AllHistoryLog.log");

        /// <summary>
        /// Set once Setup has moved a current file aside in this process; GetLogForCrashReport uses
        /// it to pick which file to return.
        /// </summary>
        static bool _moved = false;
        /// <summary>
        /// Read by every log method to decide whether Setup must run first.
        /// </summary>
        static bool _setuped = false;

        public static void Setup()
        {
            // Cleared first so that a failed move leaves it false and the next log call retries
            // the whole Setup.
            _setuped = false;

            try
            {
                if (File.Exists(_currentFilePath))
                {
                    // Shares the lock with GetLogBytes so a read never happens halfway through the
                    // delete and move.
                    lock (_fileLocker)
                    {
                        // File.Move throws IOException when the destination exists, so the old
                        // previous-session file is deleted first.
                        if (File.Exists(_previousFilePath))
                        {
                            File.Delete(_previousFilePath);
                        }
                        File.Move(_currentFilePath, _previousFilePath);
                        _moved = true;
                    }
                }
            }
            catch (IOException ex)
            {
                Crashes.TrackError(ex, new System.Collections.Generic.Dictionary<string, string> { { "Failed to setup logger.", string.Empty } });
                // Leaves NLog unconfigured and _setuped false, so later log calls run Setup again.
                return;
            }

            LoggingConfiguration config = new LoggingConfiguration();
            // Debug to Warn events go here; it shares the session file with the error target and
            // is archived with sequence numbers once above FileLimitLow.
            var debugFileTarget = new FileTarget
            {
                FileName = _currentFilePath,
                KeepFileOpen = true,
                ConcurrentWrites = true,
                Header = "date: ${date}",
                Layout = "${time} ${level} ${event-properties:item=calledPlace} ${message}",
                ArchiveAboveSize = FileLimitLow,
                ArchiveNumbering = ArchiveNumberingMode.Sequence
            };
            // Same file and limits as the debug target, but the layout adds the exception with up
            // to 10 inner levels and the top 10 stack frames.
            var fatalErrorFileTarget = new FileTarget
            {
                FileName = _currentFilePath,
                KeepFileOpen = true,
                ConcurrentWrites = true,
                Header = "date: ${date}",
                Layout = "${time} ${level} ${event-properties:item=calledPlace} ${message} ${exception:format=ToString,Data:maxInnerExceptionLevel=10} ${newline} stacktrace: ${stacktrace:topFrames=10}",
                ArchiveAboveSize = FileLimitLow,
                ArchiveNumbering = ArchiveNumberingMode.Sequence
            };

            // Two targets write the history file: this one takes Error and Fatal events in full
            // detail. DeleteOldFileOnStartup false keeps the history across sessions.
            var permanentfileTarget = new FileTarget
            {
                FileName = _permanentFilePath,
                Layout = "${date} ${level} ${event-properties:item=calledPlace} ${message} ${exception:format=ToString,Data:maxInnerExceptionLevel=10} ${newline} stacktrace: ${stacktrace:topFrames=10}",
                DeleteOldFileOnStartup = false
            };
            // Takes every PermanentLog message with only the date and text.
            var permanentFileMessage = new FileTarget
            {
                FileName = _permanentFilePath,
                Layout = "${date} ${message}",
                DeleteOldFileOnStartup = false
            };

            var consoleTarget = new ConsoleTarget
            {
                Layout = "${time} ${level} ${event-properties:item=calledPlace} ${message} ${exception:format=ToString,Data:maxInnerExceptionLevel=10}"
            };

            // No rule covers Trace on the main logger, so Trace calls are not written. Each Error
            // or Fatal event reaches three targets: the session file, the history file and the
            // console.
            config.AddRule(LogLevel.Debug, LogLevel.Warn, debugFileTarget, LoggerName);
            config.AddRule(LogLevel.Error, LogLevel.Fatal, fatalErrorFileTarget, LoggerName);
            config.AddRule(LogLevel.Error, LogLevel.Fatal, permanentfileTarget, LoggerName);
            config.AddRule(LogLevel.Error, LogLevel.Fatal, consoleTarget, LoggerName);
            config.AddRuleForAllLevels(permanentFileMessage, PermanentLoggerName);

            LogManager.Configuration = config;

            // Set before the size check below, so the PermanentLog and Error calls there do not
            // re-enter Setup.
            _setuped = true;

            try
            {
                // For example, a 100,000,001-byte history file is deleted, and the next line
                // starts a new file with an overflow marker.
                if (File.Exists(_permanentFilePath) && new FileInfo(_permanentFilePath).Length > PermanentFileLimit)
                {
                    File.Delete(_permanentFilePath);
                    PermanentLog("----------------------Old file overflowed----------------------");
                }
            }
            catch (IOException ex)
            {
                Error(ex);
            }

            // Each completed Setup writes one session marker to the history file.
            PermanentLog("----------------------Start session----------------------");
        }

        /// <summary>
        /// Same steps in every level method: run Setup lazily, then send an event whose calledPlace
        /// property fills the ${event-properties:item=calledPlace} slot in the layouts.
        /// </summary>
        public static void Trace(
            string message = null,
            [CallerFilePath] string callerFilePath = null,
            [CallerMemberName] string callerName = null,
            [CallerLineNumber] int callerLine = -1)
        {
            if (!_setuped)
            {
                Setup();
            }

            var logEvent = new LogEventInfo();
            logEvent.Properties["calledPlace"] = GetCalledPlace(callerFilePath, callerName, callerLine);
            logEvent.Message = message;

            _logger.Trace(logEvent);
        }

        public static void Debug(
            string message = null,
            [CallerFilePath] string callerFilePath = null,
            [CallerMemberName] string callerName = null,
            [CallerLineNumber] int callerLine = -1)
        {
            if (!_setuped)
            {
                Setup();
            }

            var logEvent = new LogEventInfo();
            logEvent.Properties["calledPlace"] = GetCalledPlace(callerFilePath, callerName, callerLine);
            logEvent.Message = message;

            _logger.Debug(logEvent);
        }

        public static void Info(
            string message = null,
            [CallerFilePath] string callerFilePath = null,
            [CallerMemberName] string callerName = null,
            [CallerLineNumber] int callerLine = -1)
        {
            if (!_setuped)
            {
                Setup();
            }

            var logEvent = new LogEventInfo();
            logEvent.Properties["calledPlace"] = GetCalledPlace(callerFilePath, callerName, callerLine);
            logEvent.Message = message;

            _logger.Info(logEvent);
        }

        public static void Warn(
            string message = null,
            [CallerFilePath] string callerFilePath = null,
            [CallerMemberName] string callerName = null,
            [CallerLineNumber] int callerLine = -1)
        {
            if (!_setuped)
            {
                Setup();
            }

            var logEvent = new LogEventInfo();
            logEvent.Properties["calledPlace"] = GetCalledPlace(callerFilePath, callerName, callerLine);
            logEvent.Message = message;

            _logger.Warn(logEvent);
        }

        /// <summary>
        /// The only level method that takes an exception; besides logging, it sends the exception
        /// to Crashes with the message and place as properties, turning nulls into empty strings.
        /// </summary>
        public static void Error(
            Exception exception = null,
            string message = null,
            [CallerFilePath] string callerFilePath = null,
            [CallerMemberName] string callerName = null,
            [CallerLineNumber] int callerLine = -1)
        {
            if (!_setuped)
            {
                Setup();
            }

            var logEvent = new LogEventInfo();
            var calledPlace = GetCalledPlace(callerFilePath, callerName, callerLine);
            logEvent.Properties["calledPlace"] = calledPlace;
            logEvent.Message = message;
            logEvent.Exception = exception;

            _logger.Error(logEvent);

            Crashes.TrackError(exception, new System.Collections.Generic.Dictionary<string, string> { { "Message", message ?? string.Empty }, { "CalledPlace", calledPlace ?? string.Empty } });
        }

        /// <summary>
        /// Reaches the same three targets as Error, but carries no exception and is not sent to
        /// Crashes.
        /// </summary>
        public static void Fatal(
            string message = null,
            [CallerFilePath] string callerFilePath = null,
            [CallerMemberName] string callerName = null,
            [CallerLineNumber] int callerLine = -1)
        {
            if (!_setuped)
            {
                Setup();
            }

            var logEvent = new LogEventInfo();
            logEvent.Properties["calledPlace"] = GetCalledPlace(callerFilePath, callerName, callerLine);
            logEvent.Message = message;

            _logger.Fatal(logEvent);
        }

        /// <summary>
        /// Goes through the separate logger, so the message reaches only the history file, with its
        /// short layout.
        /// </summary>
        public static void PermanentLog(string message)
        {
            if (!_setuped)
            {
                Setup();
            }

            _permanentlogger.Info(message);
        }

        public static byte[] GetPermanentLogBytes()
        {
            return GetLogBytes(_permanentFilePath);
        }

        public static byte[] GetCurrentLogBytes()
        {
            return GetLogBytes(_currentFilePath);
        }

        public static byte[] GetLastSessionLogBytes()
        {
            return GetLogBytes(_previousFilePath);
        }

        /// <summary>
        /// Once Setup has moved a file aside in this process, returns that last-session log;
        /// otherwise returns the current one.
        /// </summary>
        public static byte[] GetLogForCrashReport()
        {
            if (!_moved)
            {
                return GetLogBytes(_currentFilePath);
            }
            return GetLogBytes(_previousFilePath);
        }

        /// <summary>
        /// Returns null when the file is missing, cannot be read, or is FileLimitHigh bytes or
        /// larger; for example, exactly 7,300,000 bytes gives null.
        /// </summary>
        static byte[] GetLogBytes(string filename)
        {
            lock (_fileLocker)
            {
                try
                {
                    if (File.Exists(filename))
                    {
                        var bytes = File.ReadAllBytes(filename);
                        return (bytes.Length < FileLimitHigh) ? bytes : null;
                    }
                }
                catch (IOException ex)
                {
                    Crashes.TrackError(ex, new System.Collections.Generic.Dictionary<string, string> { { "Failed to setup logger.", string.Empty } });
                    return null;
                }
            }

            return null;
        }

        static object _fileLocker = new object();

        /// <summary>
        /// Builds "file|member|line" from the caller attributes; for example,
        /// "C:/Projects/App/Program.cs", "Main" and 12 give "Program.cs|Main|12".
        /// </summary>
        static string GetCalledPlace(string callerFilePath, string callerName, int callerLine)
        {
            StringBuilder stringBuilder = new StringBuilder();

            if (callerFilePath != null)
            {
                //"C:/Projects/NLog/ConsoleApp/Program.cs"
                var index = callerFilePath.LastIndexOf("/", comparisonType: StringComparison.Ordinal);
                // With no "/" in the path, index is -1 and the whole path is kept.
                stringBuilder.Append(callerFilePath.Substring(index + 1, callerFilePath.Length - (index + 1)));
            }

            if (callerName != null)
            {
                stringBuilder.Append("|" + callerName);
            }

            // The line is always appended, as -1 when no caller line was supplied.
            stringBuilder.Append($"|{callerLine}");

            return stringBuilder.ToString();
        }
    }
}
