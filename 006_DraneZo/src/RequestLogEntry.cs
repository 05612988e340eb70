/*
 * Collects one request's log record: who made the request, the customer behind it, the HTTP call
 * and its bodies, the input and output items, timing, the response outcome and the billing
 * outcome. Each property is a plain get/set over its own field, with no validation, conversion or
 * cross-checking. Callers can fill and read the fields in any order, and unset fields keep their
 * defaults.
 */
using System;
using System.Collections.Generic;

internal sealed class RequestLogEntry
{
	private string requestId;

	private string requestTraceId;

	/// <summary>
	/// This is nullable so an unknown user stays null instead of reading as 0. The customer and
	/// subscription ids follow the same rule.
	/// </summary>
	private long? identityUserId;

	private string identityUserFriendlyId;

	private string clientId;

	private long? customerId;

	private string customerIp;

	private string customerEmail;

	/// <summary>
	/// Has three states: true, false, or null when the plan is not known.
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
	/// Both lists stay null until assigned. The setters store the caller's list reference, so later
	/// changes to that list show through this record.
	/// </summary>
	private List<InputItem> inputData;

	private List<OutputItem> outputData;

	/// <summary>
	/// The non-nullable counters and dates start at their defaults (0 and default(DateTime)).
	/// Unlike the nullable fields above, they cannot signal that no value was set.
	/// </summary>
	private long processedVolume;

	private DateTime requestStartDate;

	private DateTime requestEndDate;

	/// <summary>
	/// This value is stored on its own. Nothing here derives it from RequestStartDate and
	/// RequestEndDate, so whoever sets the dates must set it too if the values should agree.
	/// </summary>
	private int processedDuration;

	private string stackTrace;

	/// <summary>
	/// Defaults to false, so a record that is never updated reads as an unsuccessful response.
	/// </summary>
	private bool responseSuccessful;

	private string responseErrorCode;

	/// <summary>
	/// Held as a long rather than an int, and no range is enforced.
	/// </summary>
	private long responseHttpCode;

	private string description;

	private string billingVersion;

	/// <summary>
	/// Also false by default. It is read and written through the BillingSuccessfull property.
	/// </summary>
	private bool billingSuccessful;

	private string billingResponse;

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

	public List<InputItem> InputData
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

	public List<OutputItem> OutputData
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

	/// <summary>
	/// Exposes the billingSuccessful field under this spelling. Renaming the property changes the
	/// public member that callers bind to.
	/// </summary>
	public bool BillingSuccessfull
	{
		get
		{
			return billingSuccessful;
		}
		set
		{
			billingSuccessful = value;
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
}
