// Stands in for the Android-only entry points of Xamarin.Essentials (Platform.Init, Platform.OnRequestPermissionsResult)
// and Acr.UserDialogs (UserDialogs.Init), which take the Android stand-in's types.
using Android.App;
using Android.Content.PM;

namespace Xamarin.Essentials
{
    public static partial class Platform
    {
        public static void Init(Application application) => CaptureMainThread();

        public static void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults)
        {
            for (var i = 0; i < permissions.Length && i < grantResults.Length; i++)
                if (permissions[i] == "android.permission.WRITE_EXTERNAL_STORAGE")
                    Permissions.SetGranted<Permissions.StorageWrite>(grantResults[i] == Permission.Granted);
        }
    }
}

namespace Acr.UserDialogs
{
    public partial class UserDialogs
    {
        public static void Init(Application application) => Instance = new UserDialogs();
    }
}
