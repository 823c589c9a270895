/*
 * These tests reach JOIN NOW by logging in through the app's own form. In a default session the
 * store does not pay, so a purchase shows an error and records nothing. Sessions started with
 * paidStore buy the monthly offer and check the backend's record and the Subscription details
 * screen.
 */
using System;
using System.Linq;
using System.Threading;
using Xunit;

namespace CyleRia.Tests.Jobs
{
    // Join now (subscribe through the Fire TV store) and the subscription details of a subscribed user.
    public class JoinJobTests
    {
        static string OpenJoinNow(DeviceSession device)
        {
            ProgramsJobTests.LogIn(device, "yogafan");
            device.Send("click \"JOIN NOW\"");
            // The screen is returned once the offer prices are shown.
            return device.WaitFor("offerPriceTV");
        }

        [Fact]
        public void JoinNowShowsOffersAndAnUnpaidPurchaseRecordsNothing()
        {
            using var device = new DeviceSession();
            var screen = OpenJoinNow(device);
            Assert.Contains("#offerLabelText \"On Sale!\"", screen);
            // Both the struck-through and the sale price of the monthly offer appear in one text.
            Assert.Contains("#offerPriceTV \"$999  $499  MONTHLY (USD)\"", screen);
            Assert.Contains("#offerLabelText \"Good Value\"", screen);
            Assert.Contains("#offerPriceTV \"$60  YEARLY (USD)\"", screen);

            device.Send("click \"Yearly\"");
            Assert.Contains("\"Something went wrong. Please try again later.\"", device.WaitFor("acceptMessageText"));
            // A failed purchase must post no subscription to the backend.
            Assert.Empty(device.ServerState()["Subscriptions"]);
        }

        // A paid purchase of the monthly offer: the device runs from the test assembly's entry point, which sets the store
        // to paid; Home comes back without JOIN NOW.
        static void BuyMonthly(DeviceSession device)
        {
            OpenJoinNow(device);
            device.Send("click \"Monthly\"");
            var screen = device.Screen();
            // This polls up to 60 × 500 ms, about 30 s, for the purchase to finish and the menu to
            // drop JOIN NOW.
            for (var i = 0; i < 60 && screen.Contains("JOIN NOW"); i++) { Thread.Sleep(500); screen = device.Screen(); }
            // Waiting for a Home row confirms the app went back to Home and not just off the join
            // page.
            Assert.DoesNotContain("JOIN NOW", device.WaitFor("CLASSES BY TIME"));
        }

        [Fact]
        public void JoinNowWithAPaidPurchasePostsTheSubscription()
        {
            using var device = new DeviceSession(paidStore: true);
            BuyMonthly(device);
            // Single also checks that exactly one subscription was posted for the one purchase.
            var posted = device.ServerState()["Subscriptions"].Single();
            Assert.Equal("yogafan", (string)posted["User"]);
            Assert.Equal("com.fenvanex.app.monthly", (string)posted["Subscription"]["StoreSubscriptionId"]);
            Assert.Equal("Amazon", (string)posted["Subscription"]["StoreSubscriptionPayType"]);
            // Only the prefix of the store token is fixed.
            Assert.StartsWith("UID: ", (string)posted["Subscription"]["StoreSubscriptionToken"]);
        }

        [Fact]
        public void SubscriptionDetailsShowWhatTheBackendWorkedOutForThePurchase()
        {
            using var device = new DeviceSession(paidStore: true);
            BuyMonthly(device);
            device.Send("click \"ABOUT\"");
            device.WaitFor("Subscription details");
            device.Send("click \"Subscription details\"");
            var screen = device.WaitFor("Your subscription is active");
            // The backend's due date is read back because it is worked out there. The screen shows
            // it in local time, hence ToLocalTime.
            var due = (DateTime)device.ServerState()["Subscriptions"].Single()["Subscription"]["NextSubcriptionPaymentDueDate"];
            Assert.Contains("#subscriptionNameText \"Monthly\"", screen);
            Assert.Contains("#subscriptionPayOptionText \"Monthly\"", screen);
            Assert.Contains("#subscriptionStatusText \"Active\"", screen);
            // The closing quote is left out so the match covers only the start of the text.
            Assert.Contains($"#subscriptionNextPaymentText \"{due.ToLocalTime()}", screen);
            Assert.Contains("#subscriptionMessageText \"Your subscription was purchased through the website", screen);
        }
    }
}
