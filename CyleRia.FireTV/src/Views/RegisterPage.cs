/*
 * Registration activity in which the Done key on the input field hides the soft keyboard and moves
 * focus to the register button, so a remote user can act right after typing.
 */
using Android.App;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using CyleRia.FireTV.ViewModels;
using Android.OS;
using Android.Views;
using Android.Widget;
using Android.Content;
using Google.Android.Material.TextField;
using Java.Interop;
using Xamarin.Essentials;
using Android.Views.InputMethods;

namespace CyleRia.FireTV.Views
{
    [Activity(Label = "RegisterPage")]
    [MvxActivityPresentation]
    public class RegisterPage : Common.ActivityBase<RegisterPageViewModel>
    {
        TextInputEditText registerInput;
        Button registerBtn;
        public RegisterPage() : base()
        {
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.registerPage2);

            registerBtn = FindViewById<Button>(Resource.Id.registerBtn);
            registerInput = FindViewById<TextInputEditText>(Resource.Id.registerInput);
            // Unlike the login page, there is no null check, so the layout must contain
            // registerInput.
            registerInput.EditorAction += RegisterInput_EditorAction;
        }

        private void RegisterInput_EditorAction(object sender, TextView.EditorActionEventArgs e)
        {
            // Handle pressing of the Done button 
            if (e.ActionId == ImeAction.Done)
            {
                InputMethodManager imm = (InputMethodManager)GetSystemService(Context.InputMethodService);

                imm.HideSoftInputFromWindow((sender as View)?.WindowToken, 0);


                // Focus moves to the button once the keyboard is hidden, so the next select press
                // goes to it.
                registerBtn.RequestFocus();

                e.Handled = true;
            }
            else
            {

                // Any other action, such as Next, is left for the system to handle.
                e.Handled = false;
            }
        }
    }
}
