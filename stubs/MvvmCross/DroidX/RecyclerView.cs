// Stands in for MvvmCross 7's MvvmCross.DroidX.RecyclerView and .Leanback packages: MvxRecyclerAdapter (items from
// ItemsSource, layouts from the template selector, each item view inflated with bindings and bound to its item),
// the view holder, MvxRecyclerView, MvxHorizontalGridView, the template selectors and the guarded layout managers.
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Collections.Generic;
using System.Windows.Input;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using AndroidX.Leanback.Widget;
using AndroidX.RecyclerView.Widget;
using MvvmCross.Base;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Extensions;
using MvvmCross.DroidX.RecyclerView.ItemTemplates;
using MvvmCross.Platforms.Android.Binding.BindingContext;

namespace MvvmCross.DroidX.RecyclerView.ItemTemplates
{
    public interface IMvxTemplateSelector
    {
        int ItemTemplateId { get; set; }
        int GetItemViewType(object forItemObject);
        int GetItemLayoutId(int fromViewType);
    }

    /// <summary>One layout for every item.</summary>
    public class MvxDefaultTemplateSelector : IMvxTemplateSelector
    {
        public MvxDefaultTemplateSelector(int itemTemplateId) { ItemTemplateId = itemTemplateId; }

        public int ItemTemplateId { get; set; }
        public int GetItemViewType(object forItemObject) => ItemTemplateId;
        public int GetItemLayoutId(int fromViewType) => ItemTemplateId;
    }
}

namespace MvvmCross.DroidX.RecyclerView
{
    public interface IMvxRecyclerAdapter
    {
        IEnumerable ItemsSource { get; set; }
        IMvxTemplateSelector ItemTemplateSelector { get; set; }
        ICommand ItemClick { get; set; }
        bool ReloadOnAllItemsSourceSets { get; set; }
        object GetItem(int viewPosition);
    }

    public class MvxRecyclerViewHolder : AndroidX.RecyclerView.Widget.RecyclerView.ViewHolder, IMvxBindingContextOwner
    {
        public MvxRecyclerViewHolder(View itemView, IMvxAndroidBindingContext context, Func<ICommand> itemClick) : base(itemView)
        {
            BindingContext = context;
            itemView.Click += (s, e) =>
            {
                var command = itemClick();
                if (command != null && command.CanExecute(DataContext)) command.Execute(DataContext);
            };
        }

        public IMvxBindingContext BindingContext { get; set; }

        public object DataContext
        {
            get => BindingContext.DataContext;
            set => BindingContext.DataContext = value;
        }
    }

    public class MvxRecyclerAdapter : AndroidX.RecyclerView.Widget.RecyclerView.Adapter, IMvxRecyclerAdapter
    {
        private IEnumerable _itemsSource;
        private IMvxTemplateSelector _itemTemplateSelector;

        public MvxRecyclerAdapter(IMvxAndroidBindingContext bindingContext)
        {
            BindingContext = bindingContext;
        }

        protected IMvxAndroidBindingContext BindingContext { get; }

        public ICommand ItemClick { get; set; }

        public bool ReloadOnAllItemsSourceSets { get; set; }

        public virtual IEnumerable ItemsSource
        {
            get => _itemsSource;
            set
            {
                if (ReferenceEquals(_itemsSource, value) && !ReloadOnAllItemsSourceSets) return;
                if (_itemsSource is INotifyCollectionChanged oldCollection) oldCollection.CollectionChanged -= OnItemsSourceCollectionChanged;
                _itemsSource = value;
                if (_itemsSource is INotifyCollectionChanged newCollection) newCollection.CollectionChanged += OnItemsSourceCollectionChanged;
                MvxMainThread.Post(NotifyDataSetChanged);
            }
        }

        public virtual IMvxTemplateSelector ItemTemplateSelector
        {
            get => _itemTemplateSelector;
            set
            {
                if (ReferenceEquals(_itemTemplateSelector, value)) return;
                _itemTemplateSelector = value;
                if (_itemsSource != null) MvxMainThread.Post(NotifyDataSetChanged);
            }
        }

        /// <summary>
        /// Every collection change redraws all items here, whereas MvvmCross's adapter maps Add,
        /// Remove, Move and Replace to the matching item range notifications.
        /// </summary>
        private void OnItemsSourceCollectionChanged(object sender, NotifyCollectionChangedEventArgs e) => MvxMainThread.Post(NotifyDataSetChanged);

        public virtual object GetItem(int viewPosition) => _itemsSource?.ElementAt(viewPosition);

        public override int ItemCount => _itemsSource?.Count() ?? 0;

        public override int GetItemViewType(int position) => ItemTemplateSelector?.GetItemViewType(GetItem(position)) ?? 0;

        public override AndroidX.RecyclerView.Widget.RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            var itemContext = new MvxAndroidBindingContext(parent?.Context ?? BindingContext.Context);
            var layoutId = (ItemTemplateSelector ?? throw new InvalidOperationException("The adapter has no item template selector")).GetItemLayoutId(viewType);
            var view = itemContext.BindingInflate(layoutId, parent, false);
            return new MvxRecyclerViewHolder(view, itemContext, () => ItemClick);
        }

        /// <summary>
        /// This stub overrides no OnViewRecycled, so a recycled holder keeps its old DataContext
        /// until it is bound again, whereas MvvmCross's adapter clears the holder's DataContext
        /// when the view is recycled.
        /// </summary>
        public override void OnBindViewHolder(AndroidX.RecyclerView.Widget.RecyclerView.ViewHolder holder, int position)
        {
            if (holder is MvxRecyclerViewHolder mvxHolder)
                mvxHolder.DataContext = GetItem(position);
        }
    }

    /// <summary>What MvxRecyclerView and MvxHorizontalGridView share: an adapter created with the inflating
    /// binding context, the MvxItemTemplate layout, and a replacement adapter that keeps the bound items and click.</summary>
    internal static class MvxListViewSupport
    {
        public static MvxRecyclerAdapter CreateAdapter(Context context)
            => new MvxRecyclerAdapter(MvxAndroidBindingContext.Current ?? new MvxAndroidBindingContext(context));

        public static void TakeItemTemplate(IMvxRecyclerAdapter adapter, IReadOnlyDictionary<string, string> attributes)
        {
            if (adapter != null && attributes.TryGetValue("MvxItemTemplate", out var template))
            {
                var reference = global::Android.Content.Res.Resources.ParseReference(template);
                if (reference != null)
                    adapter.ItemTemplateSelector = new MvxDefaultTemplateSelector(global::Android.Content.Res.Resources.IdOf(reference.Value.kind, reference.Value.name));
            }
        }

        public static void Replace(IMvxRecyclerAdapter existing, IMvxRecyclerAdapter value)
        {
            if (existing == null || value == null) return;
            if (value.ItemTemplateSelector == null) value.ItemTemplateSelector = existing.ItemTemplateSelector;
            if (value.ItemClick == null) value.ItemClick = existing.ItemClick;
            if (value.ItemsSource == null && existing.ItemsSource != null) value.ItemsSource = existing.ItemsSource;
        }
    }

    public class MvxRecyclerView : AndroidX.RecyclerView.Widget.RecyclerView, IMvxLayoutAttributesConsumer
    {
        public MvxRecyclerView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            // The linear layout manager always replaces any manager set in the layout XML here,
            // whereas MvvmCross sets its guarded linear manager only when none was given.
            SetLayoutManager(new MvxGuardedLinearLayoutManager(context));
            SetAdapter(MvxListViewSupport.CreateAdapter(context));
        }

        public new IMvxRecyclerAdapter Adapter
        {
            get => GetAdapter() as IMvxRecyclerAdapter;
            set
            {
                var existing = Adapter;
                if (existing == value) return;
                MvxListViewSupport.Replace(existing, value);
                SetAdapter((Adapter)value);
            }
        }

        public IEnumerable ItemsSource
        {
            get => Adapter?.ItemsSource;
            set => Adapter.ItemsSource = value;
        }

        public ICommand ItemClick
        {
            get => Adapter?.ItemClick;
            set => Adapter.ItemClick = value;
        }

        public IMvxTemplateSelector ItemTemplateSelector
        {
            get => Adapter?.ItemTemplateSelector;
            set => Adapter.ItemTemplateSelector = value;
        }

        public void OnLayoutAttributes(IReadOnlyDictionary<string, string> attributes) => MvxListViewSupport.TakeItemTemplate(Adapter, attributes);
    }

    /// <summary>
    /// The body adds nothing to LinearLayoutManager here, whereas MvvmCross's guarded manager
    /// overrides OnLayoutChildren to catch the index errors thrown when items change during layout.
    /// </summary>
    public class MvxGuardedLinearLayoutManager : LinearLayoutManager
    {
        public MvxGuardedLinearLayoutManager(Context context) : base(context) { }
    }

    public class MvxGuardedGridLayoutManager : GridLayoutManager
    {
        public MvxGuardedGridLayoutManager(Context context, int spanCount) : base(context, spanCount) { }

        protected MvxGuardedGridLayoutManager(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }
}

namespace MvvmCross.DroidX.Leanback.Widgets
{
    using MvvmCross.DroidX.RecyclerView;

    public class MvxHorizontalGridView : HorizontalGridView, IMvxLayoutAttributesConsumer
    {
        public MvxHorizontalGridView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            SetAdapter(MvxListViewSupport.CreateAdapter(context));
        }

        public new IMvxRecyclerAdapter Adapter
        {
            get => GetAdapter() as IMvxRecyclerAdapter;
            set
            {
                var existing = Adapter;
                if (existing == value) return;
                MvxListViewSupport.Replace(existing, value);
                SetAdapter((AndroidX.RecyclerView.Widget.RecyclerView.Adapter)value);
            }
        }

        public IEnumerable ItemsSource
        {
            get => Adapter?.ItemsSource;
            set => Adapter.ItemsSource = value;
        }

        public ICommand ItemClick
        {
            get => Adapter?.ItemClick;
            set => Adapter.ItemClick = value;
        }

        public IMvxTemplateSelector ItemTemplateSelector
        {
            get => Adapter?.ItemTemplateSelector;
            set => Adapter.ItemTemplateSelector = value;
        }

        public void OnLayoutAttributes(IReadOnlyDictionary<string, string> attributes) => MvxListViewSupport.TakeItemTemplate(Adapter, attributes);
    }
}
