// Stands in for Microsoft.AppCenter with Analytics and Crashes: the SDK start, tracked events and tracked errors are
// recorded in memory (Started, Events, Errors) instead of being sent.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Microsoft.AppCenter.Crashes;

namespace Microsoft.AppCenter
{
    public static class AppCenter
    {
        public static string AppSecret { get; private set; }
        public static readonly List<Type> Started = new List<Type>();

        public static void Start(string appSecret, params Type[] services)
        {
            lock (Started)
            {
                AppSecret = appSecret;
                Started.AddRange(services.Except(Started).ToList());
            }
        }
    }
}

namespace Microsoft.AppCenter.Analytics
{
    public static class Analytics
    {
        public static readonly List<(string name, IDictionary<string, string> properties)> Events = new List<(string, IDictionary<string, string>)>();

        public static void TrackEvent(string name, IDictionary<string, string> properties = null)
        {
            lock (Events)
                Events.Add((name, properties == null ? null : new Dictionary<string, string>(properties)));
        }
    }
}

namespace Microsoft.AppCenter.Crashes
{
    public class ErrorReport
    {
    }

    public class ErrorAttachmentLog
    {
        public string FileName { get; private set; }
        public string ContentType { get; private set; }
        public byte[] Data { get; private set; }

        public static ErrorAttachmentLog AttachmentWithBinary(byte[] data, string fileName, string contentType) =>
            new ErrorAttachmentLog { Data = data, FileName = fileName, ContentType = contentType };

        public static ErrorAttachmentLog AttachmentWithText(string text, string fileName) =>
            AttachmentWithBinary(Encoding.UTF8.GetBytes(text), fileName, "text/plain");
    }

    public class FailedToSendErrorReportEventArgs : EventArgs
    {
    }

    public delegate IEnumerable<ErrorAttachmentLog> GetErrorAttachmentsCallback(ErrorReport report);

    public delegate void FailedToSendErrorReportEventHandler(object sender, FailedToSendErrorReportEventArgs e);

    public static class Crashes
    {
        public static readonly List<(Exception exception, IDictionary<string, string> properties)> Errors = new List<(Exception, IDictionary<string, string>)>();

        /// <summary>
        /// Never called in this stub; the real Crashes calls it to collect attachments for each
        /// crash report it sends.
        /// </summary>
        public static GetErrorAttachmentsCallback GetErrorAttachments { get; set; }

        public static event FailedToSendErrorReportEventHandler FailedToSendErrorReport;

        /// <summary>
        /// Attachments are dropped, while App Center uploads them with the error; the exception and
        /// a copy of the properties stay in memory, at most 200 of them.
        /// </summary>
        public static void TrackError(Exception exception, IDictionary<string, string> properties = null, params ErrorAttachmentLog[] attachments)
        {
            lock (Errors)
            {
                Errors.Add((exception, properties == null ? null : new Dictionary<string, string>(properties)));
                if (Errors.Count > 200)
                    Errors.RemoveAt(0);
            }
        }
    }
}
