/*
 * Observable collection of items that also carries a Header value for grouped lists; GroupItems
 * returns the collection itself, so bindings reach the same items under that name.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace CyleRia.Core.Extensions
{
    public class GroupedObservableCollection<S, T> : ObservableCollection<T>
    {
        public S Header { get; set; }

        public ObservableCollection<T> GroupItems => this;

        public GroupedObservableCollection()
        {
        }

        public GroupedObservableCollection(IEnumerable<T> items)
            : base(items)
        {
        }

        public GroupedObservableCollection(S key, IEnumerable<T> items)
            : base(items)
        {
            this.Header = key;
        }
    }
}
