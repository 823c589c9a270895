/*
 * List of purchasable subscription offers, each tying a store subscription id to its price, an
 * optional introductory deal and the title, tag, discount and bullet texts shown for it.
 */
using System.Collections.Generic;

namespace CyleRia.Core.Models.Api
{
    public class SubscriptionOffersApiModel
    {
        public List<SubscriptionOffer> SubscriptionOfferList { get; set; }
    }

    public class SubscriptionOffer
    {
        public string StoreSubscriptionId { get; set; }
        public decimal Price { get; set; }
        public bool UsesIntroductory { get; set; }
        /// <summary>
        /// Both introductory values are nullable, so an offer without such a deal can leave them
        /// empty.
        /// </summary>
        public int? IntroductoryPeriods { get; set; }
        public decimal? IntroductoryPrice { get; set; }
        public string DisplayTitle { get; set; }
        public bool DisplayTagHighlighted { get; set; }
        public string DisplayTagText { get; set; }
        public string DisplayDiscountDesc { get; set; }
        public string DisplayBulletText1 { get; set; }
        public string DisplayBulletText2 { get; set; }
        public string DisplayBulletText3 { get; set; }
    }
}
