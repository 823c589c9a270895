// Stands in for MvvmCross 7's source-side binding: a property path with dots and indexers ("A.B[0].C", "Map['k']")
// read from and written to the data context, re-evaluated on INotifyPropertyChanged and collection changes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using MvvmCross.Logging;

namespace MvvmCross.Binding
{
    public class MvxSourcePath : IDisposable
    {
        private class Step
        {
            public string Name;      // property name, or null for an indexer
            public object Index;     // indexer argument
        }

        private readonly List<Step> _steps = new List<Step>();
        private readonly List<Action> _unsubscribe = new List<Action>();
        private object _root;

        public event Action Changed;

        public MvxSourcePath(string path)
        {
            path = (path ?? "").Trim();
            int i = 0;
            while (i < path.Length)
            {
                char c = path[i];
                if (c == '.') { i++; continue; }
                if (c == '[')
                {
                    int end = path.IndexOf(']', i);
                    _steps.Add(new Step { Index = MvxBindingParser.ParseLiteral(path.Substring(i + 1, end - i - 1).Trim()) });
                    i = end + 1;
                    continue;
                }
                int start = i;
                while (i < path.Length && path[i] != '.' && path[i] != '[') i++;
                _steps.Add(new Step { Name = path.Substring(start, i - start).Trim() });
            }
        }

        public bool IsEmpty => _steps.Count == 0;

        public void Attach(object root)
        {
            _root = root;
            Resubscribe();
        }

        /// <summary>Reads the value; false when an object on the way is null or lacks the member.</summary>
        public bool TryGetValue(out object value)
        {
            value = _root;
            foreach (var step in _steps)
            {
                if (value == null || !TryGet(value, step, out value))
                    return false;
            }
            return true;
        }

        /// <summary>Writes the value to the last member of the path, converted to its type.</summary>
        public void SetValue(object value)
        {
            if (_steps.Count == 0) return;
            object parent = _root;
            for (int i = 0; i < _steps.Count - 1; i++)
            {
                if (parent == null || !TryGet(parent, _steps[i], out parent)) return;
            }
            if (parent == null) return;
            var last = _steps[_steps.Count - 1];
            var property = last.Name != null ? FindProperty(parent.GetType(), last.Name) : FindIndexer(parent.GetType(), last.Index, out _);
            if (property == null || !property.CanWrite) return;
            if (!MvxValueConversion.TryChange(value, property.PropertyType, out var converted)) return;
            if (last.Name != null) property.SetValue(parent, converted);
            else
            {
                FindIndexer(parent.GetType(), last.Index, out var index);
                property.SetValue(parent, converted, new[] { index });
            }
        }

        private void Resubscribe()
        {
            foreach (var undo in _unsubscribe) undo();
            _unsubscribe.Clear();
            object current = _root;
            foreach (var step in _steps)
            {
                if (current == null) break;
                var name = step.Name ?? "Item[]";
                if (current is INotifyPropertyChanged npc)
                {
                    PropertyChangedEventHandler handler = (s, e) =>
                    {
                        if (string.IsNullOrEmpty(e.PropertyName) || e.PropertyName == name) OnChanged();
                    };
                    // The handler is attached with a strong reference, so the source object keeps
                    // this path alive until Dispose or the next Resubscribe detaches it.
                    // MvvmCross's source bindings subscribe to PropertyChanged weakly.
                    npc.PropertyChanged += handler;
                    _unsubscribe.Add(() => npc.PropertyChanged -= handler);
                }
                if (step.Name == null && current is INotifyCollectionChanged ncc)
                {
                    NotifyCollectionChangedEventHandler handler = (s, e) => OnChanged();
                    ncc.CollectionChanged += handler;
                    _unsubscribe.Add(() => ncc.CollectionChanged -= handler);
                }
                if (!TryGet(current, step, out current)) break;
            }
        }

        private void OnChanged()
        {
            Resubscribe();
            Changed?.Invoke();
        }

        private static bool TryGet(object obj, Step step, out object value)
        {
            value = null;
            if (step.Name != null)
            {
                var property = FindProperty(obj.GetType(), step.Name);
                if (property == null) return false;
                try { value = property.GetValue(obj); }
                catch (TargetInvocationException e)
                {
                    // A getter that throws gives no value; the binding logs it and goes on.
                    if (Mvx.IoCProvider?.CanResolve(typeof(IMvxLog)) == true)
                        Mvx.IoCProvider.Resolve<IMvxLog>().Warn($"Binding source {step.Name} threw {e.InnerException?.GetType().Name}");
                    return false;
                }
                return true;
            }
            if (obj is IList list && step.Index is int position)
            {
                if (position < 0 || position >= list.Count) return false;
                value = list[position];
                return true;
            }
            if (obj is IDictionary dictionary && step.Index != null)
            {
                if (!dictionary.Contains(step.Index)) return false;
                value = dictionary[step.Index];
                return true;
            }
            var indexer = FindIndexer(obj.GetType(), step.Index, out var argument);
            if (indexer == null) return false;
            try { value = indexer.GetValue(obj, new[] { argument }); }
            catch (TargetInvocationException) { return false; }
            return true;
        }

        /// <summary>The most derived public instance property with the name (a "new" property hides the base one).</summary>
        public static PropertyInfo FindProperty(Type type, string name)
        {
            for (var t = type; t != null; t = t.BaseType)
            {
                var property = t.GetProperty(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
                if (property != null && property.GetIndexParameters().Length == 0) return property;
            }
            return type.GetInterfaces().Select(i => i.GetProperty(name)).FirstOrDefault(p => p != null);
        }

        private static PropertyInfo FindIndexer(Type type, object index, out object argument)
        {
            argument = null;
            foreach (var property in type.GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                var parameters = property.GetIndexParameters();
                if (parameters.Length == 1 && MvxValueConversion.TryChange(index, parameters[0].ParameterType, out argument))
                    return property;
            }
            return null;
        }

        public void Dispose()
        {
            foreach (var undo in _unsubscribe) undo();
            _unsubscribe.Clear();
            _root = null;
        }
    }
}
