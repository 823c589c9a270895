/*
 * Describes a time filter: options named by a title with minimum and maximum length bounds, and a
 * command that receives the chosen option.
 */
using System.Collections.Generic;

namespace CyleRia.FireTV.Models
{
    public class TimeFilterOption
    {
        public string Title { get; set; }

        public int MinLength { get; set; }

        public int MaxLength { get; set; }
    }

    public class TimeFilter
    {
        public MvvmCross.Commands.IMvxAsyncCommand<TimeFilterOption> SelectTimeFilterCommand { get; set; }

        public List<TimeFilterOption> TimeFilterOptions { get; set; }
    }
}
