/*
 * Builds ProductMetrics objects, one metric per limit a plan offers, from two sources.
 * ServiceToBusiness reads a service-side Product: it takes the first pricing plan and uses the
 * configured name-to-MetricType mapping to decide which product items become metrics.
 * DataToBusiness is static and copies each limit field of a stored SubscriptionPlan into its own
 * metric. The configuration passed to the constructor is the only state, and only
 * ServiceToBusiness reads it.
 */
using System;
using System.Configuration;
using System.Linq;
using BrateZo.RestApiDataContract;
using Galnoras.Payments.Configuration;
using ProductItem = BrateZo.RestApiDataContract.ProductItem;

namespace Galnoras.Payments.Translators
{
    /// <summary> Map Business Layer data into business entities </summary>
    public class ProductMetricTranslator
    {
        private readonly GalnorasPaymentsSection dpg;

        public ProductMetricTranslator(GalnorasPaymentsSection configuration)
        {
            if (configuration == null)
                throw new ArgumentNullException("configuration");

            dpg = configuration;
        }

        /// <summary>
        /// Returns null for null input. Only the first pricing plan and its first payment schedule
        /// are used, and First throws if either list is empty. Each product item is mapped to a
        /// MetricType through configuration, then given its name, id, description and quantity
        /// bounds.
        /// </summary>
        public ProductMetrics ServiceToBusiness(Product @from)
        {
            if (@from==null)
                return null;

            ProductMetrics to = new ProductMetrics();

            PricingPlan plan = @from.PricingPlans.First();

            to.Id = plan.ProductId;
            to.PricingPlanId = plan.Id;
            to.Name = @from.Name;
            to.Price = plan.PaymentScheduleList.First().SubscriptionPeriodCharge;
            to.BillingPeriod = plan.PaymentScheduleList.First().FrequencyRecurrenceFactor;
            to.CurrencyCode = plan.CurrencyCode;
            foreach (ProductItem productItem in plan.ProductItemsList)
            {
                if (productItem == null)
                    continue;

                // The null check below skips names absent from the mapping. Values are parsed
                // case-insensitively, so "users" and "Users" both give the same MetricType.
                NameValueConfigurationElement element = dpg.ZalvetorPayments.ProductMetricsMapping[productItem.Name];
                MetricType metricType;

                if (element == null || string.IsNullOrEmpty(element.Value) || !Enum.TryParse(element.Value, true, out metricType))
                    continue;

                ProductMeteredPrice price = productItem.MeteredPriceList.FirstOrDefault();
                // An existing metric is reused, so two items mapping to the same MetricType share
                // one object and the later item overwrites its fields.
                var productMetric = to[metricType];
                if (productMetric == null)
                {
                    productMetric = new DecimalMetricValue();
                    to[metricType] = productMetric;
                }

                productMetric.Description = productItem.Description;
                productMetric.Name = productItem.Name;
                productMetric.Id = productItem.Id;

                switch (productItem.ChargeModel)
                {
                    // For Basic items the second price tier's unit price becomes ExtraPrice, or
                    // null when it is not above zero. For example, tiers at 0 and 2.5 give
                    // ExtraPrice 2.5f; with one tier ExtraPrice is left as it was.
                    case ChargeModel.Basic:
                        if (productItem.MeteredPriceList.Count > 1)
                        {
                            ProductMeteredPrice priceUpper = productItem.MeteredPriceList[1];
                            productMetric.ExtraPrice = priceUpper.UnitPrice > 0 ? (float?)((float)priceUpper.UnitPrice) :  null;
                        }
                        break;
                    case ChargeModel.NoCharge:
                        // Max is cleared here, but the first tier's EndQuantity below replaces it
                        // whenever a first tier exists.
                        productMetric.Max = null;
                        break;
                }

                if (price != null)
                {
                    // The first price tier's start and end quantities become the metric's bounds.
                    productMetric.Min = price.StartQuantity;
                    productMetric.Max = price.EndQuantity;
                }

                // Storage bounds are raised by one, so a tier of 0 to 10 gives Min 1 and Max 11. A
                // null Max stays null.
                if (metricType == MetricType.StorageSpace)
                {
                    productMetric.Min++;
                    productMetric.Max++;
                }
            }

            return to;
        }

        public static ProductMetrics DataToBusiness(Data.SubscriptionPlan plan)
        {
            // An unparsable or missing ReferenceId leaves id at 0. Missing PricingPlanId and Price
            // become 0, and a missing BillingPeriod becomes 1.
            int.TryParse(plan.ReferenceId, out var id);

            // Nullable flags become 1 only when true; false and null both give 0.
            var pms = new ProductMetrics
            {
                Id = id,
                PricingPlanId = plan.PricingPlanId ?? 0,
                Price = (decimal) (double) (plan.Price ?? 0),
                CurrencyCode = plan.CurrencyCode,
                Name = plan.Description,
                BillingPeriod = plan.BillingPeriod ?? 1,
                [MetricType.Users] = new DecimalMetricValue(plan.UsersLimit),
                [MetricType.StorageSpace] = new DecimalMetricValue(plan.StorageLimit),
                [MetricType.DocumentsAmount] = new DecimalMetricValue(plan.DocumentLimit),
                [MetricType.ReadsPerMonth] = new DecimalMetricValue(plan.ViewsPerMonthLimit),
                [MetricType.SignaturesPerMonth] = new DecimalMetricValue(plan.SignaturePerMonthLimit),
                [MetricType.AssembliesPerMonth] = new DecimalMetricValue(plan.AssemblyPerMonthLimit),
                [MetricType.ComparisonsPerMonth] = new DecimalMetricValue(plan.ComparisonPerMonthLimit),
                [MetricType.ConversionsPerMonth] = new DecimalMetricValue(plan.ConversionsPerMonth),
                [MetricType.PrivateFileUrlsPerMonth] = new DecimalMetricValue(plan.SharingPerMonthLimit),
                [MetricType.ApiCalls] = new DecimalMetricValue(plan.APICallsLimit),
                [MetricType.ApiEmails] = new DecimalMetricValue(plan.APIEmailsPerMonthLimit),
                [MetricType.DocumentSizeLimit] = new DecimalMetricValue(plan.DocumentSizeLimit),
                [MetricType.DocumentHistoryLimit] = new DecimalMetricValue(plan.DocumentHistoryLimit),
                [MetricType.AnnotationsPerMonth] = new DecimalMetricValue(plan.AnnotationsPerMonthLimit),
                [MetricType.DocumentTokens] = new DecimalMetricValue(plan.DocumentTokensPerMonthLimit),
                [MetricType.Branded] = new DecimalMetricValue(plan.Branded ? 1 : 0),
                [MetricType.StorageProvider] = new DecimalMetricValue(plan.StorageProvidersEnabled ?? false ? 1 : 0),
                [MetricType.PrivateStorageEnabled] = new DecimalMetricValue(plan.PrivateStorageEnabled ?? false ? 1 : 0),
                [MetricType.WatermarkingEnabled] = new DecimalMetricValue(plan.WatermarkingEnabled ?? false ? 1 : 0),
                [MetricType.EmbeddingCount] = new DecimalMetricValue(plan.EmbeddingCount),
                [MetricType.IndexContent] = new DecimalMetricValue(plan.IndexContent ?? false ? 1 : 0),
                [MetricType.Applications] = new DecimalMetricValue(plan.Applications)
            };

            // A plan with no price gets Custom set to 1. Its Price was set to 0 above, so the
            // Custom metric is what separates it from a zero-priced plan.
            if (!plan.Price.HasValue)
                pms[MetricType.Custom] = new DecimalMetricValue(1);


            return pms;
        }
    }
}
