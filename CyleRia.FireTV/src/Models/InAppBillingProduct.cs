/*
 * A store product with its price, as listed by IInAppBilling.GetProductsAsync.
 */
namespace CyleRia.FireTV.Models
{
    public class InAppBillingProduct
    {
        public string ProductId { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string LocalizedPrice { get; set; }
        public string CurrencyCode { get; set; }
        public long MicrosPrice { get; set; }
    }
}
