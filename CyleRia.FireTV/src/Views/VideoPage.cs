/*
 * Plays the view model's Url through ExoPlayer in a PlayerView and keeps playback in step with the
 * activity lifecycle and remote keys. OnCreate installs two view model commands before building
 * the player, then tints the control buttons and starts the stream. LostConnectionCommand pauses
 * and saves position and play state in _lastPosition and _wasPlaying; ReloadCommand rebuilds the
 * source and restores them. Media keys are applied only while the controller is hidden, and the
 * lifecycle overrides pause, then release, the player.
 */
using System;

using Android.App;
using Android.OS;
using Android.Views;
using CyleRia.FireTV.ViewModels;
using Android.Widget;
using CyleRia.FireTV.Helpers;
using Com.Google.Android.Exoplayer2;
using Com.Google.Android.Exoplayer2.UI;
using Xamarin.Essentials;
using Android.Graphics;
using AndroidX.Core.Content;
using Android.Content.Res;
using Android.Content;
using Android.Views.InputMethods;

namespace CyleRia.FireTV.Views
{
    [Activity(Label = "VideoPage")]
    public class VideoPage : Common.ActivityBase<VideoPageViewModel>
    {
        SimpleExoPlayer _exoPlayer;
        PlayerView _localPlayerView;

        /// <summary>
        /// Position in milliseconds and play state, written by LostConnectionCommand and read by
        /// ReloadCommand. _wasPlaying stays false until a lost connection is recorded, so a reload
        /// before that prepares the media paused.
        /// </summary>
        long _lastPosition;
        bool _wasPlaying;

        protected override async void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.videoPage);
            // The commands are set before the player exists, which is why each one checks
            // _exoPlayer for null.
            SetUpCommands();

            _exoPlayer = new SimpleExoPlayer.Builder(Application.Context).Build();
            _localPlayerView = FindViewById<PlayerView>(Resource.Id.localPlayerView);
            _localPlayerView.KeepScreenOn = true;
            _localPlayerView.Player = _exoPlayer;

            #region Pause Btn
            Color c = new Color(ContextCompat.GetColor(Application.Context, Resource.Color.lightgrey));

            int[][] grayStates = new int[3][];
            grayStates[0] = new int[] { Android.Resource.Attribute.StatePressed };
            grayStates[1] = new int[] { Android.Resource.Attribute.StateFocused };
            grayStates[2] = new int[] { Android.Resource.Attribute.StateEnabled };
            // ColorStateList uses the first state set that matches, so pressed or focused buttons
            // are light grey and other enabled ones are white. A focused enabled button matches
            // the second entry before the third.
            int[] grayColors = new int[] { c, c, Color.White };
            ColorStateList grayStateList = new ColorStateList(grayStates, grayColors);

            int[] imgListId = new int[4] { Resource.Id.imgButtonRwd, Resource.Id.imgButtonFwd, Resource.Id.imgButtonRotate, Resource.Id.buttonPlayPause };

            foreach (var id in imgListId)
            {
                var button = _localPlayerView.FindViewById<ImageButton>(id);
                button.Drawable.SetTintList(grayStateList);
            }
            #endregion

            Android.Net.Uri uri = null; 
            // With no Url, the player is built but no media is prepared, and ReloadCommand also
            // returns early until a Url is set.
            if (string.IsNullOrEmpty(ViewModel.Url))
                return;
            uri = Android.Net.Uri.Parse(ViewModel.Url);
            var mediaSourceBuilder = new MediaSourceBuilder();

            var source = mediaSourceBuilder.BuildMediaSource(uri);
            await MainThread.InvokeOnMainThreadAsync(() => _exoPlayer.Prepare(source));
            await MainThread.InvokeOnMainThreadAsync(() => _exoPlayer.PlayWhenReady = true);
        }

        private void SetUpCommands()
        {
            ViewModel.LostConnectionCommand = new MvvmCross.Commands.MvxCommand(() =>
            {
                if (_exoPlayer is null)
                    return;
                // Captured before pausing, so a later reload resumes playback only if the video
                // was playing.
                _wasPlaying = _exoPlayer.PlayWhenReady;
                MainThread.BeginInvokeOnMainThread(() => _exoPlayer.PlayWhenReady = false);
                _lastPosition = _exoPlayer.CurrentPosition;
            });

            ViewModel.ReloadCommand = new MvvmCross.Commands.MvxAsyncCommand<bool>(async (bool isUrlChanged) =>
            {
                if (_exoPlayer is null || string.IsNullOrEmpty(ViewModel.Url))
                    return;
                await MainThread.InvokeOnMainThreadAsync(() => _exoPlayer.Stop(true));
                // A new Url starts at 0 because the saved position belongs to the previous media.
                if (isUrlChanged)
                    _lastPosition = 0;
                var mediaSourceBuilder = new MediaSourceBuilder();
                Android.Net.Uri uri = Android.Net.Uri.Parse(ViewModel.Url);

                var source = mediaSourceBuilder.BuildMediaSource(uri);
                await MainThread.InvokeOnMainThreadAsync(() =>
                {
                    _exoPlayer.Prepare(source);
                    // The seek and play state are set in the same main-thread call as Prepare, so
                    // the new source starts at the saved position.
                    _exoPlayer.SeekTo(_lastPosition);
                    _exoPlayer.PlayWhenReady = _wasPlaying;
                });
            });
        }

        public override bool OnKeyDown(Keycode keyCode, KeyEvent e)
        {
            // Media keys act only while the controller is hidden, and each of them also shows it.
            // While the controller is shown, every key goes straight to the base handler.
            if (!_localPlayerView.IsControllerVisible)
            {
                MainThread.BeginInvokeOnMainThread(() => _localPlayerView.ShowController());

                if (keyCode == Keycode.MediaPlayPause)
                {
                    MainThread.BeginInvokeOnMainThread(() => _exoPlayer.PlayWhenReady = !_exoPlayer.PlayWhenReady);
                }
                else if (keyCode == Keycode.MediaPlay)
                {
                    MainThread.BeginInvokeOnMainThread(() => _exoPlayer.PlayWhenReady = true);
                }
                else if (keyCode == Keycode.MediaPause)
                {
                    MainThread.BeginInvokeOnMainThread(() => _exoPlayer.PlayWhenReady = false);
                }
                else if (keyCode == Keycode.MediaFastForward)
                {
                    long position = _exoPlayer.CurrentPosition;
                    if (_exoPlayer.CurrentPosition >= _exoPlayer.Duration)
                        return base.OnKeyDown(keyCode, e);
                    // Fast forward jumps 15 seconds, capped at the duration: at 100000 ms of
                    // 110000 it seeks to 110000, and at 50000 it seeks to 65000.
                    if (_exoPlayer.CurrentPosition + 15000 >= _exoPlayer.Duration)
                        position = _exoPlayer.Duration;
                    else if (_exoPlayer.CurrentPosition + 15000 < _exoPlayer.Duration)
                        position = _exoPlayer.CurrentPosition + 15000;
                    MainThread.BeginInvokeOnMainThread(() => _exoPlayer.SeekTo(position));
                }
                else if (keyCode == Keycode.MediaRewind)
                {
                    long position = _exoPlayer.CurrentPosition;
                    // Rewind jumps back 5 seconds, floored at 0: at 3000 ms it seeks to 0, and at
                    // 20000 to 15000.
                    if (_exoPlayer.CurrentPosition - 5000 <= 0)
                        position = 0;
                    else if (_exoPlayer.CurrentPosition - 5000 > 0)
                        position = _exoPlayer.CurrentPosition - 5000;
                    MainThread.BeginInvokeOnMainThread(() => _exoPlayer.SeekTo(position));
                }
            }

            // Base handling still runs for every key, including those applied above.
            return base.OnKeyDown(keyCode, e);
        }

        protected override void OnPause()
        {
            MainThread.BeginInvokeOnMainThread(()=> _exoPlayer.PlayWhenReady = false);
            base.OnPause();
        }

        protected override void OnDestroy()
        {
            // The player is stopped and released before the PlayerView is cleared and disposed,
            // since the two blocks run in the order they are queued.
            MainThread.BeginInvokeOnMainThread(()=> {
                _localPlayerView.KeepScreenOn = false;
                _exoPlayer.Stop();
                _exoPlayer.Release();
                _exoPlayer.Dispose();
            });
            MainThread.BeginInvokeOnMainThread(()=>
            {
                _localPlayerView.RemoveAllViews();
                _localPlayerView.Dispose();
            });
            base.OnDestroy();
        }
    }
}
