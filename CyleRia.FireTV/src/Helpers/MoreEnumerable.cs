/*
 * Splits a sequence into consecutive batches of a fixed size and maps each batch through a
 * selector. The public Batch overloads check the arguments and pick a path. An empty collection
 * gives an empty result, a collection that fits in one batch is copied whole by an Unfold
 * overload, and everything else is streamed through Partition. Each batch handed to the selector
 * is a fresh array, so a caller may keep one batch while later ones are produced.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace CyleRia.FireTV.Helpers
{
    /// <summary>
    /// Extension methods for IEnumerable
    /// </summary>
    internal static class MoreEnumerable
    {
        /// <summary>
        /// Returns the elements of the source IEnumerable batched together.
        /// If count of elements matches or exceeds the specified size,
        /// then each batch of elements is yielded back as an array.
        /// If number of remaining elements is less than specified size,
        /// then the final batch returned will contain the remainder elements.
        /// </summary>
        /// <typeparam name="TSource">The source item type.</typeparam>
        /// <param name="source">The enumerable to batch.</param>
        /// <param name="size">The size of each batch.</param>
        /// <returns>
        /// An IEnumerable sequence of IEnumerable that contain batched elements from source.
        /// </returns>
        public static IEnumerable<IEnumerable<TSource>> Batch<TSource>(this IEnumerable<TSource> source, int size)
        {
            // The identity selector makes each result the batch array itself, typed as
            // IEnumerable<TSource>.
            return Batch(source, size, x => x);
        }

        /// <summary>
        /// Returns the elements of the source IEnumerable batched together.
        /// If count of elements matches or exceeds the specified size,
        /// then each batch of elements is yielded back as an array.
        /// If number of remaining elements is less than specified size,
        /// then the final batch returned will contain the remainder elements.
        /// </summary>
        /// <typeparam name="TSource">The source item type.</typeparam>
        /// <typeparam name="TResult">The result item type.</typeparam>
        /// <param name="source">The enumerable to batch.</param>
        /// <param name="size">The size of each batch.</param>
        /// <param name="resultSelector">A mapping of source item into (potentially new) result item</param>
        /// <returns>
        /// An IEnumerable sequence of IEnumerable that contain results from applying resultSelector mapping to batched elements from source.
        /// </returns>
        [SuppressMessage("Microsoft.Design", "CA1062: Microsoft.Design", Justification = "By design, ArgumentNullException will be thrown if source is null")]
        public static IEnumerable<TResult> Batch<TSource, TResult>(this IEnumerable<TSource> source, int size, Func<IEnumerable<TSource>, TResult> resultSelector)
        {
            // Batch is not itself an iterator, so these argument checks throw at call time rather
            // than when the result is first enumerated; a size of zero or less is rejected here.
            if (source == null) throw new ArgumentNullException(nameof(source));
            if (size <= 0) throw new ArgumentOutOfRangeException(nameof(size));
            if (resultSelector == null) throw new ArgumentNullException(nameof(resultSelector));

            // These are fast paths for collections whose count is known up front. A List<T> with
            // more items than size falls through both checks to the Partition call at the end.
            var sourceList = source as ICollection<TSource>;
            if (sourceList != null)
            {
                if (sourceList.Count == 0)
                {
                    return Enumerable.Empty<TResult>();
                }
                else if (sourceList.Count <= size)
                {
                    // The whole collection fits in one batch, so a single CopyTo replaces
                    // enumerating it element by element.
                    return sourceList.Unfold(resultSelector);
                }
            }

            var sourceReadOnlyCollection = source as IReadOnlyCollection<TSource>;
            if (sourceReadOnlyCollection != null)
            {
                switch (sourceReadOnlyCollection.Count)
                {
                    case 0:
                        return Enumerable.Empty<TResult>();
                    default:
                        // A read-only list that fits is copied by index. A read-only collection
                        // that is not a list is still enumerated, but with a batch size of exactly
                        // its count, so the one array allocated has no spare slots and needs no
                        // resize.
                        var sourceReadOnlyList = source as IReadOnlyList<TSource>;
                        if (sourceReadOnlyList != null && sourceReadOnlyList.Count <= size)
                        {
                            return sourceReadOnlyList.Unfold(resultSelector);
                        }
                        if (sourceReadOnlyCollection.Count <= size)
                        {
                            return source.Partition(sourceReadOnlyCollection.Count, resultSelector);
                        }
                        break;
                }
            }

            // Example: 7 items with size 3 yields [a,b,c], then [d,e,f], then a resized [g].
            return source.Partition(size, resultSelector);
        }

        /// <summary>
        /// Splits a source IEnumerable into batches and transforms each batch using a selector function.
        /// </summary>
        /// <typeparam name="TSource">The source item type.</typeparam>
        /// <typeparam name="TResult">The result item type.</typeparam>
        /// <param name="source">Source IEnumerable</param>
        /// <param name="size">Determines how many items each sub list should have in the end result.</param>
        /// <param name="resultSelector">Function that transforms the sub lists in the end result.</param>
        /// <returns>A sequence of TResult's computed from the batches of the source.</returns>
        private static IEnumerable<TResult> Partition<TSource, TResult>(this IEnumerable<TSource> source, int size, Func<IEnumerable<TSource>, TResult> resultSelector)
        {
            // i counts the items placed in the current array. It is declared outside the loop
            // because the tail step after the loop needs the final count.
            int i;
            var array = default(TSource[]);

            using (var enumerator = source.GetEnumerator())
            {
                for (i = 0; enumerator.MoveNext();)
                {
                    // The array is allocated only when an item arrives. A source that ends exactly
                    // on a batch boundary therefore never allocates an unused array and yields no
                    // empty trailing batch.
                    if (array == null)
                    {
                        array = new TSource[size];
                    }

                    array[i++] = enumerator.Current;

                    if (i == size)
                    {
                        yield return resultSelector(array);
                        // Dropping the reference after yielding makes the next item start a new
                        // array instead of overwriting the batch just handed to the selector.
                        array = null;
                        i = 0;
                    }
                }
            }

            // Leftover items form a short final batch. Array.Resize copies them into an array of
            // length i, so the selector sees no default-valued slots.
            if (array != null && i > 0)
            {
                Array.Resize(ref array, i);
                yield return resultSelector(array);
            }
        }

        /// <summary>
        /// Unfolds the whole source sequence into a single new object.
        /// </summary>
        /// <typeparam name="TSource">The source item type.</typeparam>
        /// <typeparam name="TResult">The result item type.</typeparam>
        /// <param name="source">Source enumerable to unfold.</param>
        /// <param name="resultSelector">Function that transforms the source enumerable in the end result.</param>
        /// <returns>A sequence of TResult's containing a single transformed sequence of the entire source.</returns>
        private static IEnumerable<TResult> Unfold<TSource, TResult>(this ICollection<TSource> source, Func<IEnumerable<TSource>, TResult> resultSelector)
        {
            // Copying into a new array keeps the batch from aliasing the caller's collection.
            // Because this is an iterator, the copy happens on first enumeration, not when Batch
            // is called.
            var array = new TSource[source.Count];
            source.CopyTo(array, 0);

            yield return resultSelector(array);
        }

        /// <summary>
        /// Unfolds the whole IReadOnlyList sequence into a single new object.
        /// </summary>
        /// <typeparam name="TSource">The source item type.</typeparam>
        /// <typeparam name="TResult">The result item type.</typeparam>
        /// <param name="source">IReadOnlyList sequence to unfold.</param>
        /// <param name="resultSelector">Function that transforms the source enumerable in the end result.</param>
        /// <returns>A sequence of TResult's containing a single transformed sequence of the entire source.</returns>
        private static IEnumerable<TResult> Unfold<TSource, TResult>(this IReadOnlyList<TSource> source, Func<IEnumerable<TSource>, TResult> resultSelector)
        {
            var array = new TSource[source.Count];
            // The copy is done by index because IReadOnlyList offers no CopyTo.
            for (var i = 0; i < source.Count; ++i)
            {
                array[i] = source[i];
            }

            yield return resultSelector(array);
        }
    }
}
