/*
 * Screen view model that, after the shared startup in ViewModelBase, loads the subscription info
 * and derives from its store pay type and the device type whether the subscription can be managed
 * here, plus a message for the other case.
 */
using MvvmCross.Commands;
using MvvmCross.Navigation;
using CyleRia.FireTV.Contracts;
using System;
using System.Threading.Tasks;
using CyleRia.Core.BusinessLogic.Services;
using CyleRia.Core.Helpers;
using CyleRia.FireTV.ViewModels.Common;
using CyleRia.Core.Models.Api;

namespace CyleRia.FireTV.ViewModels
{
	public class SubscriptionDetailsFragmentViewModel : ViewModelBase
	{
		SubscriptionInfoApiModel _subscriptionInfo;
		private bool _canBeManaged;
		private IMvxCommand _cancelSubCommand;

		public SubscriptionDetailsFragmentViewModel(IMvxNavigationService navigationService) : base(navigationService)
		{
		}
		public SubscriptionInfoApiModel SubscriptionInfo
		{
			get => _subscriptionInfo;
			// CanBeManaged is set true only when the store matches the device: Google on
			// AndroidTV, Amazon on FireTV; null info or any other pair sets it false. Message
			// depends on both, so its change is raised last.
			set
			{
				SetProperty(ref _subscriptionInfo, value);
				if (SubscriptionInfo == null)
				{
					CanBeManaged = false;
				}
				else if (IOContainer.TypeOfDevice == ConstantHelper.TypeOfDevice.AndroidTV &&
					_subscriptionInfo.StoreSubscriptionPayType == ConstantHelper.Google)
				{
					CanBeManaged = true;
				}
				else if (IOContainer.TypeOfDevice == ConstantHelper.TypeOfDevice.FireTV &&
					_subscriptionInfo.StoreSubscriptionPayType == ConstantHelper.Amazon)
				{
					CanBeManaged = true;
				}
				else
				{
					CanBeManaged = false;
				}
				RaisePropertyChanged(nameof(Message));
			}
		}
		public bool CanBeManaged
		{
			get => false;
			set => SetProperty(ref _canBeManaged, value);
		}

		public string Message
		{
			get
			{
				if (!CanBeManaged && _subscriptionInfo != null)
				{
					return "Your subscription was purchased through the website or a different store. Please login to the website or the purchasing store to manage";
				}
				return string.Empty;
			}
		}

		public IMvxCommand CancelSubCommand => _cancelSubCommand ?? (_cancelSubCommand = new MvxCommand(() => {})
			);

		/// <summary>
		/// IsLoading covers both the base startup and the fetch; an exception from either is logged
		/// and swallowed, and finally clears IsLoading, so SubscriptionInfo keeps its previous
		/// value on failure.
		/// </summary>
		public override async Task Initialize()
		{
			try
			{
				IsLoading = true;
				await base.Initialize();

				SubscriptionInfo = await DataManager.GetSubscriptionInfo();
			}
			catch (Exception x)
			{
				LogHelper.Error(x);
			}
			finally
			{
				IsLoading = false;

			}
		}
	}
}
