/*
 * Binds class cards in home page rows and adds a lock overlay and an audio icon on top of the
 * normal MvvmCross binding. The lock message depends on the access state of the view model taken
 * from the binding context at construction. The audio icon follows the item's IsAudio flag.
 */
using Android.Views;
using AndroidX.RecyclerView.Widget;
using Android.Widget;
using CyleRia.FireTV.Contracts;
using AndroidX.ConstraintLayout.Widget;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using CyleRia.Core.Models.Views;
using CyleRia.Core.Models.Enums;


namespace CyleRia.FireTV.Helpers.Adapters
{
    public class HomeClassesRecyclerAdapter : MvxRecyclerAdapter
    {
        private IViewModelBase _viewModel;
        public HomeClassesRecyclerAdapter(IMvxAndroidBindingContext bindingContext) : base(bindingContext)
        {
            // Read once here, so later changes to the binding context's DataContext are not seen
            // by this adapter.
            _viewModel = bindingContext.DataContext as IViewModelBase;
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            base.OnBindViewHolder(holder, position);
            // Looked up by the holder's AdapterPosition; an item that isn't a ClassModel gives
            // null.
            var classModel = GetItem(holder.AdapterPosition) as ClassModel;
            if (classModel != null)
            {
                var constraintLayout = holder.ItemView.FindViewById<ConstraintLayout>(Resource.Id.lockConstraintLayout);
                // The overlay is shown only for a disabled class in one of the two trial-expired
                // states. Any other case hides it, which also clears an overlay left visible from
                // a recycled holder.
                if (!classModel.IsEnabled)
                {
                    var lockText = holder.ItemView.FindViewById<TextView>(Resource.Id.lockTextView);
                    if (_viewModel.AccessMode.AccessState == AccessStateEnum.DeviceRegisteredTrialExpired)
                    {
                        lockText.Text = "Activate Now to Access";
                        constraintLayout.Visibility = ViewStates.Visible;
                    }
                    else if (_viewModel.AccessMode.AccessState == AccessStateEnum.UserRegisteredTrialExpired)
                    {
                        lockText.Text = "Join Now to Access";
                        constraintLayout.Visibility = ViewStates.Visible;
                    }
                    else
                        constraintLayout.Visibility = ViewStates.Gone;

                }
                else
                {
                    constraintLayout.Visibility = ViewStates.Gone;
                }
            }
            var audioIcon = holder.ItemView.FindViewById<ImageView>(Resource.Id.audioIcon);
            // When classModel is null, neither branch runs and the icon keeps the visibility from
            // the holder's previous item.
            if (audioIcon != null && classModel?.IsAudio == true)
            {
                audioIcon.Visibility = ViewStates.Visible;
            }
            else if (audioIcon != null && classModel?.IsAudio == false)
            {
                audioIcon.Visibility = ViewStates.Gone;
            }
        }
    }
}
