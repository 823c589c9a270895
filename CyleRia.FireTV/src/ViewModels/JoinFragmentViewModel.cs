/*
 * Runs the subscription screen. It loads the subscription offers for display and, when the user
 * picks an offer, buys it through the in-app billing service. The store receipt is then posted
 * through DataManager, after which the access state is refreshed and the home page reloaded. The
 * pending purchase's user and product id are written to Settings before the store purchase starts.
 * They are cleared only after a successful post or a user cancellation.
 */
using MvvmCross.Commands;
using MvvmCross.Navigation;
using System;
using System.Threading.Tasks;
using CyleRia.Core.Helpers;
using CyleRia.Core.Models.Enums;
using CyleRia.FireTV.Contracts;
using CyleRia.FireTV.Helpers;
using CyleRia.FireTV.Models;
using Unity;
using CyleRia.Core.BusinessLogic.Services;
using CyleRia.Core.Contracts.Repositories;
using CyleRia.FireTV.ViewModels.Common;
using CyleRia.Core.Models.Api;
using System.Collections.Generic;
using System.Linq;

namespace CyleRia.FireTV.ViewModels
{
	public class JoinFragmentViewModel : ViewModelBase
	{
		/// <summary>
		/// Both dependencies come from the Unity container in the constructor, not through
		/// constructor parameters.
		/// </summary>
		private readonly IInAppBilling InAppBilling;
		private readonly IPurchaseRepository _purchaseRepository;
		/// <summary>
		/// Backing field for SubscriptionOffers. Purchase looks up the chosen offer's prices in its
		/// list, so Initialize must have run first.
		/// </summary>
		private SubscriptionOffersApiModel _subscriptionOffers;
		private IMvxAsyncCommand<SubscriptionOffer> _purchaseCommand;

		public JoinFragmentViewModel(IMvxNavigationService navigationService) : base(navigationService)
		{
			InAppBilling = IOContainer.Container.Resolve<IInAppBilling>();
			_purchaseRepository = IOContainer.Container.Resolve<IPurchaseRepository>();
		}  

		public SubscriptionOffersApiModel SubscriptionOffers { get => _subscriptionOffers; set => SetProperty(ref _subscriptionOffers, value); }

		/// <summary>
		/// Created on first access and then reused. It forwards only the offer's
		/// StoreSubscriptionId to Purchase.
		/// </summary>
		public IMvxAsyncCommand<SubscriptionOffer> PurchaseCommand => _purchaseCommand ?? (_purchaseCommand = new MvxAsyncCommand<SubscriptionOffer>(async (offer) =>
		{
			await Purchase(offer.StoreSubscriptionId);
		}));

		public override async Task Initialize()
		{
			try
			{
				IsLoading = true;
				await base.Initialize();
				// The field is written directly, bypassing SetProperty, so the explicit
				// RaisePropertyChanged below is what notifies the view.
				_subscriptionOffers = await DataManager.GetSubscriptionOffers();
				// Null results become an empty model with an empty list, so bindings and the offer
				// lookup in Purchase never see null.
				if (_subscriptionOffers == null)
                {
					_subscriptionOffers = new SubscriptionOffersApiModel();
                }
				if (_subscriptionOffers.SubscriptionOfferList == null)
                {
					_subscriptionOffers.SubscriptionOfferList = new List<SubscriptionOffer>();
                }
				await RaisePropertyChanged(nameof(SubscriptionOffers));
			}
            catch (Exception x)
            {
				LogHelper.Error(x);
            }
            finally
            {
				// Runs on success and on failure, so the loading indicator is always cleared.
				IsLoading = false;
			}
		}

		private async Task Purchase(string productId)
		{
			try
			{
				var PrevToken = Settings.PrivateAccessToken;
				var prevState = AccessMode.AccessState;
				IsLoading = true;
				// The period sent to the tracker is derived from the product id. "monthly" gives
				// 28 to 31 days depending on the current month, "yearly" gives 365 or 366 days,
				// and any other id stays a zero TimeSpan.
				var interval = new TimeSpan();
				if (productId.Contains("monthly")) {
					interval = DateTime.UtcNow.AddMonths(1) - DateTime.UtcNow;
				} else if (productId.Contains("yearly")) {
					interval = DateTime.UtcNow.AddYears(1) - DateTime.UtcNow;
				}
				// The same parameter set is sent with both the initiate event and the complete
				// event.
				var eventParameters = new System.Collections.Generic.Dictionary<string, string>() { { ConstantHelper.TrackerEvents.Parameters.PREMIUM_SERVICE_TYPE, productId }, { ConstantHelper.TrackerEvents.Parameters.TIME_PERIOD, interval.ToString() }, { ConstantHelper.TrackerEvents.Parameters.CURRENT_DATE, DateTime.UtcNow.ToString() } };
				_trackerService.TrackEvent(ConstantHelper.TrackerEvents.FG_PREMIUM_INITIATE, eventParameters);

				LogHelper.Info("Connecting to Store using ConnectAsync method. User: " + Settings.Username);
				bool connected = await InAppBilling.ConnectAsync();
				if (!connected)
				{
					LogHelper.Error(null, "During connecting to Store occurred an error. ConnectAsync returned: false. User: " + Settings.Username);
					DisplayErrorMessage(true);
					return;
				}

				LogHelper.Info("Successfully connected to Store. ConnectAsync returned: true. User: " + Settings.Username);
				LogHelper.Info("Start buying " + productId + " for user: " + Settings.Username + " using PurchaseAsync");
				// Recorded before the store call. Every failure except a user cancellation leaves
				// these values set.
				Settings.PurchasingUsername = Settings.Username;
				Settings.PurchasingProductId = productId;
				var purchase = await InAppBilling.PurchaseAsync(productId, ItemType.Subscription, "apppayload", null);
				if (purchase == null || string.IsNullOrEmpty(purchase.PurchaseToken))
				{
					LogHelper.Error(null, "During buying PurchaseAsync returned object which is equal to null or Purchase Token is null or empty. There was attempt to buy subscription of type " + productId + " for " + Settings.Username);
					DisplayErrorMessage(true);
					return;
				}

				_trackerService.TrackEvent(ConstantHelper.TrackerEvents.FG_PREMIUM_COMPLETE, eventParameters);

				// The chosen price is the introductory price only when one exists and
				// UsesIntroductory is true. For example, IntroductoryPrice 0.99 with
				// UsesIntroductory false gives Price.
				var priceForIntroductory = _subscriptionOffers.SubscriptionOfferList.SingleOrDefault(item => item.StoreSubscriptionId == productId);
				var subscriptionPrice = priceForIntroductory.IntroductoryPrice.HasValue 
					? priceForIntroductory.UsesIntroductory 
						? Decimal.ToDouble(priceForIntroductory.IntroductoryPrice.Value) 
						: Decimal.ToDouble(priceForIntroductory.Price)
					: Decimal.ToDouble(priceForIntroductory.Price);

				LogHelper.Info("After buying " + productId + " for " + Settings.Username + ", PurchaseAsync returned object which IS NOT "
					+ string.Format("empty with state: {0}", purchase.PurchaseState));

                string tokenValueByDeviceType;
                // On FireTV the server receives "UID: <user> RID: <token>". Other devices send the
                // bare token. Settings keeps the bare token either way.
                if (IOContainer.TypeOfDevice == ConstantHelper.TypeOfDevice.FireTV) {
                    tokenValueByDeviceType = "UID: " + purchase.UserId + " RID: " + purchase.PurchaseToken;
                } else {
                    tokenValueByDeviceType = purchase.PurchaseToken;
                }

                Settings.SubscriptionToken = purchase.PurchaseToken;

                var subscription = new SubscriptionInfoApiModel()
				{
					StoreSubscriptionId = productId,
					StoreSubscriptionToken = tokenValueByDeviceType,
				};
				subscription.StoreSubscriptionPayType = GetDeviceType(); 

				LogHelper.Info("Start posting subscription of type " + productId + " " +
					string.Format("for {0} with state {1} using PostSubscriptionInfo", Settings.Username, purchase.PurchaseState));

				var result = await DataManager.PostSubscriptionInfo(subscription);
				// Pending-purchase values are cleared only when the server accepts the
				// subscription. A false result only logs an error, and the access refresh and
				// reload still run.
				if (result)
				{
					LogHelper.Info("Successfully posted subscription for " + Settings.Username + " of type " 
						+ $"{productId} with state: {purchase.PurchaseState}. PostSubscriptionInfo " + "returned: true");
                    Settings.PurchasingUsername = string.Empty;
                    Settings.PurchasingProductId = string.Empty;
                }
				else
                {
					LogHelper.Error(null, "Data manager returned false during posting subscription of type " +
						$"{productId} for {Settings.Username} with state: {purchase.PurchaseState}. " + "PostSubscriptionInfo returned: false");
				}

                LogHelper.Info("Refreshing access state for " + Settings.Username);
                await AccessManager.UpdateAccessState();
				await _navigationService.Reload<HomePageViewModel>();
			}
			catch (InAppBillingPurchaseException x)
			{
				// A user cancellation shows no error and clears the pending-purchase values. Every
				// other store error shows the error and keeps them.
				DisplayErrorMessage(x.PurchaseError != PurchaseError.UserCancelled);
				if(x.PurchaseError == PurchaseError.UserCancelled)
                {
                    Settings.PurchasingUsername = string.Empty;
                    Settings.PurchasingProductId = string.Empty;
                }

				LogHelper.Error(x);
			}
			catch (Exception x)
			{
				DisplayErrorMessage(true);
				LogHelper.Error(x);
			}
			finally
			{
				IsLoading = false;
				// Disconnect runs after every attempt, including one where ConnectAsync returned
				// false.
				InAppBilling.Disconnect();
			}
		}

        /// <summary>
        /// Navigates to the message fragment with a fixed title and text. Passing false skips
        /// navigation entirely.
        /// </summary>
        private void DisplayErrorMessage(bool displayMessage = true)
		{
			if (displayMessage)
				_navigationService.Navigate<AcceptMessageFragmentViewModel, (string, string, bool)>(("ERROR", "Something went wrong. Please try again later.", false));
		}

		/// <summary>
		/// Maps the device to the pay type sent with the subscription: Amazon for FireTV, Google
		/// for every other device.
		/// </summary>
		private string GetDeviceType()
		{
			if (IOContainer.TypeOfDevice == ConstantHelper.TypeOfDevice.FireTV)
			{
				return ConstantHelper.Amazon;
			}
			else
			{
				return ConstantHelper.Google;
			}
		}
	}
}
