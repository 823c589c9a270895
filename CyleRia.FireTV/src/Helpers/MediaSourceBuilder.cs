/*
 * Builds ExoPlayer media sources for video URIs, choosing DASH, SmoothStreaming, HLS or
 * progressive playback from the URI's MIME type. BuildMediaSource first checks whether the URI is
 * HTTP(S). It then builds a data source factory that reads through a shared on-disk cache and
 * passes it to the factory for that format. The cache is a static SimpleCache, created on first
 * use and reused by every builder. Dispose acts on the factory stored by the most recent
 * BuildMediaSource call, so it needs at least one build before it.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Net;
using Android.Webkit;
using Com.Google.Android.Exoplayer2;
using Com.Google.Android.Exoplayer2.Database;
using Com.Google.Android.Exoplayer2.Offline;
using Com.Google.Android.Exoplayer2.Source;
using Com.Google.Android.Exoplayer2.Source.Dash;
using Com.Google.Android.Exoplayer2.Source.Dash.Manifest;
using Com.Google.Android.Exoplayer2.Source.Hls;
using Com.Google.Android.Exoplayer2.Source.Hls.Playlist;
using Com.Google.Android.Exoplayer2.Source.Smoothstreaming;
using Com.Google.Android.Exoplayer2.Source.Smoothstreaming.Manifest;
using Com.Google.Android.Exoplayer2.Upstream;
using Com.Google.Android.Exoplayer2.Upstream.Cache;
using Com.Google.Android.Exoplayer2.Util;
using Java.IO;
using Uri = Android.Net.Uri;

namespace CyleRia.FireTV.Helpers
{
    public partial class MediaSourceBuilder
    {
        /// <summary>
        /// Static so every builder shares one SimpleCache over the exoCache folder, because
        /// ExoPlayer allows only one SimpleCache instance per directory.
        /// </summary>
        static ICache downloadCache;

        /// <summary>
        /// Replaced on every BuildMediaSource call; holds the bandwidth-metered factory used for
        /// media chunks and segments.
        /// </summary>
        IDataSourceFactory mediaDataSourceFactory;
        /// <summary>
        /// Passed as the transfer listener only to factories built with useBandwidthMeter set to
        /// true.
        /// </summary>
        static DefaultBandwidthMeter BANDWIDTH_METER;
        readonly object _lock = new object();
        string userAgent;
        Dictionary<string, string> _mimeTypes;

        Context Context
        {
            get => Application.Context;
        }

        public MediaSourceBuilder()
        {
            // Get references
            BANDWIDTH_METER = new DefaultBandwidthMeter.Builder(Context).Build();
            userAgent = Util.GetUserAgent(Context, "CyleRia");

            // Initialize an enhanced version of the mime-type map
            _mimeTypes = new Dictionary<string, string>(MimeTypesHelper.MimeType.Associations);
            if (!_mimeTypes.ContainsKey(".mpd"))
            {
                _mimeTypes.Add(".mpd", "application/dash+xml");
            }
            if (!_mimeTypes.ContainsKey(".ism"))
            {
                _mimeTypes.Add(".ism", "application/vnd.ms-sstr+xml");
            }
        }

        public IMediaSource BuildMediaSource(Uri uri)
        {
            return BuildMediaSource(uri, null);
        }

        public void Dispose()
        {
            ((IDisposable)mediaDataSourceFactory).Dispose();
        }

        IMediaSource BuildMediaSource(Uri uri, string overrideExtension)
        {
            bool isHttp = false;
            // The HTTP test decides which factory sits under the cache: the plain HTTP factory for
            // remote URIs, DefaultDataSourceFactory for everything else.
            if (URLUtil.IsHttpUrl(uri.ToString()) || URLUtil.IsHttpsUrl(uri.ToString()))
            {
                isHttp = true;
            }

            mediaDataSourceFactory = BuildDataSourceFactory(true, isHttp);

            int type = InferContentType(uri);
            IMediaSource mediaSource = null;
            switch (type)
            {
                // DASH reads chunks through the metered factory but fetches the manifest through
                // an unmetered one; SmoothStreaming below does the same.
                case C.TypeDash:
                    mediaSource = new DashMediaSource.Factory(
                        new DefaultDashChunkSource.Factory(mediaDataSourceFactory),
                        BuildDataSourceFactory(false, isHttp))
                        .SetManifestParser(
                        new FilteringManifestParser(new DashManifestParser(), null))
                        .CreateMediaSource(uri);
                    break;
                case C.TypeSs:
                    mediaSource = new SsMediaSource.Factory(
                        new DefaultSsChunkSource.Factory(mediaDataSourceFactory),
                        BuildDataSourceFactory(false, isHttp))
                        .SetManifestParser(
                        new FilteringManifestParser(new SsManifestParser(), null))
                        .CreateMediaSource(uri);
                    break;
                case C.TypeHls:
                    // HLS uses the one metered factory for both playlists and segments.
                    mediaSource = new HlsMediaSource.Factory(mediaDataSourceFactory)
                        .SetPlaylistParserFactory(new DefaultHlsPlaylistParserFactory()).CreateMediaSource(uri);
                    break;
                case C.TypeOther:
                    mediaSource = new ProgressiveMediaSource.Factory(mediaDataSourceFactory).CreateMediaSource(uri);
                    break;
                // InferContentType returns only the four handled types, so this branch only guards
                // against any other value.
                default:
                    {
                        throw new Java.Lang.IllegalStateException("Unsupported type: " + type);
                    }
            }
            return mediaSource;
        }

        /// <summary>
        /// Maps the MIME type from GetMimeType to an ExoPlayer content type, and both HLS MIME
        /// spellings map to TypeHls. Anything unrecognised, and a null URI, plays as progressive
        /// media.
        /// </summary>
        int InferContentType(Uri uri)
        {
            if (uri == null) { return C.TypeOther; }

            string mimeType = GetMimeType(uri);
            if (mimeType == "application/dash+xml")
            {
                return C.TypeDash;
            }
            else if (mimeType == "application/x-mpegURL" ||
                mimeType == "application/vnd.apple.mpegurl")
            {
                return C.TypeHls;
            }
            else if (mimeType == "application/vnd.ms-sstr+xml")
            {
                return C.TypeSs;
            }
            return C.TypeOther;
        }

        /// <summary>
        /// HLS for the (format=m3u8-aapl) manifest addresses; otherwise by the extension of the
        /// path (an ".ism/manifest" address counts as ".ism"); null when the extension is unknown.
        /// </summary>
        string GetMimeType(Uri uri)
        {
            var address = uri.ToString().Split('?')[0].ToLowerInvariant();
            if (address.Contains("(format=m3u8-aapl"))
            {
                return "application/x-mpegURL";
            }
            if (address.EndsWith("/manifest"))
            {
                address = address.Substring(0, address.Length - "/manifest".Length);
            }
            return _mimeTypes.TryGetValue(System.IO.Path.GetExtension(address), out var mimeType) ? mimeType : null;
        }

        IDataSourceFactory BuildDataSourceFactory(bool useBandwidthMeter, bool isHttp)
        {
            return BuildDataSourceFactory(useBandwidthMeter ? BANDWIDTH_METER : null, isHttp);
        }

        /// <summary>
        /// Remote URIs use the HTTP factory directly. Other URIs go through
        /// DefaultDataSourceFactory, which handles file, asset and content schemes and hands
        /// network schemes to the same HTTP factory. Either way the result is wrapped by the
        /// read-only cache.
        /// </summary>
        IDataSourceFactory BuildDataSourceFactory(ITransferListener listener, bool isHttp)
        {
            IDataSourceFactory dataSourceFactory = null;
            if (!isHttp)
            {
                dataSourceFactory = new DefaultDataSourceFactory(Context, listener,
                    BuildHttpDataSourceFactory(listener));
            }
            else
            {
                dataSourceFactory = BuildHttpDataSourceFactory(listener);
            }

            return BuildReadOnlyCacheDataSource(dataSourceFactory, GetDownloadCache());
        }

        IHttpDataSourceFactory BuildHttpDataSourceFactory(ITransferListener listener)
        {
            return new DefaultHttpDataSourceFactory(userAgent, listener);
        }

        /// <summary>
        /// With no cache-write sink, data already in the cache is read through FileDataSource and
        /// anything else streams from upstream without being stored. FlagIgnoreCacheOnError falls
        /// back to upstream when a cache read fails.
        /// </summary>
        static CacheDataSourceFactory BuildReadOnlyCacheDataSource(IDataSourceFactory upstreamFactory,
            ICache cache)
        {
            return new CacheDataSourceFactory(cache,
                upstreamFactory, new FileDataSource.Factory(), null,
                CacheDataSource.FlagIgnoreCacheOnError, null);
        }

        /// <summary>
        /// Creates the cache under the app cache directory on the first call; NoOpCacheEvictor
        /// means cached content is never evicted.
        /// </summary>
        ICache GetDownloadCache()
        {
            lock (_lock)
            {
                if (downloadCache == null)
                {
                    downloadCache = new SimpleCache(
                    new File(Context.CacheDir, "exoCache"),
                    new NoOpCacheEvictor(),
                    new ExoDatabaseProvider(Context));
                }
            }

            return downloadCache;
        }

        /// <summary>
        /// Example: a URI containing format=m3u8-aapl is reparsed with format=m3u8-aapl-v3 in its
        /// place. URIs without that text, or already in the v3 format, come back unchanged.
        /// </summary>
        public static Uri CorrectHlsFormat(Uri uri)
        {
            if (uri.ToString().Contains("format=m3u8-aapl") && !uri.ToString().Contains("format=m3u8-aapl-v3"))
            {
                uri = Uri.Parse(uri.ToString().Replace("format=m3u8-aapl", "format=m3u8-aapl-v3"));
            }
            return uri;
        }

        /// <summary>
        /// True only for http or https URIs, using the same test BuildMediaSource applies.
        /// </summary>
        public static bool IsRemoteMediaSource(Uri uri)
        {
            string uriString = uri.ToString();
            if (URLUtil.IsHttpUrl(uriString) || URLUtil.IsHttpsUrl(uriString))
            {
                return true;
            }
            return false;
        }
    }
}
