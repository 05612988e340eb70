/*
 * Builds a usage record holding two usage entries for one subscription. The first entry carries
 * the processed volume as given, and the second carries the decimal argument scaled by 1024*1024
 * and truncated to long. CreateUsage fills each entry from the subscription with a new trace id,
 * fixed success values and empty input and output lists. It throws if the subscription is null.
 */
using System;

internal sealed class UsageRecordFactory
{
    public LicenseFileMetadata CreateUsageRecord(CustomerSubscription customerSubscription, decimal hideFromLicenseServer, long processedVolume)
    {
        var usageServerData = new LicenseFileMetadata();
        usageServerData.Usages.Add(CreateUsage(customerSubscription, StringTable.Get(390543734), processedVolume));
        // 1.5 becomes 1572864 and 0.0000001 becomes 0 because the cast drops the fraction. Results
        // beyond the range of long throw OverflowException.
        usageServerData.Usages.Add(CreateUsage(customerSubscription, StringTable.Get(390543763), (long)(hideFromLicenseServer * 1024 * 1024)));
        return usageServerData;
    }

    private LicenseFileUsageMetadata CreateUsage(CustomerSubscription customerSubscription, string methodName, long processedVolume)
    {
        // On a null subscription the first CreateUsage call throws, so the second entry is never
        // made.
        if (customerSubscription == null)
        {
            throw new Exception(StringTable.Get(390543803));
        }

        // Start and end dates each come from DateTime.UtcNow as the object is built, and the
        // duration is set to 0. A null Customer gives an empty email through the null-conditional
        // access.
        var response = new LicenseFileUsageMetadata
        {
            RequestTraceId = System.Guid.NewGuid().ToString(),
            IdentityUserId = customerSubscription.IdentityUserId,
            IdentityUserFriendlyId = customerSubscription.IdentityUserFriendlyId == null ? string.Empty : customerSubscription.IdentityUserFriendlyId.ToString(),
            ClientId = StringTable.Get(390543340),
            CustomerId = customerSubscription.CustomerId,
            CustomerIp = string.Empty,
            CustomerEmail = customerSubscription.Customer?.Email ?? string.Empty,
            CustomerPaidPlan = !customerSubscription.PaymentPlan.IsFreeType,
            CustomerRegistrationDate = customerSubscription.Customer.RegistrationDate,
            CustomerSubscription = customerSubscription.Id,
            Request = string.Empty,
            MethodName = methodName,
            Product = StringTable.Get(390543814),
            Sdk = License.GetVersion(),
            InputData = new System.Collections.Generic.List<FileInfoDtoV3>(),
            OutputData = new System.Collections.Generic.List<FileInfoDto>(),
            ProcessedVolume = processedVolume,
            RequestStartDate = DateTime.UtcNow,
            RequestEndDate = DateTime.UtcNow,
            ProcessedDuration = 0,
            StackTrace = null,
            ResponseSuccessful = true,
            ResponseErrorCode = string.Empty,
            ResponseHttpCode = 200,
            Description = StringTable.Get(390543848),
            BillingSuccessfull = customerSubscription != null,
            BillingResponse = null
        };

        return response;
    }
}
