/*
 * Builds usage records from a subscription and sends or queries them through ApiClient2, whose
 * requests pass through a token, nonce and HTTP error helper chain. Both network calls derive a
 * file name from the key through the FileNameSettings singleton and put it into a URL template.
 * BuildUsageReport produces the UsageCollection that SendUsage serializes into the request body.
 */
using System;
using System.Collections.Generic;

internal sealed class UsageReporter
{
    public UsageStatus FindRecord(String key, String id)
    {
        String fileName = default(String), url = default(String);
        UsageStatus n = null;
        try
        {
            ApiClient2 d = new ApiClient2(new List<IWebHelper>{new TokenAuthenticator(), new NonceChallenge(), new HttpErrorHandler()});
            fileName = FileNameSettings.GetInstance().BuildFileName(key);
            // The template takes three arguments in this order: file name, key, id.
            url = string.Format(StringDecoder2.GetString(1579551137), fileName, key, id);
            n = d.SendRequest<UsageStatus>(url,
                StringDecoder2.GetString(1580590655),
                null,
                null,
                null,
                StringDecoder2.GetString(1580590620));
        }
        catch { }
        // Any failure above is swallowed, so null means either no record or an error.
        return n;
    }

    public void SendUsage(string key, UsageCollection usages)
    {
        string fileName = default(string), url = default(string);
        string body = string.Empty;
        try
        {
            ApiClient2 d = new ApiClient2(new List<IWebHelper>() { new TokenAuthenticator(), new NonceChallenge(), new HttpErrorHandler() });

            fileName = FileNameSettings.GetInstance().BuildFileName(key);
            url = string.Format(StringDecoder2.GetString(1579550842), fileName);
            body = JsonFormatter.Serialize(usages);
            d.SendRequest<UsageContainer>(url, StringDecoder2.GetString(1580270106), body, null, null, StringDecoder2.GetString(1580590620));
        }
        catch (Exception)
        {
            // Unlike FindRecord, failures are rethrown with their stack trace kept.
            throw;
        }
    }

    public UsageCollection BuildUsageReport(Subscription a, decimal qp, long j)
    {
        UsageCollection qn = new UsageCollection();
        // Each positive amount adds one record; when both are zero or negative the collection
        // comes back empty.
        if (j > 0)
            qn.Usages.Add(CreateUsage(a, StringDecoder2.GetString(1579550742), j));
        // qp is scaled by 1048576 and truncated to long, so 1.5 becomes 1572864.
        if (qp > decimal.Zero)
            qn.Usages.Add(CreateUsage(a, StringDecoder2.GetString(1579550773), (long)(qp * 1048576)));
        return qn;
    }

    private RequestLogEntry CreateUsage(Subscription a, String t, long s)
    {
        // a.Customer and a.PaymentPlan must be non-null as well, since RegistrationDate and
        // IsFreeType are read from them directly.
        if (a == null)
            throw new Exception(StringDecoder2.GetString(1579550941));
        // Each record gets a fresh trace id and identical start and end times; BillingSuccessfull
        // is always true here because a null subscription was rejected above.
        return new RequestLogEntry()
        {
            RequestTraceId = Guid.NewGuid().ToString(),
            IdentityUserId = a.IdentityUserId,
            IdentityUserFriendlyId = a.IdentityUserFriendlyId == null ? string.Empty : a.IdentityUserFriendlyId.ToString(),
            ClientId = StringDecoder2.GetString(1579549300),
            CustomerId = a.CustomerId,
            CustomerIp = string.Empty,
            CustomerEmail = a.Customer?.Email != null ? a.Customer.Email : string.Empty,
            CustomerPaidPlan = !a.PaymentPlan.IsFreeType,
            CustomerRegistrationDate = a.Customer.RegistrationDate,
            CustomerSubscription = a.Id,
            Request = string.Empty,
            MethodName = t,
            Product = StringDecoder2.GetString(1579550950),
            Sdk = FlagHolder2.GetName(),
            InputData = new List<RequestInput>(),
            OutputData = new List<ResponseOutput>(),
            ProcessedVolume = s,
            RequestStartDate = DateTime.UtcNow,
            RequestEndDate = DateTime.UtcNow,
            ProcessedDuration = 0,
            StackTrace = null,
            ResponseSuccessful = true,
            ResponseErrorCode = string.Empty,
            ResponseHttpCode = 200,
            Description = StringDecoder2.GetString(1579550860),
            BillingSuccessfull = a != null,
            BillingResponse = null,
        };
    }
}
