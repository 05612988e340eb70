/*
 * Builds a UsageHolder with up to two successful-request usage records for a subscription. One
 * record covers a positive byte size and one covers positive minutes, and each is tagged with its
 * own method name. GetRawOptions fills a record from the subscription and customer, using empty
 * strings or null where customer data is missing. Each record also gets a fresh GUID trace id.
 */
using System.Collections.Generic;

internal sealed class UsageRecordBuilder
{
    public UsageHolder BuildUsages(Subscription2 user, decimal totalMinutes, long totalSize)
    {
        var returnOption = new UsageHolder();
        // A zero or negative total adds no record of that kind.
        if (totalSize > 0)
        {
            returnOption.Usages.Add(
                this.GetRawOptions(user, StringDecoder2.DecodeString(1579550742), totalSize));
        }

        if (totalMinutes > decimal.Zero)
        {
            // Minutes are scaled by 1024*1024 and rounded to a long, so 1.5 minutes becomes
            // 1572864; decimal Math.Round uses banker's rounding at midpoints.
            returnOption.Usages.Add(this.GetRawOptions(user, StringDecoder2.DecodeString(1579550773),
                (long)System.Math.Round(totalMinutes * (1024 * 1024))));
        }
        
        return returnOption;
    }

    private ApiRequestRecord GetRawOptions(Subscription2 user, string rawOptions, long totalSize)
    {
        if (user == null)
        {
            throw new System.Exception(StringDecoder2.DecodeString(1579550941));
        }

        // Start and end times are read from UtcNow separately at build time, and ProcessedDuration
        // is 0. Because a null user throws above, BillingSuccessfull is always true.
        var processedVolume = new ApiRequestRecord()
        {
            RequestTraceId = System.Guid.NewGuid().ToString(),
            IdentityUserId = user.IdentityUserId,
            IdentityUserFriendlyId = user.IdentityUserFriendlyId.HasValue ? user.IdentityUserFriendlyId.ToString() : string.Empty,
            ClientId = StringDecoder2.DecodeString(1579549300),
            CustomerId = user.CustomerId,
            CustomerIp = string.Empty,
            CustomerEmail = user.Customer != null && user.Customer.Email != null ? user.Customer.Email : string.Empty,
            CustomerPaidPlan = !user.PaymentPlan.IsFreeType,
            CustomerRegistrationDate = user.Customer != null ? user.Customer.RegistrationDate : (System.DateTime?)null,
            CustomerSubscription = user.Id,
            Request = string.Empty,
            MethodName = rawOptions,
            Product = StringDecoder2.DecodeString(1579550950),
            Sdk = ToggleState2.GetName(),
            InputData = new List<EventUsageEventDataConnection>(),
            OutputData = new List<EventUsageEventDataOutputConnection>(),
            ProcessedVolume = totalSize,
            RequestStartDate = System.DateTime.UtcNow,
            RequestEndDate = System.DateTime.UtcNow,
            ProcessedDuration = 0,
            StackTrace = null,
            ResponseSuccessful = true,
            ResponseErrorCode = string.Empty,
            ResponseHttpCode = 200,
            Description = StringDecoder2.DecodeString(1579550860),
            BillingSuccessfull = user != null,
            BillingResponse = null
        };

        return processedVolume;
    }
}
