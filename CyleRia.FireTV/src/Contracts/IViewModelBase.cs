/*
 * Shared MvvmCross view-model surface, with a settable access mode and read-only loading and
 * internet-connection flags.
 */
namespace CyleRia.FireTV.Contracts
{
    using MvvmCross.ViewModels;
    using CyleRia.FireTV.Models;

    public interface IViewModelBase : IMvxViewModel
    {
        AccessMode AccessMode { get; set; }

        bool IsLoading { get; }

        bool IsInternetConnection { get; }
    }
}
