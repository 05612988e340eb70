/*
 * Holds one usage record as a set of independent settable properties. These cover request
 * identifiers, caller and customer details, the HTTP method, request and response bodies, product
 * and sdk names, input and output data lists, volume, timing, error, billing and metering fields.
 * The type does no work of its own. Whatever fills it sets each property separately, and no
 * property reads or changes another.
 */
using System;
using System.Collections.Generic;

internal sealed class UsageItem
   {
   	private string requestId;

   	private string requestTraceId;

   	/// <summary>
   	/// Nullable, so an unset id reads as null rather than 0. The other long?, bool? and DateTime?
   	/// fields behave the same way.
   	/// </summary>
   	private long? identityUserId;

   	private string identityUserFriendlyId;

   	private string clientId;

   	private long? customerId;

   	private string customerIp;

   	private string customerEmail;

   	/// <summary>
   	/// Has three states: true, false, or null when never set.
   	/// </summary>
   	private bool? customerPaidPlan;

   	private DateTime? customerRegistrationDate;

   	private long? customerSubscription;

   	private DateTime? subscriptionSignUpDate;

   	private string httpMethod;

   	private string request;

   	private string requestApiVersion;

   	private string requestBody;

   	private string requestBodyError;

   	private string responseBody;

   	private string parameters;

   	private string methodName;

   	private string product;

   	private string sdk;

   	/// <summary>
   	/// Both lists start null. The properties return and store the list object itself, so additions
   	/// made through a getter change this record.
   	/// </summary>
   	private List<PlainBitmapRenderer> inputData;

   	private List<DefaultEngine> outputData;

   	/// <summary>
   	/// Non-nullable values start at 0, false or DateTime.MinValue until a setter runs.
   	/// </summary>
   	private long processedVolume;

   	private DateTime requestStartDate;

   	private DateTime requestEndDate;

   	/// <summary>
   	/// Set on its own. Nothing here derives it from RequestStartDate and RequestEndDate, or checks
   	/// that the two dates are in order.
   	/// </summary>
   	private int processedDuration;

   	private string stackTrace;

   	private bool responseSuccessful;

   	private string responseErrorCode;

   	private long responseHttpCode;

   	private string description;

   	private string billingVersion;

   	private bool billingSuccessfull;

   	private string billingResponse;

   	private string meteredVersion;

   	/// <summary>
   	/// Every property below passes straight through to its field with no validation or
   	/// normalization, so any value, null included, is accepted.
   	/// </summary>
   	public string RequestId
   	{
   		get
   		{
   			return requestId;
   		}
   		set
   		{
   			requestId = value;
   		}
   	}

   	public string RequestTraceId
   	{
   		get
   		{
   			return requestTraceId;
   		}
   		set
   		{
   			requestTraceId = value;
   		}
   	}

   	public long? IdentityUserId
   	{
   		get
   		{
   			return identityUserId;
   		}
   		set
   		{
   			identityUserId = value;
   		}
   	}

   	public string IdentityUserFriendlyId
   	{
   		get
   		{
   			return identityUserFriendlyId;
   		}
   		set
   		{
   			identityUserFriendlyId = value;
   		}
   	}

   	public string ClientId
   	{
   		get
   		{
   			return clientId;
   		}
   		set
   		{
   			clientId = value;
   		}
   	}

   	public long? CustomerId
   	{
   		get
   		{
   			return customerId;
   		}
   		set
   		{
   			customerId = value;
   		}
   	}

   	public string CustomerIp
   	{
   		get
   		{
   			return customerIp;
   		}
   		set
   		{
   			customerIp = value;
   		}
   	}

   	public string CustomerEmail
   	{
   		get
   		{
   			return customerEmail;
   		}
   		set
   		{
   			customerEmail = value;
   		}
   	}

   	public bool? CustomerPaidPlan
   	{
   		get
   		{
   			return customerPaidPlan;
   		}
   		set
   		{
   			customerPaidPlan = value;
   		}
   	}

   	public DateTime? CustomerRegistrationDate
   	{
   		get
   		{
   			return customerRegistrationDate;
   		}
   		set
   		{
   			customerRegistrationDate = value;
   		}
   	}

   	public long? CustomerSubscription
   	{
   		get
   		{
   			return customerSubscription;
   		}
   		set
   		{
   			customerSubscription = value;
   		}
   	}

   	public DateTime? SubscriptionSignUpDate
   	{
   		get
   		{
   			return subscriptionSignUpDate;
   		}
   		set
   		{
   			subscriptionSignUpDate = value;
   		}
   	}

   	public string HttpMethod
   	{
   		get
   		{
   			return httpMethod;
   		}
   		set
   		{
   			httpMethod = value;
   		}
   	}

   	public string Request
   	{
   		get
   		{
   			return request;
   		}
   		set
   		{
   			request = value;
   		}
   	}

   	public string RequestApiVersion
   	{
   		get
   		{
   			return requestApiVersion;
   		}
   		set
   		{
   			requestApiVersion = value;
   		}
   	}

   	public string RequestBody
   	{
   		get
   		{
   			return requestBody;
   		}
   		set
   		{
   			requestBody = value;
   		}
   	}

   	public string RequestBodyError
   	{
   		get
   		{
   			return requestBodyError;
   		}
   		set
   		{
   			requestBodyError = value;
   		}
   	}

   	public string ResponseBody
   	{
   		get
   		{
   			return responseBody;
   		}
   		set
   		{
   			responseBody = value;
   		}
   	}

   	public string Parameters
   	{
   		get
   		{
   			return parameters;
   		}
   		set
   		{
   			parameters = value;
   		}
   	}

   	public string MethodName
   	{
   		get
   		{
   			return methodName;
   		}
   		set
   		{
   			methodName = value;
   		}
   	}

   	public string Product
   	{
   		get
   		{
   			return product;
   		}
   		set
   		{
   			product = value;
   		}
   	}

   	public string Sdk
   	{
   		get
   		{
   			return sdk;
   		}
   		set
   		{
   			sdk = value;
   		}
   	}

   	public List<PlainBitmapRenderer> InputData
   	{
   		get
   		{
   			return inputData;
   		}
   		set
   		{
   			inputData = value;
   		}
   	}

   	public List<DefaultEngine> OutputData
   	{
   		get
   		{
   			return outputData;
   		}
   		set
   		{
   			outputData = value;
   		}
   	}

   	public long ProcessedVolume
   	{
   		get
   		{
   			return processedVolume;
   		}
   		set
   		{
   			processedVolume = value;
   		}
   	}

   	public DateTime RequestStartDate
   	{
   		get
   		{
   			return requestStartDate;
   		}
   		set
   		{
   			requestStartDate = value;
   		}
   	}

   	public DateTime RequestEndDate
   	{
   		get
   		{
   			return requestEndDate;
   		}
   		set
   		{
   			requestEndDate = value;
   		}
   	}

   	public int ProcessedDuration
   	{
   		get
   		{
   			return processedDuration;
   		}
   		set
   		{
   			processedDuration = value;
   		}
   	}

   	public string StackTrace
   	{
   		get
   		{
   			return stackTrace;
   		}
   		set
   		{
   			stackTrace = value;
   		}
   	}

   	/// <summary>
   	/// A plain flag stored apart from ResponseErrorCode and ResponseHttpCode; this type does not
   	/// keep the three consistent.
   	/// </summary>
   	public bool ResponseSuccessful
   	{
   		get
   		{
   			return responseSuccessful;
   		}
   		set
   		{
   			responseSuccessful = value;
   		}
   	}

   	public string ResponseErrorCode
   	{
   		get
   		{
   			return responseErrorCode;
   		}
   		set
   		{
   			responseErrorCode = value;
   		}
   	}

   	public long ResponseHttpCode
   	{
   		get
   		{
   			return responseHttpCode;
   		}
   		set
   		{
   			responseHttpCode = value;
   		}
   	}

   	public string Description
   	{
   		get
   		{
   			return description;
   		}
   		set
   		{
   			description = value;
   		}
   	}

   	public string BillingVersion
   	{
   		get
   		{
   			return billingVersion;
   		}
   		set
   		{
   			billingVersion = value;
   		}
   	}

   	public bool BillingSuccessfull
   	{
   		get
   		{
   			return billingSuccessfull;
   		}
   		set
   		{
   			billingSuccessfull = value;
   		}
   	}

   	public string BillingResponse
   	{
   		get
   		{
   			return billingResponse;
   		}
   		set
   		{
   			billingResponse = value;
   		}
   	}

   	public string MeteredVersion
   	{
   		get
   		{
   			return meteredVersion;
   		}
   		set
   		{
   			meteredVersion = value;
   		}
   	}

   	/// <summary>
   	/// Construction sets nothing; every field keeps its default until assigned.
   	/// </summary>
   	public UsageItem()
   	{
   	}
   }
