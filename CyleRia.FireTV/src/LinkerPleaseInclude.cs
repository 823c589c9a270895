/*
 * Gives the Xamarin linker concrete references to widget properties and events that MvvmCross
 * reaches only through reflection-based bindings, so a linked build keeps them. Nothing in the
 * class calls these methods. Each one just reads and writes a property or subscribes an empty
 * handler, which is enough for the member to count as used. When a layout binds a new property or
 * event on one of these controls, a matching line belongs here.
 */
using System.Diagnostics.CodeAnalysis;
using Android.Content;
using Android.Content.Res;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Text;
using Android.Views;
using Android.Widget;
using AndroidX.ConstraintLayout.Widget;
using AndroidX.RecyclerView.Widget;
using FFImageLoading.Cross;
using FFImageLoading.Views;
using Google.Android.Material.TextField;
using MvvmCross;
using MvvmCross.Commands;
using MvvmCross.Converters;
using MvvmCross.Platforms.Android;
using MvvmCross.Platforms.Android.Binding;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.DroidX.RecyclerView.ItemTemplates;
using CyleRia.FireTV.Controls;

namespace CyleRia.FireTV
{
    /// <summary>
    /// AllMembers = true keeps every private Include method. Without it the linker could treat them
    /// as unused and drop the references they hold.
    /// </summary>
    [Android.Runtime.Preserve(AllMembers = true)]
    public class LinkerPleaseInclude
    {
        private void IncludeButton(Button button)
        {
            // Subscribing null still references the Click event's add accessor, which is all the
            // linker needs. The other events use empty lambdas to the same end.
            button.Click += null;
            button.ContextClick += (s, e) => { };
            button.LongClick += (s, e) => { };
            button.Text = UseMe(button.Text);
            button.TextChanged += (s, e) => { };
            button.Visibility = UseMe(button.Visibility);
            button.Background = UseMe(button.Background);
        }

        private void IncludeView(View view)
        {
            view.Background = UseMe(view.Background);
        }

        private void IncludeMvxCachedImageView(FFImageLoading.Cross.MvxCachedImageView mvxCachedImageView)
        {
            mvxCachedImageView.ImagePath = UseMe(mvxCachedImageView.ImagePath);
            mvxCachedImageView.Visibility = UseMe(mvxCachedImageView.Visibility);
        }

        private void IncludeCheckBox(CheckBox checkBox)
        {
            checkBox.Text = UseMe(checkBox.Text);
            checkBox.TextChanged += (s, e) => { };
            checkBox.Checked = UseMe(checkBox.Checked);
            checkBox.CheckedChange += (s, e) => { };
            checkBox.Click += (s, e) => { };
            checkBox.ContextClick += (s, e) => { };
            checkBox.LongClick += (s, e) => { };
        }

        private void IncludeConstraintLayout(ConstraintLayout constraintLayout)
        {
            constraintLayout.Click += (s, e) => { };
            constraintLayout.ContextClick += (s, e) => { };
            constraintLayout.LongClick += (s, e) => { };
            constraintLayout.DescendantFocusability = UseMe(constraintLayout.DescendantFocusability);
            constraintLayout.Visibility = UseMe(constraintLayout.Visibility);
        }

        private void IncludeMvxRecyclerView(MvvmCross.DroidX.RecyclerView.MvxRecyclerView mvxRecyclerView)
        {
            // ItemsSource and ItemClick are read and written back so that both getter and setter
            // survive, because a binding may use either.
            mvxRecyclerView.ItemsSource = UseMe(mvxRecyclerView.ItemsSource);

            mvxRecyclerView.ItemClick = UseMe(mvxRecyclerView.ItemClick);

            mvxRecyclerView.Click += (s, e) => { };
            mvxRecyclerView.ContextClick += (s, e) => { };
            mvxRecyclerView.LongClick += (s, e) => { };
            mvxRecyclerView.Visibility = UseMe(mvxRecyclerView.Visibility);
        }

        /// <summary>
        /// Unlike the other methods, this one keeps the click events on the item views that a
        /// recycler view creates, not only the events on the list itself.
        /// </summary>
        private void Include(RecyclerView.ViewHolder vh, MvxRecyclerView list)
        {
            vh.ItemView.Click += (sender, args) => { };
            vh.ItemView.LongClick += (sender, args) => { };
            vh.ItemView.ContextClick += (s, e) => { };
            list.ItemsSource = UseMe(list.ItemsSource);

            list.Click += (sender, args) => { };
            list.ContextClick += (s, e) => { };
            list.LongClick += (s, e) => { };
        }

        private void IncludeTextView(TextView textView)
        {
            textView.Text = UseMe(textView.Text);
            textView.TextChanged += (s, e) => { };
            textView.Visibility = UseMe(textView.Visibility);
        }

        private void IncludeTextInputEditText(TextInputEditText textInputEditText)
        {
            textInputEditText.Text = UseMe(textInputEditText.Text);
            textInputEditText.TextChanged += (s, e) => { };
            textInputEditText.Error = UseMe(textInputEditText.Error);
        }

        private void IncludeUserAwareEditText(UserAwareEditText userAwareEditText)
        {
            userAwareEditText.Text = UseMe(userAwareEditText.Text);
            userAwareEditText.TextChanged += (s, e) => { };
            userAwareEditText.Visibility = UseMe(userAwareEditText.Visibility);
        }


        #region AggressiveLinking
#pragma warning disable
        /// <summary>
        /// UseMe returns its argument unchanged. It lets each property line both read the getter
        /// and write the setter without a plain self-assignment, which C# warns about.
        /// </summary>
        T UseMe<T>(T def)
        {
            return def;
        }
#pragma warning restore
        #endregion
    }
}
