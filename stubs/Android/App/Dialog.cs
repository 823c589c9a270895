// Stands in for Android.App.Dialog: a window over the activity with its own view tree; open dialogs take the keys
// and show on the screen dump.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.OS;
using Android.Views;

namespace Android.App
{
    public partial class Dialog : Java.Lang.Object
    {
        static readonly List<Dialog> showing = new List<Dialog>();
        bool cancelable = true;

        public Dialog(Context context) : this(context, 0) { }
        public Dialog(Context context, int themeResId) { Context = context; Theme = themeResId; Window = new DecorView(context, this); }

        public Context Context { get; }
        public int Theme { get; }
        public DecorView Window { get; }
        public string Title { get; private set; }
        public bool IsShowing { get; private set; }
        public bool CanceledOnTouchOutside { get; private set; }

        public event EventHandler CancelEvent;
        public event EventHandler DismissEvent;
        public event EventHandler ShowEvent;

        // Open dialogs, oldest first.
        public static IReadOnlyList<Dialog> Showing { get { lock (showing) return showing.ToList(); } }

        public void SetContentView(int layoutResID)
        {
            Window.RemoveAllViews();
            LayoutInflater.From(Context).Inflate(layoutResID, Window, true);
        }

        public void SetContentView(View view) { Window.RemoveAllViews(); Window.AddView(view); }
        public void SetTitle(string title) => Title = title;
        public void SetCancelable(bool flag) => cancelable = flag;
        public void SetCanceledOnTouchOutside(bool cancel) { CanceledOnTouchOutside = cancel; if (cancel) cancelable = true; }
        public View FindViewById(int id) => Window.FindViewById(id);
        public T FindViewById<T>(int id) where T : View => Window.FindViewById<T>(id);

        public void Show()
        {
            if (IsShowing) return;
            if (Context is Activity a && (a.IsFinishing || a.IsDestroyed))
                throw new Java.Lang.IllegalStateException("Unable to add window -- token is not valid; is your activity running?");
            IsShowing = true;
            lock (showing) showing.Add(this);
            Window.RequestFocus();
            ShowEvent?.Invoke(this, EventArgs.Empty);
        }

        public void Hide() { lock (showing) showing.Remove(this); IsShowing = false; }

        public void Dismiss()
        {
            if (!IsShowing) return;
            Hide();
            DismissEvent?.Invoke(this, EventArgs.Empty);
        }

        public void Cancel()
        {
            CancelEvent?.Invoke(this, EventArgs.Empty);
            Dismiss();
        }

        public virtual void OnBackPressed() { if (cancelable) Cancel(); }

        // Keys go to the dialog's views; Back (down..up) cancels it when cancelable; D-pad moves focus inside it.
        public virtual bool DispatchKeyEvent(KeyEvent e)
        {
            if (Window.DispatchToViews(e)) return true;
            if (e.KeyCode == Keycode.Back) { if (e.Action == KeyEventActions.Up) OnBackPressed(); return true; }
            return Window.MoveFocus(e);
        }
    }
}
