/*
 * Configures the MvvmCross Android host: it supplies the App instance, registers custom binding
 * targets, and installs a custom view presenter. The custom targets let layout bindings set tab,
 * access-mode, sort-option, search-colour, offer, menu-text and focus-group styling on specific
 * widget types. MvvmCross calls these overrides during setup, so a binding that names one of these
 * properties resolves only because its factory was added here.
 */
using AndroidX.ConstraintLayout.Widget;
using Android.Graphics;
using Android.Widget;
using MvvmCross.Binding.Bindings.Target.Construction;
using MvvmCross.Platforms.Android.Core;
using MvvmCross.Platforms.Android.Presenters;
using MvvmCross.ViewModels;
using CyleRia.FireTV.Controls;
using CyleRia.FireTV.Helpers;
using CyleRia.FireTV.TargetBindings;

namespace CyleRia.FireTV
{
    public class AndroidSetup : MvxAndroidSetup<App>
    {
        protected override IMvxApplication CreateApp()
        {
            return new App();
        }

        protected override void FillTargetFactories(IMvxTargetBindingFactoryRegistry registry)
        {
            // The base call registers the framework's default target factories first. The custom
            // factories below are added alongside them, each keyed by widget type and property
            // name.
            base.FillTargetFactories(registry);

            registry.RegisterFactory(new MvxCustomBindingFactory<Button>(
                    CustomTabTargetBinding.BindingPropertyName,
                    btn => new CustomTabTargetBinding(btn)));
            registry.RegisterFactory(new MvxCustomBindingFactory<TextView>(
                    AccessModeTargetBinding.BindingPropertyName,
                    textView => new AccessModeTargetBinding(textView)));
            registry.RegisterFactory(new MvxCustomBindingFactory<Button>(
                    FilterSortOptionTargetBinding.BindingPropertyName,
                    btn => new FilterSortOptionTargetBinding(btn)));
            // These four use literal property names rather than a BindingPropertyName constant, so
            // the property name written in a layout binding must match these strings exactly.
            registry.RegisterFactory(new MvxCustomBindingFactory<UserAwareEditText>(
                    "SearchKeywordColor",
                    editText => new SearchKeywordColorTargetBinding(editText)));
            registry.RegisterFactory(new MvxCustomBindingFactory<ConstraintLayout>(
                    "OfferStyle",
                    constraintLayout => new OfferStyleTargetBinding(constraintLayout)));
            registry.RegisterFactory(new MvxCustomBindingFactory<TextView>(
                    "MenuItemTextColor",
                    textView => new MenuItemTextColorTargetBinding(textView)));
            registry.RegisterFactory(new MvxCustomBindingFactory<ConstraintLayout>(
                    "FocusGroupBackground",
                    constraintLayout => new FocusGroupBackgroundTargetBinding(constraintLayout)));
        }

        protected override IMvxAndroidViewPresenter CreateViewPresenter()
        {
            return new CustomAndroidViewPresenter(AndroidViewAssemblies);
        }
    }
}
