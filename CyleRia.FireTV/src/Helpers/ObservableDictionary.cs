/*
 * Dictionary for binding: setting a value through the indexer raises PropertyChanged for the
 * indexer ("Item[]") and a collection reset, so bindings such as Errors[Username] update. Reading
 * a key that is absent gives the default value instead of throwing, so a field without an error
 * binds to null.
 */
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;

namespace CyleRia.FireTV.Helpers
{
    public class ObservableDictionary<TKey, TValue> : IEnumerable<KeyValuePair<TKey, TValue>>, INotifyPropertyChanged, INotifyCollectionChanged
    {
        private readonly Dictionary<TKey, TValue> _items = new Dictionary<TKey, TValue>();

        public event PropertyChangedEventHandler PropertyChanged;
        public event NotifyCollectionChangedEventHandler CollectionChanged;

        public int Count => _items.Count;

        public bool ContainsKey(TKey key) => _items.ContainsKey(key);

        public TValue this[TKey key]
        {
            get => _items.TryGetValue(key, out var value) ? value : default;
            set
            {
                _items[key] = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Item[]"));
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Count)));
                CollectionChanged?.Invoke(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
            }
        }

        public IEnumerator<KeyValuePair<TKey, TValue>> GetEnumerator() => _items.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => _items.GetEnumerator();
    }
}
