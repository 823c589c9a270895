/*
 * An edit field that notices when the user leaves it and reports whether they typed anything while
 * it had focus. OnFocusChanged and OnKeyPreIme both funnel into UserHasLeft, and OnTextChanged
 * sets the edited flag only while the field is focused. Focus state and the edited flag are shared
 * between these overrides, and the flag is cleared each time an edit is reported. A Back release
 * followed by the loss of focus can call UserHasLeft twice; the second call reports false unless
 * new text was typed in between.
 */
using System;

using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;

using Java.Lang;

namespace CyleRia.FireTV.Controls
{
    public class UserAwareEditText : EditText
    {
        #region Fields

        /// <summary>
        /// Seeded from IsFocused in Init and updated after every focus change, so OnFocusChanged
        /// can tell a real focused-to-unfocused transition from a repeated loss event.
        /// </summary>
        private bool _isCurrentlyFocused;

        private bool _textHasChanged;

        private UserListener _userListener;

        #endregion

        #region Constructors

        public UserAwareEditText(Context context)
            : base(context)
        {
            Init();
        }

        public UserAwareEditText(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
            Init();
        }

        public UserAwareEditText(Context context, IAttributeSet attrs, int defStyleAttr)
            : base(context, attrs, defStyleAttr)
        {
            Init();
        }

        public UserAwareEditText(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes)
            : base(context, attrs, defStyleAttr, defStyleRes)
        {
            Init();
        }

        protected UserAwareEditText(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
            Init();
        }

        #endregion
        private void Init()
        {
            // Every constructor calls this, including the JNI handle one, so the focus mirror is
            // never left at its default when the view starts out focused.
            _isCurrentlyFocused = IsFocused;
        }


        #region Overrides

        protected override void OnFocusChanged(bool gainFocus, [GeneratedEnum] FocusSearchDirection direction, Rect previouslyFocusedRect)
        {
            base.OnFocusChanged(gainFocus, direction, previouslyFocusedRect);

            // Only a transition out of focus counts; a loss event while already unfocused reports
            // nothing.
            if (_isCurrentlyFocused && !gainFocus)
            {
                UserHasLeft();
            }

            _isCurrentlyFocused = gainFocus;
        }


        public override bool OnKeyPreIme([GeneratedEnum] Keycode keyCode, KeyEvent e)
        {
            // Only the Up action is checked, so one Back press reports once, and base still gets
            // the key, so the input method handles Back as usual.
            if (keyCode == Keycode.Back && e.Action == KeyEventActions.Up)
            {
                UserHasLeft();
            }

            return base.OnKeyPreIme(keyCode, e);
        }

        protected override void OnTextChanged(ICharSequence text, int start, int lengthBefore, int lengthAfter)
        {
            base.OnTextChanged(text, start, lengthBefore, lengthAfter);

            // Text set while the view is unfocused, for instance from code, does not count as a
            // user edit.
            if (_isCurrentlyFocused)
            {
                _textHasChanged = true;
            }
        }
        #endregion

        /// <summary>
        /// The flag is cleared before the listener runs, so a later leave with no new typing
        /// reports false; with no listener the flag is still cleared.
        /// </summary>
        private void UserHasLeft()
        {
            if (!_textHasChanged)
            {
                if (_userListener != null)
                {
                    _userListener.UserHasLeft(this, false);
                }
            }
            else
            {
                _textHasChanged = false;

                if (_userListener != null)
                {
                    _userListener.UserHasLeft(this, true);
                }
            }
        }

        /// <summary>
        /// Holds a single listener: a later call replaces it and null stops notifications.
        /// </summary>
        public void SetUserListener(UserListener userListener)
        {
            _userListener = userListener;
        }

        public interface UserListener
        {
            void UserHasLeft(UserAwareEditText userAwareEditText, bool textWasEdited);
        }
    }
}
