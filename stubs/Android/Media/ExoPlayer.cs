// Stands in for ExoPlayer 2.12 (Com.Google.Android.Exoplayer2.*) as the app uses it: media-source factories that
// describe what would be played, and a player that renders nothing but keeps a player's state: buffering after
// Prepare, ready, playing/paused (PlayWhenReady), a position that advances with the clock while playing, seeks, stop.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Com.Google.Android.Exoplayer2.Source;
using Uri = Android.Net.Uri;

namespace Com.Google.Android.Exoplayer2
{
    public static partial class C
    {
        public const int TypeDash = 0, TypeSs = 1, TypeHls = 2, TypeOther = 3;
        public const long TimeUnset = long.MinValue + 1;
    }

    public partial interface IPlayer
    {
        bool PlayWhenReady { get; set; }
        int PlaybackState { get; }
        bool IsPlaying { get; }
        long CurrentPosition { get; }
        long Duration { get; }
        void SeekTo(long positionMs);
    }

    public static partial class Player
    {
        public const int StateIdle = 1, StateBuffering = 2, StateReady = 3, StateEnded = 4;
    }

    public partial class SimpleExoPlayer : Java.Lang.Object, IPlayer
    {
        // How long a prepared source buffers before it is ready, and the length reported for media (the stand-in
        // decodes nothing, so it cannot read the real length).
        public static int BufferingMillis = 300;
        public static long MediaDurationMs = 30 * 60 * 1000;

        long anchorPosition, anchorTime;
        bool playWhenReady, released;
        int generation;

        SimpleExoPlayer() { }

        public IMediaSource Source { get; private set; }
        public int PlaybackState { get; private set; } = Player.StateIdle;
        public int SeekCount { get; private set; }
        public bool IsPlaying => PlaybackState == Player.StateReady && playWhenReady;
        public long Duration => PlaybackState == Player.StateReady || PlaybackState == Player.StateEnded ? MediaDurationMs : C.TimeUnset;

        public long CurrentPosition
        {
            get
            {
                if (!IsPlaying) return anchorPosition;
                var pos = anchorPosition + (Environment.TickCount64 - anchorTime);
                if (pos < MediaDurationMs) return pos;
                // The end is noticed only when something reads CurrentPosition (IsPlaying,
                // Describe, key handling), so the state stays ready past the end until then;
                // ExoPlayer moves to ended on its own when playback reaches the end.
                anchorPosition = MediaDurationMs; PlaybackState = Player.StateEnded;
                Log.I("ExoPlayer", "ended");
                return anchorPosition;
            }
        }

        public bool PlayWhenReady
        {
            get => playWhenReady;
            set
            {
                if (playWhenReady == value) return;
                Reanchor();
                playWhenReady = value;
                Log.I("ExoPlayer", (value ? "play" : "pause") + " at " + anchorPosition);
            }
        }

        void Reanchor() { anchorPosition = CurrentPosition; anchorTime = Environment.TickCount64; }

        void CheckReleased() { if (released) throw new Java.Lang.IllegalStateException("Player is accessed after release"); }

        public void Prepare(IMediaSource mediaSource)
        {
            CheckReleased();
            Source = mediaSource;
            anchorPosition = 0; anchorTime = Environment.TickCount64;
            PlaybackState = Player.StateBuffering;
            Log.I("ExoPlayer", "prepare " + mediaSource);
            var g = ++generation;
            Looper.MainLooper.Post(() =>
            {
                // A later Prepare or any Stop bumps generation, so a ready-post left over from an
                // earlier prepare is dropped. Readiness comes after a fixed BufferingMillis
                // whatever the source, whereas ExoPlayer waits for the media to load and can fail
                // with a playback error instead.
                if (g != generation || PlaybackState != Player.StateBuffering) return;
                PlaybackState = Player.StateReady; anchorTime = Environment.TickCount64;
                Log.I("ExoPlayer", "ready");
            }, BufferingMillis);
        }

        public void SeekTo(long positionMs)
        {
            CheckReleased();
            anchorPosition = Math.Max(0, PlaybackState == Player.StateReady || PlaybackState == Player.StateEnded ? Math.Min(positionMs, MediaDurationMs) : positionMs);
            anchorTime = Environment.TickCount64;
            if (PlaybackState == Player.StateEnded && anchorPosition < MediaDurationMs) PlaybackState = Player.StateReady;
            SeekCount++;
            Log.I("ExoPlayer", "seek to " + anchorPosition);
        }

        public void Stop() => Stop(false);

        public void Stop(bool reset)
        {
            Reanchor();
            generation++;
            PlaybackState = Player.StateIdle;
            if (reset) { Source = null; anchorPosition = 0; }
            Log.I("ExoPlayer", "stop" + (reset ? " (reset)" : ""));
        }

        public void Release() { Stop(); released = true; Log.I("ExoPlayer", "release"); }

        public string Describe()
        {
            var state = PlaybackState switch { Player.StateBuffering => "buffering", Player.StateEnded => "ended", Player.StateIdle => "idle", _ => IsPlaying ? "playing" : "paused" };
            static string T(long ms) => ms < 0 ? "-" : TimeSpan.FromMilliseconds(ms).ToString(@"m\:ss");
            return $"{state} {T(CurrentPosition)}/{T(Duration)}" + (Source == null ? "" : " " + Source);
        }

        public partial class Builder : Java.Lang.Object
        {
            public Builder(Context context) { }
            public SimpleExoPlayer Build() => new SimpleExoPlayer();
        }
    }
}

namespace Com.Google.Android.Exoplayer2.UI
{
    // The player's view: D-pad keys show the controller first; media keys play/pause, fast-forward 15 s, rewind 5 s.
    public partial class PlayerView : FrameLayout
    {
        public static int ControllerShowTimeoutMs = 5000;
        readonly View controller;
        int showToken;

        public PlayerView(Context context) : this(context, null) { }
        public PlayerView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Focusable = true;
            var layout = global::Android.Content.Res.Resources.ParseReference(attrs?.GetAttributeValue(null, "controller_layout_id"));
            // The controller is built only when the layout names controller_layout_id. Without it
            // no controller view is added, though IsControllerVisible still toggles, whereas
            // ExoPlayer's PlayerView falls back to its default controller layout.
            if (layout != null)
            {
                controller = LayoutInflater.From(context).Inflate(global::Android.Content.Res.Resources.IdOf("layout", layout.Value.name), this, false);
                controller.Visibility = ViewStates.Gone;
                AddView(controller);
            }
        }
        protected PlayerView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public IPlayer Player { get; set; }
        public bool IsControllerVisible { get; private set; }

        public void ShowController()
        {
            IsControllerVisible = true;
            if (controller != null) controller.Visibility = ViewStates.Visible;
            var token = ++showToken;
            PostDelayed(() => { if (token == showToken) HideController(); }, ControllerShowTimeoutMs);
        }

        public void HideController()
        {
            IsControllerVisible = false;
            showToken++;
            if (controller != null) controller.Visibility = ViewStates.Gone;
        }

        public override bool DispatchKeyEvent(KeyEvent e)
        {
            if (Player == null) return base.DispatchKeyEvent(e);
            bool dpad = e.KeyCode >= Keycode.DpadUp && e.KeyCode <= Keycode.DpadCenter;
            if (dpad && !IsControllerVisible) { if (e.Action == KeyEventActions.Down) ShowController(); return true; }
            if (DispatchMediaKeyEvent(e) || base.DispatchKeyEvent(e)) { ShowController(); return true; }
            return false;
        }

        bool DispatchMediaKeyEvent(KeyEvent e)
        {
            var p = Player;
            switch (e.KeyCode)
            {
                case Keycode.MediaPlayPause: case Keycode.MediaPlay: case Keycode.MediaPause:
                case Keycode.MediaFastForward: case Keycode.MediaRewind: break;
                default: return false;
            }
            if (e.Action != KeyEventActions.Down || e.RepeatCount != 0) return true;
            switch (e.KeyCode)
            {
                case Keycode.MediaPlayPause: p.PlayWhenReady = !p.PlayWhenReady; break;
                case Keycode.MediaPlay: p.PlayWhenReady = true; break;
                case Keycode.MediaPause: p.PlayWhenReady = false; break;
                case Keycode.MediaFastForward: p.SeekTo(p.Duration > 0 ? Math.Min(p.CurrentPosition + 15000, p.Duration) : p.CurrentPosition + 15000); break;
                case Keycode.MediaRewind: p.SeekTo(Math.Max(p.CurrentPosition - 5000, 0)); break;
            }
            return true;
        }
    }
}

namespace Com.Google.Android.Exoplayer2.Upstream
{
    public partial interface IDataSourceFactory { }
    public partial interface IHttpDataSourceFactory : IDataSourceFactory { }
    public partial interface ITransferListener { }
    public partial interface IDataSinkFactory { }

    public static partial class ParsingLoadable
    {
        public partial interface IParser { }
    }

    public partial class DefaultBandwidthMeter : Java.Lang.Object, ITransferListener
    {
        DefaultBandwidthMeter() { }
        public partial class Builder : Java.Lang.Object
        {
            public Builder(Context context) { }
            public DefaultBandwidthMeter Build() => new DefaultBandwidthMeter();
        }
    }

    // Data-source factories: each describes where bytes would come from.
    public partial class DefaultDataSourceFactory : Java.Lang.Object, IDataSourceFactory
    {
        readonly IDataSourceFactory baseFactory;
        public DefaultDataSourceFactory(Context context, ITransferListener listener, IDataSourceFactory baseFactory) { this.baseFactory = baseFactory; }
        public override string ToString() => "default(" + baseFactory + ")";
    }

    public partial class DefaultHttpDataSourceFactory : Java.Lang.Object, IHttpDataSourceFactory
    {
        public DefaultHttpDataSourceFactory(string userAgent, ITransferListener listener) { UserAgent = userAgent; }
        public string UserAgent { get; }
        public override string ToString() => "http";
    }

    public partial class FileDataSource : Java.Lang.Object
    {
        public partial class Factory : Java.Lang.Object, IDataSourceFactory
        {
            public override string ToString() => "file";
        }
    }
}

namespace Com.Google.Android.Exoplayer2.Upstream.Cache
{
    public partial interface ICache { }
    public partial interface ICacheEvictor { }
    public partial interface ICacheDataSourceEventListener { }

    public partial class NoOpCacheEvictor : Java.Lang.Object, ICacheEvictor { }

    public partial class SimpleCache : Java.Lang.Object, ICache
    {
        /// <summary>
        /// This only creates the folder: the evictor and database are ignored and nothing is
        /// stored. A second SimpleCache on the same folder is also accepted, whereas ExoPlayer's
        /// SimpleCache throws IllegalStateException for a folder already in use.
        /// </summary>
        public SimpleCache(Java.IO.File cacheDir, ICacheEvictor evictor, Database.IDatabaseProvider databaseProvider) { cacheDir.Mkdirs(); Directory = cacheDir; }
        public Java.IO.File Directory { get; }
    }

    public partial class CacheDataSource : Java.Lang.Object
    {
        public const int FlagBlockOnCache = 1, FlagIgnoreCacheOnError = 2, FlagIgnoreCacheForUnsetLengthRequests = 4;
    }

    public partial class CacheDataSourceFactory : Java.Lang.Object, IDataSourceFactory
    {
        readonly IDataSourceFactory upstream;
        /// <summary>
        /// Only the upstream factory is kept, for ToString; the cache, flags and listener are
        /// dropped, so reads are never cached here, unlike with ExoPlayer's CacheDataSourceFactory.
        /// </summary>
        public CacheDataSourceFactory(ICache cache, IDataSourceFactory upstreamFactory, IDataSourceFactory cacheReadDataSourceFactory,
            IDataSinkFactory cacheWriteDataSinkFactory, int flags, ICacheDataSourceEventListener eventListener) { upstream = upstreamFactory; }
        public override string ToString() => "cache(" + upstream + ")";
    }
}

namespace Com.Google.Android.Exoplayer2.Database
{
    public partial interface IDatabaseProvider { }
    public partial class ExoDatabaseProvider : Java.Lang.Object, IDatabaseProvider
    {
        public ExoDatabaseProvider(Context context) { }
    }
}

namespace Com.Google.Android.Exoplayer2.Util
{
    public static partial class Util
    {
        /// <summary>
        /// The platform part is fixed to Android 9 and the library part to 2.12.0, whereas
        /// ExoPlayer's Util.getUserAgent puts in the device's Android release and the linked
        /// library's version.
        /// </summary>
        public static string GetUserAgent(Context context, string applicationName)
            => $"{applicationName}/{(global::Android.Content.PM.PackageManager.VersionName)} (Linux;Android 9) ExoPlayerLib/2.12.0";
    }
}

namespace Com.Google.Android.Exoplayer2.Source
{
    using Com.Google.Android.Exoplayer2.Upstream;

    public partial interface IMediaSource { }

    // What a factory built: the kind of stream, its address and the data source chain.
    public partial class MediaSourceStandIn : Java.Lang.Object, IMediaSource
    {
        public MediaSourceStandIn(string kind, Uri uri, IDataSourceFactory dataSource) { Kind = kind; Uri = uri; DataSource = dataSource; }
        public string Kind { get; }
        public Uri Uri { get; }
        public IDataSourceFactory DataSource { get; }
        public override string ToString() => $"{Kind} {Uri}";
    }

    public partial class ProgressiveMediaSource : MediaSourceStandIn
    {
        ProgressiveMediaSource(Uri uri, IDataSourceFactory f) : base("progressive", uri, f) { }
        public partial class Factory : Java.Lang.Object
        {
            readonly IDataSourceFactory f;
            public Factory(IDataSourceFactory dataSourceFactory) { f = dataSourceFactory; }
            public ProgressiveMediaSource CreateMediaSource(Uri uri) => new ProgressiveMediaSource(uri, f);
        }
    }
}

namespace Com.Google.Android.Exoplayer2.Source.Dash
{
    using Com.Google.Android.Exoplayer2.Upstream;

    public partial interface IDashChunkSourceFactory { }

    public partial class DefaultDashChunkSource : Java.Lang.Object
    {
        public partial class Factory : Java.Lang.Object, IDashChunkSourceFactory
        {
            public Factory(IDataSourceFactory dataSourceFactory) { DataSource = dataSourceFactory; }
            public IDataSourceFactory DataSource { get; }
        }
    }

    public partial class DashMediaSource : MediaSourceStandIn
    {
        DashMediaSource(Uri uri, IDataSourceFactory f) : base("dash", uri, f) { }
        public partial class Factory : Java.Lang.Object
        {
            readonly IDashChunkSourceFactory chunks;
            public Factory(IDashChunkSourceFactory chunkSourceFactory, IDataSourceFactory manifestDataSourceFactory) { chunks = chunkSourceFactory; }
            public ParsingLoadable.IParser ManifestParser { get; private set; }
            public Factory SetManifestParser(ParsingLoadable.IParser parser) { ManifestParser = parser; return this; }
            public DashMediaSource CreateMediaSource(Uri uri) => new DashMediaSource(uri, (chunks as DefaultDashChunkSource.Factory)?.DataSource);
        }
    }
}

namespace Com.Google.Android.Exoplayer2.Source.Dash.Manifest
{
    public partial class DashManifestParser : Java.Lang.Object, Upstream.ParsingLoadable.IParser { }
}

namespace Com.Google.Android.Exoplayer2.Source.Smoothstreaming
{
    using Com.Google.Android.Exoplayer2.Upstream;

    public partial interface ISsChunkSourceFactory { }

    public partial class DefaultSsChunkSource : Java.Lang.Object
    {
        public partial class Factory : Java.Lang.Object, ISsChunkSourceFactory
        {
            public Factory(IDataSourceFactory dataSourceFactory) { DataSource = dataSourceFactory; }
            public IDataSourceFactory DataSource { get; }
        }
    }

    public partial class SsMediaSource : MediaSourceStandIn
    {
        SsMediaSource(Uri uri, IDataSourceFactory f) : base("smoothstreaming", uri, f) { }
        public partial class Factory : Java.Lang.Object
        {
            readonly ISsChunkSourceFactory chunks;
            public Factory(ISsChunkSourceFactory chunkSourceFactory, IDataSourceFactory manifestDataSourceFactory) { chunks = chunkSourceFactory; }
            public ParsingLoadable.IParser ManifestParser { get; private set; }
            public Factory SetManifestParser(ParsingLoadable.IParser parser) { ManifestParser = parser; return this; }
            public SsMediaSource CreateMediaSource(Uri uri) => new SsMediaSource(uri, (chunks as DefaultSsChunkSource.Factory)?.DataSource);
        }
    }
}

namespace Com.Google.Android.Exoplayer2.Source.Smoothstreaming.Manifest
{
    public partial class SsManifestParser : Java.Lang.Object, Upstream.ParsingLoadable.IParser { }
}

namespace Com.Google.Android.Exoplayer2.Source.Hls
{
    using Com.Google.Android.Exoplayer2.Source.Hls.Playlist;
    using Com.Google.Android.Exoplayer2.Upstream;

    public partial class HlsMediaSource : MediaSourceStandIn
    {
        HlsMediaSource(Uri uri, IDataSourceFactory f) : base("hls", uri, f) { }
        public partial class Factory : Java.Lang.Object
        {
            readonly IDataSourceFactory f;
            public Factory(IDataSourceFactory dataSourceFactory) { f = dataSourceFactory; }
            public IHlsPlaylistParserFactory PlaylistParserFactory { get; private set; }
            public Factory SetPlaylistParserFactory(IHlsPlaylistParserFactory factory) { PlaylistParserFactory = factory; return this; }
            public HlsMediaSource CreateMediaSource(Uri uri) => new HlsMediaSource(uri, f);
        }
    }
}

namespace Com.Google.Android.Exoplayer2.Source.Hls.Playlist
{
    public partial interface IHlsPlaylistParserFactory { }
    public partial class DefaultHlsPlaylistParserFactory : Java.Lang.Object, IHlsPlaylistParserFactory { }
}

namespace Com.Google.Android.Exoplayer2.Offline
{
    public partial class StreamKey : Java.Lang.Object { }

    public partial class FilteringManifestParser : Java.Lang.Object, Upstream.ParsingLoadable.IParser
    {
        /// <summary>
        /// The stream keys are dropped and Parser is kept as given, so no filtering happens;
        /// ExoPlayer's FilteringManifestParser parses with the given parser and then keeps only the
        /// listed streams.
        /// </summary>
        public FilteringManifestParser(Upstream.ParsingLoadable.IParser parser, IList<StreamKey> streamKeys) { Parser = parser; }
        public Upstream.ParsingLoadable.IParser Parser { get; }
    }
}
