/*
 * Binds program tiles and loads each tile's picture from the ProgramModel's ImageUrl through the
 * shared Universal Image Loader instance.
 */
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using MvvmCross.Binding.Extensions;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using UniversalImageLoader.Core;
using UniversalImageLoader.Core.Display;
using CyleRia.Core.Models.Views;

namespace CyleRia.FireTV.Helpers.Adapters
{
    public class ProgramsRecyclerAdapter : MvxRecyclerAdapter
    {
        /// <summary>
        /// Built once per adapter and reused for every bind. Images are cached in memory and on
        /// disk, EXIF orientation is applied, and SimpleBitmapDisplayer shows the bitmap without an
        /// animation.
        /// </summary>
        private DisplayImageOptions options;
        public ProgramsRecyclerAdapter(IMvxAndroidBindingContext bindingContext) : base(bindingContext)
        {
            options = new DisplayImageOptions.Builder()
                                                .CacheInMemory(true)
                                                .CacheOnDisk(true)
                                                .ConsiderExifParams(true)
                                                .Displayer(new SimpleBitmapDisplayer())
                                                .Build();

        }
        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            base.OnBindViewHolder(holder, position);
            // The item at position must be a ProgramModel; any other type makes the cast null, and
            // reading ImageUrl then throws.
            var url = (ItemsSource.ElementAt(position) as ProgramModel).ImageUrl;
            var imageView = holder.ItemView.FindViewById<ImageView>(Resource.Id.imageView);
            // The loader sets the image on imageView itself, and a recycled holder gets a new
            // request for its new item's url.
            ImageLoader.Instance.DisplayImage(url, imageView, options);
        }
    }
}
