// Stands in for MvvmCross 7's Android presenter: the presentation attributes (MvxActivityPresentation,
// MvxFragmentPresentation, MvxPopBackStack), IMvxAndroidViewPresenter and MvxAndroidViewPresenter, which finds the view
// for a view model type in the view assemblies, starts activities by intent carrying the request, puts fragments into
// their host activity (showing the host first and the fragment as the pending request once the host resumes) and closes them.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using AndroidX.Fragment.App;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.Platforms.Android.Views;
using MvvmCross.Presenters;
using MvvmCross.Presenters.Attributes;
using MvvmCross.ViewModels;
using Fragment = AndroidX.Fragment.App.Fragment;

namespace MvvmCross.Platforms.Android.Presenters.Attributes
{
    public enum MvxPopBackStack { None, Inclusive }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public class MvxActivityPresentationAttribute : MvxBasePresentationAttribute
    {
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class MvxFragmentPresentationAttribute : MvxBasePresentationAttribute
    {
        public MvxFragmentPresentationAttribute(
            Type activityHostViewModelType = null,
            int fragmentContentId = 0,
            bool addToBackStack = false,
            Type fragmentHostViewType = null,
            string popBackStackImmediateName = "",
            MvxPopBackStack popBackStackImmediateFlag = MvxPopBackStack.None)
        {
            ActivityHostViewModelType = activityHostViewModelType;
            FragmentContentId = fragmentContentId;
            AddToBackStack = addToBackStack;
            FragmentHostViewType = fragmentHostViewType;
            PopBackStackImmediateName = popBackStackImmediateName;
            PopBackStackImmediateFlag = popBackStackImmediateFlag;
        }

        public Type ActivityHostViewModelType { get; set; }
        public int FragmentContentId { get; set; }
        public bool AddToBackStack { get; set; }
        public Type FragmentHostViewType { get; set; }
        public string PopBackStackImmediateName { get; set; }
        public MvxPopBackStack PopBackStackImmediateFlag { get; set; }
    }
}

namespace MvvmCross.Platforms.Android.Presenters
{
    public interface IMvxAndroidViewPresenter : IMvxViewPresenter
    {
    }

    public class MvxAndroidViewPresenter : IMvxAndroidViewPresenter
    {
        private static readonly ConditionalWeakTable<Intent, MvxViewModelRequest> IntentRequests = new ConditionalWeakTable<Intent, MvxViewModelRequest>();
        private readonly Dictionary<Type, Type> _viewModelToView = new Dictionary<Type, Type>();
        private readonly Dictionary<Type, List<MvxBasePresentationAttribute>> _attributes = new Dictionary<Type, List<MvxBasePresentationAttribute>>();

        public MvxAndroidViewPresenter(IEnumerable<Assembly> androidViewAssemblies)
        {
            foreach (var type in androidViewAssemblies.Distinct().SelectMany(a => a.GetExportedTypes()))
            {
                if (type.IsAbstract || type.IsGenericTypeDefinition) continue;
                var viewModelType = ViewModelTypeOf(type);
                if (viewModelType == null) continue;
                _viewModelToView[viewModelType] = type;
                var attributes = type.GetCustomAttributes<MvxBasePresentationAttribute>(true).ToList();
                if (attributes.Count == 0 && typeof(Activity).IsAssignableFrom(type))
                    attributes.Add(new MvxActivityPresentationAttribute());
                foreach (var attribute in attributes)
                {
                    attribute.ViewType = type;
                    attribute.ViewModelType = viewModelType;
                }
                _attributes[viewModelType] = attributes;
            }
        }

        /// <summary>The TViewModel of MvxActivity&lt;T&gt; / MvxFragment&lt;T&gt; in the view's base classes.</summary>
        private static Type ViewModelTypeOf(Type viewType)
        {
            for (var t = viewType; t != null; t = t.BaseType)
            {
                if (t.IsGenericType && (t.GetGenericTypeDefinition() == typeof(MvxActivity<>) || t.GetGenericTypeDefinition() == typeof(Views.Fragments.MvxFragment<>)))
                    return t.GetGenericArguments()[0];
            }
            return null;
        }

        internal static MvxViewModelRequest RequestFor(Intent intent)
            => intent != null && IntentRequests.TryGetValue(intent, out var request) ? request : null;

        protected MvxViewModelRequest PendingRequest { get; set; }

        // The top activity as its lifecycle tells: one that is finishing stays current until it is destroyed.
        protected virtual Activity CurrentActivity => ActivityTracker.Stack.LastOrDefault(a => !a.IsDestroyed);

        protected virtual FragmentManager CurrentFragmentManager => (CurrentActivity as FragmentActivity)?.SupportFragmentManager;

        protected Type GetCurrentActivityViewModelType() => (CurrentActivity as MvxActivity)?.ViewModel?.GetType();

        public virtual Task<bool> Show(MvxViewModelRequest request)
        {
            if (!_attributes.TryGetValue(request.ViewModelType, out var attributes))
                throw new KeyNotFoundException($"No view for {request.ViewModelType.Name}");
            var current = GetCurrentActivityViewModelType();
            var attribute = attributes.OfType<MvxFragmentPresentationAttribute>().FirstOrDefault(a => a.ActivityHostViewModelType == current)
                ?? attributes.First();
            if (attribute is MvxFragmentPresentationAttribute fragmentAttribute)
                return ShowFragment(attribute.ViewType, fragmentAttribute, request);
            ShowActivity(attribute.ViewType, (MvxActivityPresentationAttribute)attribute, request);
            return Task.FromResult(true);
        }

        protected virtual void ShowActivity(Type view, MvxActivityPresentationAttribute attribute, MvxViewModelRequest request)
        {
            var intent = CreateIntentForRequest(request);
            ((Context)CurrentActivity ?? Application.Context).StartActivity(intent);
        }

        protected virtual Intent CreateIntentForRequest(MvxViewModelRequest request)
        {
            var intent = new Intent(Application.Context, _viewModelToView[request.ViewModelType]);
            IntentRequests.Add(intent, request);
            return intent;
        }

        protected virtual Task<bool> ShowFragment(Type view, MvxFragmentPresentationAttribute attribute, MvxViewModelRequest request)
        {
            if (attribute.FragmentHostViewType != null)
            {
                ShowNestedFragment(view, attribute, request);
            }
            else if (attribute.ActivityHostViewModelType != null && attribute.ActivityHostViewModelType != GetCurrentActivityViewModelType())
            {
                PendingRequest = request;
                ShowHostActivity(attribute);
            }
            else
            {
                PerformShowFragmentTransaction(CurrentFragmentManager, attribute, request);
            }
            return Task.FromResult(true);
        }

        /// <summary>Starts the host activity; its request shares the pending request's presentation values.</summary>
        protected virtual void ShowHostActivity(MvxFragmentPresentationAttribute attribute)
        {
            var hostType = attribute.ActivityHostViewModelType;
            var request = new MvxViewModelRequest(hostType, PendingRequest?.PresentationValues);
            var hostAttribute = _attributes[hostType].OfType<MvxActivityPresentationAttribute>().First();
            ShowActivity(hostAttribute.ViewType, hostAttribute, request);
        }

        protected virtual void ShowNestedFragment(Type view, MvxFragmentPresentationAttribute attribute, MvxViewModelRequest request)
        {
            var host = CurrentFragmentManager.Fragments.FirstOrDefault(f => f.GetType() == attribute.FragmentHostViewType)
                ?? throw new InvalidOperationException($"Host fragment {attribute.FragmentHostViewType.Name} is not shown");
            PerformShowFragmentTransaction(host.ChildFragmentManager, attribute, request);
        }

        protected virtual void PerformShowFragmentTransaction(FragmentManager fragmentManager, MvxFragmentPresentationAttribute attribute, MvxViewModelRequest request)
        {
            var fragment = (Fragment)Activator.CreateInstance(attribute.ViewType);
            if (fragment is Views.Fragments.MvxFragment mvxFragment)
                mvxFragment.ViewModel = Mvx.IoCProvider.Resolve<IMvxViewModelLoader>().LoadViewModel(request);
            if (attribute.PopBackStackImmediateFlag == MvxPopBackStack.Inclusive || !string.IsNullOrEmpty(attribute.PopBackStackImmediateName))
                fragmentManager.PopBackStackImmediate(string.IsNullOrEmpty(attribute.PopBackStackImmediateName) ? null : attribute.PopBackStackImmediateName,
                    attribute.PopBackStackImmediateFlag == MvxPopBackStack.Inclusive ? FragmentManager.PopBackStackInclusive : 0);
            var tag = attribute.ViewType.FullName;
            var transaction = fragmentManager.BeginTransaction();
            transaction.Replace(attribute.FragmentContentId, fragment, tag);
            if (attribute.AddToBackStack)
                transaction.AddToBackStack(tag);
            transaction.Commit();
        }

        /// <summary>Called by MvxActivity when it resumes: a fragment request waiting for this host is shown now.</summary>
        public virtual void OnActivityResumed(Activity activity)
        {
            var request = PendingRequest;
            if (request == null || activity != CurrentActivity) return;
            var hostType = (activity as MvxActivity)?.ViewModel?.GetType();
            if (!_attributes.TryGetValue(request.ViewModelType, out var attributes)
                || !attributes.OfType<MvxFragmentPresentationAttribute>().Any(a => a.ActivityHostViewModelType == hostType))
                return;
            PendingRequest = null;
            Show(request);
        }

        public virtual Task<bool> Close(IMvxViewModel viewModel)
        {
            foreach (var activity in ActivityTracker.Stack.Reverse())
            {
                if (activity is FragmentActivity fragmentActivity && CloseFragment(fragmentActivity.SupportFragmentManager, viewModel))
                    return Task.FromResult(true);
                if (activity is MvxActivity mvxActivity && mvxActivity.ViewModel == viewModel)
                {
                    activity.Finish();
                    return Task.FromResult(true);
                }
            }
            return Task.FromResult(false);
        }

        /// <summary>Pops the fragment's back stack entry, or removes it when it was not put on the back stack.</summary>
        private bool CloseFragment(FragmentManager fragmentManager, IMvxViewModel viewModel)
        {
            foreach (var fragment in fragmentManager.Fragments.ToList())
            {
                if (fragment is Views.Fragments.MvxFragment mvxFragment && mvxFragment.ViewModel == viewModel)
                {
                    var tag = fragment.GetType().FullName;
                    if (fragmentManager.BackStackEntryCount > 0 && fragmentManager.GetBackStackEntryAt(fragmentManager.BackStackEntryCount - 1).Name == tag)
                        fragmentManager.PopBackStackImmediate(tag, FragmentManager.PopBackStackInclusive);
                    else
                        fragmentManager.BeginTransaction().Remove(fragment).Commit();
                    return true;
                }
                if (CloseFragment(fragment.ChildFragmentManager, viewModel))
                    return true;
            }
            return false;
        }
    }
}
