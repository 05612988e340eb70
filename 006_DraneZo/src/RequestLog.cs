using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Plain record for one API call, with no logic of its own. Nothing here checks a value or keeps
/// one field in step with another. ProcessedDuration is never computed from RequestStartDate and
/// RequestEndDate, and ResponseSuccessful is not tied to ResponseHttpCode. The caller sets each of
/// them. The nullable customer and subscription fields stay null until someone assigns them, so
/// null means "not known" rather than zero or false. InputData and OutputData are not created by
/// the class, so code that reads them must handle null lists.
/// </summary>
internal sealed class RequestLog
{
    /// <summary>
    /// The value all other traces attached to the same API Call must present.
    /// </summary>
    public string RequestId { get; set; }


    /// <summary>
    /// The value all other traces attached to the same Customer Conversation (various API calls + internal operations) must present
    /// </summary>
    public string RequestTraceId { get; set; }

    /// <summary>
    /// The Customer/Identity Service UserId associated with the current Customer.
    /// </summary>
    public long? IdentityUserId { get; set; }

    /// <summary>
    /// The Customer/Identity Service UserFriendlyId associated with the current Customer.
    /// </summary>
    public string IdentityUserFriendlyId { get; set; }

    /// <summary>
    /// The Client Id associated with the API
    /// </summary>
    public string ClientId { get; set; }

    /// <summary>
    /// The Id associated with this Customer.
    /// </summary>
    public long? CustomerId { get; set; }

    /// <summary>
    /// The ip of the Customer
    /// </summary>
    public string CustomerIp { get; set; }

    /// <summary>
    /// The email of the Customer
    /// </summary>
    public string CustomerEmail { get; set; }

    /// <summary>
    /// The status of the Customer (paid or not).
    /// </summary>
    public bool? CustomerPaidPlan { get; set; }

    /// <summary>
    /// The registration date of the Customer
    /// </summary>
    public DateTime? CustomerRegistrationDate { get; set; }

    /// <summary>
    /// The ID of the Customer's current Subscription
    /// </summary>
    public long? CustomerSubscription { get; set; }

    /// <summary>
    /// The SubscriptionSignUpDate of the Customer.
    /// </summary>
    public DateTime? SubscriptionSignUpDate { get; set; }

    /// <summary>
    /// The HttpMethod that was consumed by the API call.
    /// </summary>
    public string HttpMethod { get; set; }

    /// <summary>
    /// The Http Request that was Consumed
    /// </summary>
    public string Request { get; set; }

    /// <summary>
    /// The Api version that handled the call.
    /// </summary>
    public string RequestApiVersion { get; set; }

    /// <summary>
    /// The RequestBody of the Http Call.
    /// </summary>
    public string RequestBody { get; set; }

    /// <summary>
    /// Contains the Api response Body, if an error occured.
    /// </summary>
    public string RequestBodyError { get; set; }

    /// <summary>
    /// The ResponseBody of the Api call
    /// </summary>
    public string ResponseBody { get; set; }

    /// <summary>
    /// Query string args received by the api.
    /// </summary>
    public string Parameters { get; set; }

    /// <summary>
    /// API method name
    /// </summary>
    public string MethodName { get; set; }

    /// <summary>
    /// The product for which the tracing is being done.
    /// </summary>
    public string Product { get; set; }

    /// <summary>
    /// Represents the type of SDK that consumed the API.
    /// </summary>
    public string Sdk { get; set; }

    /// <summary>
    /// A list of the inputs of the API method.
    /// </summary>
    public List<InputItem> InputData { get; set; }

    /// <summary>
    /// A list of the outputs of the API method.
    /// </summary>
    public List<OutputItem> OutputData { get; set; }

    /// <summary>
    /// A numeric representation of the volume of data that was processed by the Api.
    /// </summary>
    public long ProcessedVolume { get; set; }


    /// <summary>
    /// The start of the API method processing.
    /// </summary>
    public DateTime RequestStartDate { get; set; }

    /// <summary>
    /// The end of the API method processing
    /// </summary>
    public DateTime RequestEndDate { get; set; }

    /// <summary>
    /// The duration of the api call (the diference between Start and End)
    /// </summary>
    public int ProcessedDuration { get; set; }

    /// <summary>
    /// The stack trace in case of an Error.
    /// </summary>
    public string StackTrace { get; set; }

    /// <summary>
    /// True if the call succeeded un-interrupted, false if an error occured.
    /// </summary>
    public bool ResponseSuccessful { get; set; }

    /// <summary>
    /// When an error occurs that causes the api to respond with a 4xx/5xx http code, this parameter can be populated with an error code.
    /// </summary>
    public string ResponseErrorCode { get; set; }

    /// <summary>
    /// The HTTP Code that the API returned.
    /// </summary>
    public long ResponseHttpCode { get; set; }

    /// <summary>
    /// Full error message of the exception chain
    /// </summary>
    public string Description { get; set; }

    /// <summary>
    /// the version of the billing logic
    /// </summary>
    public string BillingVersion { get; set; }

    /// <summary>
    ///  True if the process was successfull from the billing point of view.
    /// </summary>
    public bool BillingSuccessfull { get; set; }

    /// <summary>
    ///  marker indicating the details of the billing operations that took place as part of the processes
    /// </summary>
    public string BillingResponse { get; set; }
}
