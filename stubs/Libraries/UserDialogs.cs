// Stands in for Acr.UserDialogs: alerts, confirms, toasts and the loading cover. Each one shown is kept in
// UserDialogs.Shown, where the device's screen print reads the open ones and a remote click closes them.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Acr.UserDialogs
{
    public interface IUserDialogs
    {
        IDisposable Alert(string message, string title = null, string okText = null);
        Task<bool> ConfirmAsync(string message, string title = null, string okText = null, string cancelText = null, CancellationToken? cancelToken = null);
        IDisposable Toast(string title, TimeSpan? dismissTimer = null);
        void ShowLoading(string title = null);
        void HideLoading();
    }

    // One dialog, toast or loading cover; Kind is "alert", "confirm", "toast" or "loading".
    public sealed class ShownDialog : IDisposable
    {
        readonly TaskCompletionSource<bool> _answer = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);

        public string Kind { get; init; }
        public string Title { get; init; }
        public string Message { get; init; }
        public string OkText { get; init; }
        public string CancelText { get; init; }
        public DateTime ShownAt { get; } = DateTime.UtcNow;
        public DateTime? Until { get; init; }
        public bool IsOpen => !_answer.Task.IsCompleted && (Until == null || DateTime.UtcNow < Until);
        public Task<bool> Answer => _answer.Task;

        // The user presses OK (true) or Cancel (false).
        public void Close(bool ok = true) => _answer.TrySetResult(ok);

        public void Dispose() => Close(false);
    }

    public partial class UserDialogs : IUserDialogs
    {
        public static IUserDialogs Instance { get; set; } = new UserDialogs();

        static readonly List<ShownDialog> ShownList = new List<ShownDialog>();

        public static IReadOnlyList<ShownDialog> Shown
        {
            get { lock (ShownList) return ShownList.ToList(); }
        }

        public static IReadOnlyList<ShownDialog> Open => Shown.Where(d => d.IsOpen).ToList();

        static ShownDialog Show(ShownDialog dialog)
        {
            lock (ShownList)
            {
                ShownList.Add(dialog);
                if (ShownList.Count > 100)
                    ShownList.RemoveAt(0);
            }
            return dialog;
        }

        public IDisposable Alert(string message, string title = null, string okText = null) =>
            Show(new ShownDialog { Kind = "alert", Message = message, Title = title, OkText = okText ?? "OK" });

        public Task<bool> ConfirmAsync(string message, string title = null, string okText = null, string cancelText = null, CancellationToken? cancelToken = null)
        {
            var dialog = Show(new ShownDialog { Kind = "confirm", Message = message, Title = title, OkText = okText ?? "OK", CancelText = cancelText ?? "Cancel" });
            cancelToken?.Register(() => dialog.Close(false));
            return dialog.Answer;
        }

        /// <summary>
        /// Nothing is drawn; the toast just counts as open until its timer ends, three seconds when
        /// none is given, or until it is disposed.
        /// </summary>
        public IDisposable Toast(string title, TimeSpan? dismissTimer = null) =>
            Show(new ShownDialog { Kind = "toast", Message = title, Until = DateTime.UtcNow + (dismissTimer ?? TimeSpan.FromSeconds(3)) });

        public void ShowLoading(string title = null) => Show(new ShownDialog { Kind = "loading", Message = title ?? "Loading" });

        public void HideLoading()
        {
            foreach (var dialog in Open.Where(d => d.Kind == "loading"))
                dialog.Close();
        }
    }
}
