/*
 * Converts subscription items between three shapes: metric values, stored data items and REST
 * contract items. BusinessToData turns one DecimalMetricValue into a stored SubscriptionItem,
 * trimming text and converting bounds to double. BalanceToBusiness builds a usage list for one
 * subscription by matching each product item of a pricing plan to a usage counter in an
 * AccountBalance. The two methods share no state and can be called in any order.
 */
using System;
using BrateZo.RestApiDataContract;
using Galnoras.Data;

namespace Galnoras.Payments.Translators
{
    public static class SubscriptionItemTranslator
    {
        /// <summary>
        /// The metric must not be null. Null or empty Name and Description are stored as null, and
        /// other values are trimmed. A missing Max stays null instead of becoming 0, and the
        /// metric's Id becomes the ReferenceId.
        /// </summary>
        public static Galnoras.Data.SubscriptionItem BusinessToData(DecimalMetricValue metric)
        {
            Galnoras.Data.SubscriptionItem subscriptionItem = new Galnoras.Data.SubscriptionItem
            {
                Name = string.IsNullOrEmpty(metric.Name) ? null : metric.Name.Trim(),
                Description = string.IsNullOrEmpty(metric.Description) ? null : metric.Description.Trim(),
                MinValue = Convert.ToDouble(metric.Min),
                MaxValue = metric.Max.HasValue ? (double?)Convert.ToDouble(metric.Max.Value) : null,
                ExtraPrice = metric.ExtraPrice,
                ReferenceId = metric.Id,
            };

            return subscriptionItem;
        }

        /// <summary>
        /// Each product item whose name exactly matches one of the listed metric names, case
        /// included, adds one contract item. The item carries the matching usage count, the product
        /// item id and the given subscription id. Items with other names add nothing, so the result
        /// can be shorter than ProductItemsList or empty. A usage counter with no value counts as
        /// 0.
        /// </summary>
        public static BrateZo.RestApiDataContract.SubscriptionItemList BalanceToBusiness(AccountBalance accountBalance, PricingPlan pricingPlan, int subscriptionId)
        {
            BrateZo.RestApiDataContract.SubscriptionItemList subscriptionItems = new SubscriptionItemList();

            foreach (var productItem in pricingPlan.ProductItemsList)
            {
                // An exception while handling one item is discarded, so that item is skipped and
                // the remaining items are still processed.
                try
                {
                    switch (productItem.Name)
                    {
                        // For example, a "Users" item with UsersUsed of 4 yields Quantity 4. If
                        // UsersUsed has no value, Quantity is 0.
                        case "Users":
                            subscriptionItems.Add(new BrateZo.RestApiDataContract.SubscriptionItem() { Quantity = accountBalance.UsersUsed ?? 0, ProductItemId = productItem.Id, SubscriptionId = subscriptionId });
                            break;
                        case "StorageSpace":
                            subscriptionItems.Add(new BrateZo.RestApiDataContract.SubscriptionItem() { Quantity = accountBalance.SpaceUsed ?? 0, ProductItemId = productItem.Id, SubscriptionId = subscriptionId });
                            break;
                        case "ReadsPerMonth":
                            subscriptionItems.Add(new BrateZo.RestApiDataContract.SubscriptionItem() { Quantity = accountBalance.ViewsUsed ?? 0, ProductItemId = productItem.Id, SubscriptionId = subscriptionId });
                            break;
                        case "SignaturesPerMonth":
                            subscriptionItems.Add(new BrateZo.RestApiDataContract.SubscriptionItem() { Quantity = accountBalance.SignaturesUsed ?? 0, ProductItemId = productItem.Id, SubscriptionId = subscriptionId });
                            break;
                        case "AssembliesPerMonth":
                            subscriptionItems.Add(new BrateZo.RestApiDataContract.SubscriptionItem() { Quantity = accountBalance.AssembliesUsed ?? 0, ProductItemId = productItem.Id, SubscriptionId = subscriptionId });
                            break;
                        case "ComparisonsPerMonth":
                            subscriptionItems.Add(new BrateZo.RestApiDataContract.SubscriptionItem() { Quantity = accountBalance.ComparisonsUsed ?? 0, ProductItemId = productItem.Id, SubscriptionId = subscriptionId });
                            break;
                        case "ConversionsPerMonth":
                            subscriptionItems.Add(new BrateZo.RestApiDataContract.SubscriptionItem() { Quantity = accountBalance.ConversionsUsed ?? 0, ProductItemId = productItem.Id, SubscriptionId = subscriptionId });
                            break;
                        case "PrivateFileUrlsPerMonth":
                            subscriptionItems.Add(new BrateZo.RestApiDataContract.SubscriptionItem() { Quantity = accountBalance.SharesUsed ?? 0, ProductItemId = productItem.Id, SubscriptionId = subscriptionId });
                            break;
                        case "AnnotationsPerMonth":
                            subscriptionItems.Add(new BrateZo.RestApiDataContract.SubscriptionItem() { Quantity = accountBalance.AnnotationsUsed ?? 0, ProductItemId = productItem.Id, SubscriptionId = subscriptionId });
                            break;
                        case "DocumentTokens":
                            subscriptionItems.Add(new BrateZo.RestApiDataContract.SubscriptionItem() { Quantity = accountBalance.TokensUsed ?? 0, ProductItemId = productItem.Id, SubscriptionId = subscriptionId });
                            break;
                        // ApiCalls and ApiEmails both report ApiCallsUsed, so a plan with both
                        // items gets two entries with the same quantity.
                        case "ApiCalls":
                        case "ApiEmails":
                            subscriptionItems.Add(new BrateZo.RestApiDataContract.SubscriptionItem() { Quantity = accountBalance.ApiCallsUsed ?? 0, ProductItemId = productItem.Id, SubscriptionId = subscriptionId });
                            break;
                    }
                }
                catch (Exception)
                {
                }
            }


            return subscriptionItems;
        }
    }
}
