/*
 * Holds the details of one logged request as plain mutable fields: identifiers, customer and
 * subscription data, the HTTP call and its bodies, the input and output data lists, timing, the
 * response outcome and billing results. Every property is a bare get and set over its own backing
 * field, with no validation, conversion or change notification, so whatever is assigned is what is
 * read back. The class fills in nothing itself; callers set each value they need.
 */
using System;
using System.Collections.Generic;
internal sealed class RequestLogEntry
{
	/// <summary>
	/// Reference-type fields start as null and stay null until a setter assigns them; no property
	/// replaces null with an empty string.
	/// </summary>
	private String requestId;
	private String requestTraceId;
	/// <summary>
	/// The Nullable fields let callers record an unknown value apart from 0, false or a real date;
	/// HasValue stays false until one is set.
	/// </summary>
	private Nullable<long> identityUserId;
	private String identityUserFriendlyId;
	private String clientId;
	private Nullable<long> customerId;
	private String customerIp;
	private String customerEmail;
	private Nullable<bool> customerPaidPlan;
	private Nullable<DateTime> customerRegistrationDate;
	private Nullable<long> customerSubscription;
	private Nullable<DateTime> subscriptionSignUpDate;
	private String httpMethod;
	private String request;
	private String requestApiVersion;
	private String requestBody;
	private String requestBodyError;
	private String responseBody;
	private String parameters;
	private String methodName;
	private String product;
	private String sdk;
	/// <summary>
	/// Both lists start as null, and the getters return the stored List instance itself, so a
	/// caller that adds to InputData or OutputData changes this entry's list.
	/// </summary>
	private List<InputParam> inputData;
	private List<DefaultShapeRecord> outputData;
	/// <summary>
	/// These value-type fields are never null: the counts and ResponseHttpCode default to 0 and the
	/// two DateTime fields to default(DateTime) until set.
	/// </summary>
	private long processedVolume;
	private DateTime requestStartDate;
	private DateTime requestEndDate;
	/// <summary>
	/// ProcessedDuration is an int while the other counts are long, so it holds at most
	/// Int32.MaxValue.
	/// </summary>
	private int processedDuration;
	private String stackTrace;
	/// <summary>
	/// Defaults to false, so an entry whose outcome was never recorded reads as unsuccessful.
	/// </summary>
	private bool responseSuccessful;
	private String responseErrorCode;
	private long responseHttpCode;
	private String description;
	private String billingVersion;
	/// <summary>
	/// Also false until assigned, like ResponseSuccessful.
	/// </summary>
	private bool billingSuccessfull;
	private String billingResponse;
	/// <summary>
	/// Every String setter accepts null, RequestId included, and nothing checks for uniqueness.
	/// </summary>
	public String RequestId
	{
		get { return this.requestId; }
		set { this.requestId = value; }
	}
	public String RequestTraceId
	{
		get { return this.requestTraceId; }
		set { this.requestTraceId = value; }
	}
	public Nullable<long> IdentityUserId
	{
		get { return this.identityUserId; }
		set { this.identityUserId = value; }
	}
	public String IdentityUserFriendlyId
	{
		get { return this.identityUserFriendlyId; }
		set { this.identityUserFriendlyId = value; }
	}
	public String ClientId
	{
		get { return this.clientId; }
		set { this.clientId = value; }
	}
	public Nullable<long> CustomerId
	{
		get { return this.customerId; }
		set { this.customerId = value; }
	}
	public String CustomerIp
	{
		get { return this.customerIp; }
		set { this.customerIp = value; }
	}
	public String CustomerEmail
	{
		get { return this.customerEmail; }
		set { this.customerEmail = value; }
	}
	public Nullable<bool> CustomerPaidPlan
	{
		get { return this.customerPaidPlan; }
		set { this.customerPaidPlan = value; }
	}
	public Nullable<DateTime> CustomerRegistrationDate
	{
		get { return this.customerRegistrationDate; }
		set { this.customerRegistrationDate = value; }
	}
	public Nullable<long> CustomerSubscription
	{
		get { return this.customerSubscription; }
		set { this.customerSubscription = value; }
	}
	public Nullable<DateTime> SubscriptionSignUpDate
	{
		get { return this.subscriptionSignUpDate; }
		set { this.subscriptionSignUpDate = value; }
	}
	public String HttpMethod
	{
		get { return this.httpMethod; }
		set { this.httpMethod = value; }
	}
	public String Request
	{
		get { return this.request; }
		set { this.request = value; }
	}
	public String RequestApiVersion
	{
		get { return this.requestApiVersion; }
		set { this.requestApiVersion = value; }
	}
	public String RequestBody
	{
		get { return this.requestBody; }
		set { this.requestBody = value; }
	}
	public String RequestBodyError
	{
		get { return this.requestBodyError; }
		set { this.requestBodyError = value; }
	}
	public String ResponseBody
	{
		get { return this.responseBody; }
		set { this.responseBody = value; }
	}
	public String Parameters
	{
		get { return this.parameters; }
		set { this.parameters = value; }
	}
	public String MethodName
	{
		get { return this.methodName; }
		set { this.methodName = value; }
	}
	public String Product
	{
		get { return this.product; }
		set { this.product = value; }
	}
	public String Sdk
	{
		get { return this.sdk; }
		set { this.sdk = value; }
	}
	public List<InputParam> InputData
	{
		get { return this.inputData; }
		set { this.inputData = value; }
	}
	public List<DefaultShapeRecord> OutputData
	{
		get { return this.outputData; }
		set { this.outputData = value; }
	}
	public long ProcessedVolume
	{
		get { return this.processedVolume; }
		set { this.processedVolume = value; }
	}
	/// <summary>
	/// RequestStartDate and RequestEndDate are independent; nothing here derives ProcessedDuration
	/// from them or checks that the end follows the start.
	/// </summary>
	public DateTime RequestStartDate
	{
		get { return this.requestStartDate; }
		set { this.requestStartDate = value; }
	}
	public DateTime RequestEndDate
	{
		get { return this.requestEndDate; }
		set { this.requestEndDate = value; }
	}
	public int ProcessedDuration
	{
		get { return this.processedDuration; }
		set { this.processedDuration = value; }
	}
	public String StackTrace
	{
		get { return this.stackTrace; }
		set { this.stackTrace = value; }
	}
	public bool ResponseSuccessful
	{
		get { return this.responseSuccessful; }
		set { this.responseSuccessful = value; }
	}
	public String ResponseErrorCode
	{
		get { return this.responseErrorCode; }
		set { this.responseErrorCode = value; }
	}
	public long ResponseHttpCode
	{
		get { return this.responseHttpCode; }
		set { this.responseHttpCode = value; }
	}
	public String Description
	{
		get { return this.description; }
		set { this.description = value; }
	}
	public String BillingVersion
	{
		get { return this.billingVersion; }
		set { this.billingVersion = value; }
	}
	public bool BillingSuccessfull
	{
		get { return this.billingSuccessfull; }
		set { this.billingSuccessfull = value; }
	}
	public String BillingResponse
	{
		get { return this.billingResponse; }
		set { this.billingResponse = value; }
	}
}
