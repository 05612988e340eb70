/*
 * Reports metered usage and reads subscription usage back. Both calls go through a request sender
 * that is built per call with retry, logging and response-error handlers, in that order. The base
 * address comes from configuration and is looked up by the object id. BuildUsages turns traffic
 * and processed area into a list of usage records through BuildUsage, and SendReport posts that
 * list as JSON. Reading swallows failures and yields null, while reporting lets them propagate.
 */
using System;
using System.Collections.Generic;

internal sealed class UsageReporter3 
{
    /// <summary>
    /// Sends a request and reads the subscription usage.
    /// </summary>
    /// <param name="objectId">Object id.</param>
    /// <param name="argument">Argument.</param>
    /// <returns>The usage, or null when the request fails.</returns>
    public SubscriptionUsage SendAndRead(string objectId, string argument)
    {
        SubscriptionUsage region = null;

        try
        {
            RequestSender sender = new RequestSender(new List<IHttpTransport>()
            {
                new RetryHandler(),
                new LoggingHandler(),
                new ResponseErrorHandler()
            });
            string baseAddress = ConfigProvider2.baxr().baxt(objectId);
            // The request address comes from a format string that takes the base address, the
            // object id and the argument, in that order.
            string lineContent = string.Format(StringTable5.Lookup(-843610706), baseAddress, objectId, argument);

            // The as cast turns a result that is not a SubscriptionUsage into null.
            region = sender.fwrg<SubscriptionUsage>(lineContent, StringTable5.Lookup(-844875110), null, null, null, StringTable5.Lookup(-844875013)) as SubscriptionUsage;
        }
        catch
        {
        }

        // Any exception during setup or during the request leaves this null, so null is the only
        // sign of a failed read.
        return region;
    }

    public void SendReport(string objectId, UsageList usages)
    {
        string subject = string.Empty;

        try
        {
            RequestSender sender = new RequestSender(new List<IHttpTransport>()
            {
                new RetryHandler(),
                new LoggingHandler(),
                new ResponseErrorHandler()
            });
            string baseAddress = ConfigProvider2.baxr().baxt(objectId);
            string lineContent = string.Format(StringTable5.Lookup(-843610509), baseAddress);

            // The usage list is serialised before the call and sent as the request body. The
            // response is read as an empty type.
            subject = JsonSerializer.Serialize(usages);

            sender.fwrg<EmptyResponse>(lineContent, StringTable5.Lookup(-845109643), subject, null, null, StringTable5.Lookup(-844875013));
        }
        catch (Exception ex)
        {
            throw ex;
        }
    }

    /// <summary>
    /// Creates the usage list.
    /// </summary>
    /// <param name="subscription">Subscription.</param>
    /// <param name="areaMegabytes">Processed area in megabytes.</param>
    /// <param name="traffic">Outgoing traffic.</param>
    /// <returns>Usage list.</returns>
    public UsageList BuildUsages(ItemKind2 subscription, decimal areaMegabytes, long traffic)
    {
        UsageList trafficV3 = new UsageList();

        // A zero or negative amount adds no record. If both amounts are non-positive, an empty
        // list is still returned.
        if (traffic > 0)
        {
            trafficV3.Usages.Add(BuildUsage(subscription, StringTable5.Lookup(-843610593), traffic));
        }

        if (areaMegabytes > 0)
        {
            // Megabytes become bytes through 1024 * 1024, and the cast cuts off the fraction. 1.5
            // becomes 1,572,864. 0.0000001 becomes 0 bytes but still adds a record, because the
            // check ran on the megabyte value.
            trafficV3.Usages.Add(BuildUsage(subscription, StringTable5.Lookup(-843610574), (long)(areaMegabytes * 1024 * 1024)));
        }

        return trafficV3;
    }

    /// <summary>
    /// Builds usage.
    /// </summary>
    /// <param name="subscription">Subscription.</param>
    /// <param name="methodName">Method name.</param>
    /// <param name="volume">Processed volume.</param>
    /// <returns>Usage.</returns>
    private RequestLogEntry BuildUsage(ItemKind2 subscription, string methodName, long volume)
    {
        // A null subscription is refused before any record is built, so BuildUsages with any
        // positive amount throws as well.
        if (subscription == null)
        {
            throw new Exception(StringTable5.Lookup(-843610422));
        }

        // Each record gets a fresh GUID as its trace id. A missing friendly id, customer or email
        // becomes an empty string, and a missing customer leaves the registration date null.
        RequestLogEntry usage = new RequestLogEntry()
        {
            RequestTraceId = Guid.NewGuid().ToString(),
            
            IdentityUserId = subscription.IdentityUserId,
            IdentityUserFriendlyId = subscription.IdentityUserFriendlyId.HasValue ? subscription.IdentityUserFriendlyId.ToString() : string.Empty,
            ClientId = StringTable5.Lookup(-843614095),
            CustomerId = subscription.CustomerId,
            CustomerIp = string.Empty,
            CustomerEmail = subscription.Customer != null && subscription.Customer.Email != null ? subscription.Customer.Email : string.Empty,
            CustomerPaidPlan = !subscription.PaymentPlan.IsFreeType,
            CustomerRegistrationDate = subscription.Customer != null ? (DateTime?)subscription.Customer.RegistrationDate : null,
            CustomerSubscription = subscription.Id,
            Request = string.Empty,
            MethodName = methodName,
            Product = StringTable5.Lookup(-843610385),
            Sdk = SdkInfo.cenz(),
            InputData = new List<InputItem>(),
            OutputData = new List<OutputItem>(),
            ProcessedVolume = volume,
            RequestStartDate = DateTime.UtcNow,
            RequestEndDate = DateTime.UtcNow,
            ProcessedDuration = 0,
            StackTrace = null,
            ResponseSuccessful = true,
            ResponseErrorCode = string.Empty,
            ResponseHttpCode = 200,
            Description = StringTable5.Lookup(-843610375),
            BillingSuccessfull = subscription != null,
            BillingResponse = null
        };

        return usage;
    }
}
