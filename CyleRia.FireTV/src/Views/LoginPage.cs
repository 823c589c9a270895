/*
 * Login activity that binds its layout and changes what the keyboard's Done action does on the
 * password field. Done hides the soft keyboard and moves focus to the login button, so the user
 * can submit with the remote.
 */
using Android.App;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using CyleRia.FireTV.ViewModels;
using Android.OS;
using Android.Views;
using Android.Widget;
using Google.Android.Material.TextField;
using Android.Content;
using Android.Views.InputMethods;

namespace CyleRia.FireTV.Views
{
    [MvxActivityPresentation]
    [Activity(Label = "LoginPage")]
    public class LoginPage : Common.ActivityBase<LoginPageViewModel>
    {
        Button logBtn;
        TextInputEditText passwordInput;
        public LoginPage()
        {
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.loginPage2);
            logBtn = FindViewById<Button>(Resource.Id.loginBtn);
            passwordInput = FindViewById<TextInputEditText>(Resource.Id.passwordInput);
            // The handler is attached only when the layout holds a password input.
            if (!(passwordInput is null))
            {
                passwordInput.EditorAction += PasswordInput_EditorAction;
            }
        }

        private void PasswordInput_EditorAction(object sender, TextView.EditorActionEventArgs e)
        {
            // Handle pressing of the Done button 
            if (e.ActionId == ImeAction.Done)
            {
                InputMethodManager imm = (InputMethodManager)GetSystemService(Context.InputMethodService);

                imm.HideSoftInputFromWindow((sender as View)?.WindowToken, 0);

                logBtn.RequestFocus();

                // Marking the event handled stops the default Done processing; other actions are
                // left to the system.
                e.Handled = true;
            }
            else
            {

                e.Handled = false;
            }
        }
    }
}
