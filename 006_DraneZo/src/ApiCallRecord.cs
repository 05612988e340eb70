/*
 * Holds everything recorded about one API call (caller identity, customer and subscription
 * details, HTTP request and response, timing, volume and billing outcome) as settable properties
 * with no logic of their own.
 */
using System;
using System.Collections.Generic;

internal sealed class ApiCallRecord
{
    public string RequestId { get; set; }

    public string RequestTraceId { get; set; }

    /// <summary>
    /// Nullable members such as this one stay null when unknown, while non-nullable ones fall back
    /// to 0, false or DateTime.MinValue if never set.
    /// </summary>
    public long? IdentityUserId { get; set; }

    public string IdentityUserFriendlyId { get; set; }

    public string ClientId { get; set; }

    public long? CustomerId { get; set; }

    public string CustomerIp { get; set; }

    public string CustomerEmail { get; set; }

    public bool? CustomerPaidPlan { get; set; }

    public DateTime? CustomerRegistrationDate { get; set; }

    public long? CustomerSubscription { get; set; }

    public DateTime? SubscriptionSignUpDate { get; set; }

    public string HttpMethod { get; set; }

    public string Request { get; set; }

    public string RequestApiVersion { get; set; }

    public string RequestBody { get; set; }

    public string RequestBodyError { get; set; }

    public string ResponseBody { get; set; }

    public string Parameters { get; set; }

    public string MethodName { get; set; }

    public string Product { get; set; }

    public string Sdk { get; set; }

    /// <summary>
    /// Both lists start as null because nothing here creates them, so readers must check before
    /// enumerating.
    /// </summary>
    public List<InputItem> InputData { get; set; }

    public List<OutputItem> OutputData { get; set; }

    public long ProcessedVolume { get; set; }

    public DateTime RequestStartDate { get; set; }

    public DateTime RequestEndDate { get; set; }

    /// <summary>
    /// Nothing here derives this from RequestStartDate and RequestEndDate, so whoever fills the
    /// record must keep them consistent.
    /// </summary>
    public int ProcessedDuration { get; set; }

    public string StackTrace { get; set; }

    /// <summary>
    /// Defaults to false, so a record left unset reads as a failed response.
    /// </summary>
    public bool ResponseSuccessful { get; set; }

    public string ResponseErrorCode { get; set; }

    public long ResponseHttpCode { get; set; }

    public string Description { get; set; }

    public string BillingVersion { get; set; }

    public bool BillingSuccessfull { get; set; }

    public string BillingResponse { get; set; }
}
