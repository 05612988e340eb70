/// <summary>
/// Turns an operation count and a processed volume into a usage container holding up to two items,
/// one per positive value. Each item is filled from the subscription, the client address of the
/// current web request if there is one, and fixed product strings. The volume is given in megabytes
/// and reported in bytes, multiplied by 1048576 and rounded to a whole number.
/// </summary>
internal sealed class UsageReportBuilder
{
    public UsageReportBuilder() {
    }

    public UsageContainer CreateUsageRecord(SubscriptionInfo subscription, decimal volumeMegabytes, long operationCount) {
        UsageContainer container = new UsageContainer();
        // A count of zero or below adds no item, so a call with neither value positive returns an
        // empty container.
        if (operationCount > 0) {
            container.Usages.Add(CreateUsageItem(subscription, StringTable.Get(-301935395), operationCount));
        }

        if (volumeMegabytes > decimal.Zero) {
            // Math.Round on a decimal rounds halves to even; for example, 2.25 megabytes becomes
            // 2359296.
            container.Usages.Add(CreateUsageItem(subscription, StringTable.Get(-301935560), (long) System.Math.Round(volumeMegabytes * new decimal(1048576), 0)));
        }

        return container;
    }

    private UsageItem CreateUsageItem(SubscriptionInfo subscription, string methodName, long volume) {
        // Only reached when at least one item is created, so a null subscription passes silently
        // if both inputs are non-positive.
        if (subscription == null) {
            throw new System.Exception(StringTable.Get(-301935584));
        }

        UsageItem item = new UsageItem() { RequestTraceId = System.Guid.NewGuid().ToString(), IdentityUserId = subscription.IdentityUserId };
        UsageItem target;
        string friendlyId;
        System.Nullable<System.Guid> friendlyGuid = subscription.IdentityUserFriendlyId;
        target = item;
        // A missing friendly id becomes an empty string rather than null.
        if (!friendlyGuid.HasValue) {
            friendlyId = string.Empty;
        } else {
            friendlyGuid = subscription.IdentityUserFriendlyId;
            friendlyId = friendlyGuid.ToString();
        }

        target.IdentityUserFriendlyId = friendlyId;
        item.ClientId = StringTable.Get(-301934573);
        item.CustomerId = subscription.CustomerId;
        item.CustomerIp = GetClientIp();
        // A missing customer or email gives an empty email and a null registration date instead of
        // an exception.
        item.CustomerEmail = subscription.Customer != null && subscription.Customer.Email != null ? subscription.Customer.Email : string.Empty;
        item.CustomerPaidPlan = new System.Nullable<bool>(!subscription.PaymentPlan.IsFreeType);
        item.CustomerRegistrationDate = subscription.Customer != null ? new System.Nullable<System.DateTime>(subscription.Customer.RegistrationDate) : null;
        item.CustomerSubscription = new System.Nullable<long>(subscription.Id);
        item.Request = string.Empty;
        item.MethodName = methodName;
        item.Product = StringTable.Get(-301935603);
        item.Sdk = BuildInfo.BuildLabel();
        item.InputData = new System.Collections.Generic.List<PlainBitmapRenderer>();
        item.OutputData = new System.Collections.Generic.List<DefaultEngine>();
        item.ProcessedVolume = volume;
        // Start and end are both set to the current time, and the duration is recorded as 0.
        item.RequestStartDate = System.DateTime.UtcNow;
        item.RequestEndDate = System.DateTime.UtcNow;
        item.ProcessedDuration = 0;
        item.StackTrace = null;
        item.ResponseSuccessful = true;
        item.ResponseErrorCode = string.Empty;
        item.ResponseHttpCode = 200;
        item.Description = StringTable.Get(-301935497);
        item.BillingSuccessfull = subscription != null;
        item.BillingResponse = null;
        item.MeteredVersion = MeteredLicense.GetInstance() != null ? MeteredLicense.GetInstance().Version : StringTable.Get(-301244120);
        return item;
    }

    /// <summary>
    /// Returns the first comma-separated entry of one forwarding header, else the trimmed value of
    /// a second header, else the request's host address. With no HTTP context or request, or if
    /// anything throws, it returns an empty string.
    /// </summary>
    private string GetClientIp() {
        try {
            if (System.Web.HttpContext.Current == null || System.Web.HttpContext.Current.Request == null) {
                return string.Empty;
            }

            System.Web.HttpRequest request = System.Web.HttpContext.Current.Request;
            string forwarded = request.Headers[StringTable.Get(-301935519)];
            string[] parts;
            string first;
            if (!string.IsNullOrEmpty(forwarded)) {
                parts = forwarded.Split(new char[] { ',' });
                if (parts.Length != 0) {
                    first = parts[0].Trim();
                    if (!string.IsNullOrEmpty(first)) {
                        return first;
                    }
                }
            }

            string realIp = request.Headers[StringTable.Get(-301935541)];
            if (!string.IsNullOrEmpty(realIp)) {
                return realIp.Trim();
            }

            return request.UserHostAddress ?? string.Empty;
        }
        catch {
            return string.Empty;
        }
    }
}
