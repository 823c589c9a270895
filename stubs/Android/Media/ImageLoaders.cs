// Stands in for UniversalImageLoader (nostra13 UIL binding) and FFImageLoading's MvxCachedImageView: loaders that decode
// nothing and record on the image view the address it was given (shown on the screen dump).
using System;
using System.Runtime.CompilerServices;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using UniversalImageLoader.Cache.Disc.Naming;
using UniversalImageLoader.Core.Assist;
using UniversalImageLoader.Core.Display;
using UniversalImageLoader.Core.Listener;

namespace UniversalImageLoader.Core
{
    public partial class ImageLoader : Java.Lang.Object
    {
        static readonly ConditionalWeakTable<ImageView, string> requested = new ConditionalWeakTable<ImageView, string>();
        ImageLoaderConfiguration configuration;

        public static ImageLoader Instance { get; } = new ImageLoader();
        public bool IsInited => configuration != null;

        public void Init(ImageLoaderConfiguration configuration)
        {
            if (configuration == null) throw new Java.Lang.IllegalArgumentException("ImageLoader configuration can not be initialized with null");
            this.configuration ??= configuration;
        }

        void CheckConfiguration()
        {
            if (configuration == null) throw new Java.Lang.IllegalStateException("ImageLoader must be init with configuration before using");
        }

        public void DisplayImage(string uri, ImageView imageView) => DisplayImage(uri, imageView, null);

        // The view shows the image once "loaded" (on the main thread); a later request for the same view wins.
        public void DisplayImage(string uri, ImageView imageView, DisplayImageOptions options)
        {
            CheckConfiguration();
            if (imageView == null) throw new Java.Lang.IllegalArgumentException("Wrong arguments were passed to displayImage() method (ImageView reference must not be null)");
            requested.AddOrUpdate(imageView, uri ?? "");
            if (string.IsNullOrEmpty(uri)) { imageView.SetImageDrawable(null); imageView.ImageAddress = null; return; }
            Looper.MainLooper.Post(() =>
            {
                if (requested.TryGetValue(imageView, out var last) && last == uri) imageView.SetImageBitmap(new Bitmap(uri));
            });
        }

        public void LoadImage(string uri, DisplayImageOptions options, IImageLoadingListener listener)
        {
            CheckConfiguration();
            listener?.OnLoadingStarted(uri, null);
            Looper.MainLooper.Post(() =>
            {
                // An empty address is reported here as a failure, while UIL ends an empty-address
                // request with OnLoadingComplete and a null bitmap.
                if (string.IsNullOrEmpty(uri)) listener?.OnLoadingFailed(uri, null, new FailReason(FailReason.FailType.Unknown));
                else listener?.OnLoadingComplete(uri, null, new Bitmap(uri));
            });
        }
    }

    public partial class ImageLoaderConfiguration : Java.Lang.Object
    {
        ImageLoaderConfiguration() { }

        public partial class Builder : Java.Lang.Object
        {
            public Builder(Context context) { }
            /// <summary>
            /// These builder settings are accepted and dropped; UIL applies them to its thread
            /// pool, its caches and its queue order.
            /// </summary>
            public Builder ThreadPriority(int threadPriority) => this;
            public Builder DenyCacheImageMultipleSizesInMemory() => this;
            public Builder DiskCacheFileNameGenerator(IFileNameGenerator fileNameGenerator) => this;
            public Builder DiskCacheSize(int maxCacheSize) => this;
            public Builder TasksProcessingOrder(QueueProcessingType tasksProcessingType) => this;
            public ImageLoaderConfiguration Build() => new ImageLoaderConfiguration();
        }
    }

    public partial class DisplayImageOptions : Java.Lang.Object
    {
        DisplayImageOptions() { }
        public bool CacheInMemory { get; private set; }
        public bool CacheOnDisk { get; private set; }

        public partial class Builder : Java.Lang.Object
        {
            readonly DisplayImageOptions options = new DisplayImageOptions();
            public Builder CacheInMemory(bool cacheInMemory) { options.CacheInMemory = cacheInMemory; return this; }
            public Builder CacheOnDisk(bool cacheOnDisk) { options.CacheOnDisk = cacheOnDisk; return this; }
            /// <summary>
            /// Both are accepted and ignored here; UIL honours EXIF orientation and hands each
            /// bitmap to the given displayer.
            /// </summary>
            public Builder ConsiderExifParams(bool considerExifParams) => this;
            public Builder Displayer(IBitmapDisplayer displayer) => this;
            public DisplayImageOptions Build() => options;
        }
    }
}

namespace UniversalImageLoader.Core.Assist
{
    public enum QueueProcessingType { Fifo, Lifo }

    public partial class FailReason : Java.Lang.Object
    {
        public enum FailType { IoError, DecodingError, NetworkDenied, OutOfMemory, Unknown }
        public FailReason(FailType type) { Type = type; }
        public FailType Type { get; }
    }
}

namespace UniversalImageLoader.Core.Display
{
    public partial interface IBitmapDisplayer { }
    public partial class SimpleBitmapDisplayer : Java.Lang.Object, IBitmapDisplayer { }
}

namespace UniversalImageLoader.Core.Listener
{
    public partial interface IImageLoadingListener
    {
        void OnLoadingStarted(string imageUri, View view);
        void OnLoadingFailed(string imageUri, View view, FailReason failReason);
        void OnLoadingComplete(string imageUri, View view, Bitmap loadedImage);
        void OnLoadingCancelled(string imageUri, View view);
    }

    // The binding's C# helper: a listener made of delegates.
    public partial class ImageLoadingListener : Java.Lang.Object, IImageLoadingListener
    {
        readonly Action<string, View, Bitmap> complete;
        readonly Action<string, View> started, cancelled;
        readonly Action<string, View, FailReason> failed;

        public ImageLoadingListener(Action<string, View, Bitmap> loadingComplete = null, Action<string, View> loadingStarted = null,
            Action<string, View, FailReason> loadingFailed = null, Action<string, View> loadingCancelled = null)
        { complete = loadingComplete; started = loadingStarted; failed = loadingFailed; cancelled = loadingCancelled; }

        public void OnLoadingStarted(string imageUri, View view) => started?.Invoke(imageUri, view);
        public void OnLoadingFailed(string imageUri, View view, FailReason failReason) => failed?.Invoke(imageUri, view, failReason);
        public void OnLoadingComplete(string imageUri, View view, Bitmap loadedImage) => complete?.Invoke(imageUri, view, loadedImage);
        public void OnLoadingCancelled(string imageUri, View view) => cancelled?.Invoke(imageUri, view);
    }
}

namespace UniversalImageLoader.Cache.Disc.Naming
{
    public partial interface IFileNameGenerator { }
    public partial class Md5FileNameGenerator : Java.Lang.Object, IFileNameGenerator { }
}

namespace FFImageLoading.Cross
{
    public partial class MvxCachedImageView : ImageView
    {
        string path;
        public MvxCachedImageView(Context context) : base(context) { }
        public MvxCachedImageView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected MvxCachedImageView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public string ImagePath
        {
            get => path;
            set
            {
                path = value;
                if (string.IsNullOrEmpty(value)) { SetImageDrawable(null); ImageAddress = null; }
                else Post(() => { if (path == value) SetImageBitmap(new Bitmap(value)); });
            }
        }
    }
}

namespace FFImageLoading.Views
{
    public partial class ImageViewAsync : ImageView
    {
        public ImageViewAsync(Context context) : base(context) { }
        public ImageViewAsync(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }
}
