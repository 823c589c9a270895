/*
 * Bundles goal items for display with the command that navigates to whichever goal is picked.
 */
using System.Collections.Generic;
using MvvmHelpers;
using MvvmCross.Commands;
using CyleRia.Core.Models.Views;

namespace CyleRia.FireTV.Models
{
    public class GoalItemsFilter
    {
        public List<GoalItemModel> GoalItems { get; set; }

        public IMvxAsyncCommand<GoalItemModel> NavigateToGoalCommand { get; set; }
    }
}
