/*
 * Binds class cards in a RecyclerView, adding a premium-access overlay, an asynchronously loaded
 * preview image and an audio marker on top of the MvxRecyclerAdapter's own data binding. The
 * overlay depends on the class's IsEnabled flag and on the access state of the view model passed
 * in. It is also shown for enabled classes when the binding context is a
 * ProgramClassesPageViewModel. Images come through the shared ImageLoader, using one set of
 * options built in the constructor.
 */
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Views;
using Android.Widget;

using AndroidX.ConstraintLayout.Widget;
using AndroidX.RecyclerView.Widget;

using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.DroidX.RecyclerView.ItemTemplates;

using UniversalImageLoader.Core;
using UniversalImageLoader.Core.Assist;
using UniversalImageLoader.Core.Display;
using UniversalImageLoader.Core.Listener;

using CyleRia.Core.Models.Views;
using CyleRia.FireTV.Contracts;
using CyleRia.FireTV.ViewModels;
using CyleRia.Core.Models.Enums;

namespace CyleRia.FireTV.Helpers.Adapters
{
    public class AllClassesColumnRecyclerAdapter : MvxRecyclerAdapter
    {
        private DisplayImageOptions _options;

        private readonly IViewModelBase _viewModel;

        public AllClassesColumnRecyclerAdapter(IMvxAndroidBindingContext context, IViewModelBase viewModel)
            : base(context)
        {
            // Images are cached in memory and on disk and EXIF orientation is honoured, so
            // rebinding the same URL can be served from cache.
            _options = new DisplayImageOptions.Builder()
                .CacheInMemory(true)
                .CacheOnDisk(true)
                .ConsiderExifParams(true)
                .Displayer(new SimpleBitmapDisplayer())
                .Build();

            _viewModel = viewModel;
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            // The base call applies the card's bindings before the views are adjusted below.
            base.OnBindViewHolder(holder, position);

            // Reads the item at the holder's current adapter position; an item that is not a
            // ClassModel leaves the card as the base binding left it.
            var classSource = GetItem(holder.AdapterPosition) as ClassModel;
            if (classSource == null)
                return;

            var premiumContainer = holder.ItemView.FindViewById<ConstraintLayout>(Resource.Id.PremiumContainer);

            // Disabled classes, and all classes on the program classes page, share the same
            // caption logic. Promocode-inactivated access asks the user to activate, expired
            // access asks them to join, and any other state hides the overlay. Every branch sets
            // the visibility because holders are reused for other items.
            if(!classSource.IsEnabled)
            {
                var txtCaption = holder.ItemView.FindViewById<TextView>(Resource.Id.PremiumCaption);
                if (_viewModel.AccessMode.AccessState == AccessStateEnum.DeviceRegisteredTrialExpired)
                {
                    txtCaption.Text = "Activate Now to Access";
                    premiumContainer.Visibility = ViewStates.Visible;
                }
                else if(_viewModel.AccessMode.AccessState == AccessStateEnum.UserRegisteredTrialExpired)
                {
                    txtCaption.Text = "Join Now to Access";
                    premiumContainer.Visibility = ViewStates.Visible;
                }
                else
                {
                    premiumContainer.Visibility = ViewStates.Gone;
                }
            }
            else if (BindingContext.DataContext is ProgramClassesPageViewModel)
            {
                var txtCaption = holder.ItemView.FindViewById<TextView>(Resource.Id.PremiumCaption);
                if (_viewModel.AccessMode.AccessState == AccessStateEnum.DeviceRegisteredTrialExpired)
                {
                    txtCaption.Text = "Activate Now to Access";
                    premiumContainer.Visibility = ViewStates.Visible;
                }
                else if (_viewModel.AccessMode.AccessState == AccessStateEnum.UserRegisteredTrialExpired)
                {
                    txtCaption.Text = "Join Now to Access";
                    premiumContainer.Visibility = ViewStates.Visible;
                }
                else
                {
                    premiumContainer.Visibility = ViewStates.Gone;
                }
            }
            else
            {
                premiumContainer.Visibility = ViewStates.Gone;
            }

            var audioIcon = holder.ItemView.FindViewById<ImageView>(Resource.Id.AudioIcon);

            var classImageView = holder.ItemView.FindViewById<ImageView>(Resource.Id.ClassImageView);

            if (classImageView != null
                && !string.IsNullOrEmpty(classSource.ImageUrl))
            {
                var asyncListener = new ImageLoadingListener((uri, view, image) => {
                    // A holder rebound to another class before this image came keeps that class's artwork.
                    if ((GetItem(holder.AdapterPosition) as ClassModel)?.ImageUrl != uri)
                        return;

                    // Audio classes have their artwork drawn at alpha 127 of 255, about half
                    // opacity, which sets them apart from video classes.
                    if (classSource.IsAudio == true)
                    {
                        //Set transparency
                        BitmapDrawable drawable = new BitmapDrawable(Android.App.Application.Context.Resources, image);
                        drawable.SetAlpha(127); // 0..255

                        classImageView.SetImageDrawable(drawable);
                    }
                    else
                        classImageView.SetImageBitmap(image);
                    
                }, null, null, null);
                ImageLoader.Instance.LoadImage(classSource.ImageUrl, _options, asyncListener);
            }
            else
            {
                classImageView?.SetImageDrawable(null);
            }

            // The icon's visibility is set in both cases so that a recycled holder does not keep
            // the previous item's state.
            if (audioIcon != null && classSource.IsAudio)
            {
                audioIcon.Visibility = ViewStates.Visible;
            }
            else if (audioIcon != null && !classSource.IsAudio)
            {
                audioIcon.Visibility = ViewStates.Gone;
            }
        }
    }
}
