/*
 * Groups content models in pairs under one title; each element holds two items in a tuple.
 */
using MvvmHelpers;
using System;
using CyleRia.Core.Models.Views;

namespace CyleRia.Core.Extensions
{
    public class BaseItemsTupleGroup : ObservableRangeCollection<Tuple<BaseContentModel, BaseContentModel>>
    {
        /// <summary>
        /// The items come from the given collection through the base constructor; only the title is
        /// stored here.
        /// </summary>
        public BaseItemsTupleGroup(ObservableRangeCollection<Tuple<BaseContentModel, BaseContentModel>> collection, string title)
            : base(collection) => Title = title;

        public string Title { get; set; }
    }
}
