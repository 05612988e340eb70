using System;
using System.Collections.Generic;

/// <summary>
/// Plain holder for one usage record. Every setter stores the value as given, with no checks for
/// null, range or order between fields.
/// </summary>
internal sealed class ApiUsageLog
{
    private string requestId;
    private string requestTraceId;
    /// <summary>
    /// The nullable identity and customer fields use null for a value that was not supplied. The
    /// value-type fields further down fall back to their defaults instead (0, false,
    /// DateTime.MinValue).
    /// </summary>
    private long? identityUserId;
    private string identityUserFriendlyId;
    private string clientId;
    private long? customerId;
    private string customerIp;
    private string customerEmail;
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
    private List<InputItem> inputData;
    private List<OutputItem> outputData;
    private long processedVolume;
    private DateTime requestStartDate;
    private DateTime requestEndDate;
    private int processedDuration;
    private string stackTrace;
    private bool responseSuccessful;
    private string responseErrorCode;
    private long responseHttpCode;
    private string description;
    private string billingVersion;
    private bool billingSuccessfull;
    private string billingResponse;

	/// <summary>
	/// Gets or sets the request identifier which is a unique identifier of the request.
	/// </summary>
	public string RequestId
	{
     get
     {
         return requestId;
     }
        set
        {
            requestId=value;
            
        }
	}

    /// <summary>
    /// Gets or sets the request trace identifier of the request.
    /// </summary>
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

    /// <summary>
    /// Gets or sets the unique identifier of the identity user.
    /// </summary>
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

    /// <summary>
    /// Gets or sets the unique FriendlyId or CustomerId of the identity user that uniquely identifies a customer. 
    /// </summary>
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

    /// <summary>
    /// Gets or sets the unique identifier of the company that will be authorized to make API calls.
    /// </summary>
    public string ClientId
    {
        get
        {
            return clientId;
        }
        set
        {
            clientId=value;
            
        }
	}

    /// <summary>
    /// Gets or sets the unique identifier of the customer whose resources are being billed.
    /// </summary>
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

    /// <summary>
    /// Gets or sets the IP of the user that made the request.
    /// </summary>
    public string CustomerIp
    {
        get
        {
            return customerIp;
        }
        set
        {
            customerIp=value;
            
        }
	}

    /// <summary>
    /// Gets or sets the identity user's email.
    /// </summary>
    public string CustomerEmail
    {
        get
        {
            return customerEmail;
        }
        set
        {
            customerEmail=value;
            
        }
	}

    /// <summary>
    /// Gets or sets information about customer's subscription plan.
    /// </summary>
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

    /// <summary>
    /// Gets or sets the registration date of the customer.
    /// </summary>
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

    /// <summary>
    /// Gets or sets the customer's subscription identifier.
    /// </summary>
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

    /// <summary>
    /// Gets or sets the subscription sign up date.
    /// </summary>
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

    /// <summary>
    /// Gets or sets the HTTP method of the API call (POST/PUT/GET/DELETE).
    /// </summary>
    public string HttpMethod
    {
        get
        {
            return httpMethod;
        }
        set
        {
            httpMethod=value;
            
        }
	}

    /// <summary>
    /// Gets or sets the request section of the API call.
    /// </summary>
    public string Request
    {
        get
        {
            return request;
        }
        set
        {
            request=value;
            
        }
	}

    /// <summary>
    /// Gets or sets the API version of the API call.
    /// </summary>
    public string RequestApiVersion
    {
        get
        {
            return requestApiVersion;
        }
        set
        {
            requestApiVersion=value;
            
        }
	}

    /// <summary>
    /// Gets or sets the parameters of the body of the API call.
    /// </summary>
    public string RequestBody
    {
        get
        {
            return requestBody;
        }
        set
        {
            requestBody=value;
            
        }
	}

    /// <summary>
    /// Gets or sets the request body error message.
    /// </summary>
    public string RequestBodyError
    {
        get
        {
            return requestBodyError;
        }
        set
        {
            requestBodyError=value;
            
        }
	}

    /// <summary>
    /// Gets or sets the response of the API call.
    /// </summary>
    public string ResponseBody
    {
        get
        {
            return responseBody;
        }
        set
        {
            responseBody=value;
            
        }
	}


    /// <summary>
    /// Gets or sets the input parameters of the API call.
    /// </summary>
    public string Parameters
    {
        get
        {
            return parameters;
        }
        set
        {
            parameters=value;
            
        }
	}

    /// <summary>
    /// Gets or sets the name of the attempted API call.
    /// </summary>
    public string MethodName
    {
        get
        {
            return methodName;
        }
        set
        {
            methodName=value;
            
        }
	}

    /// <summary>
    /// Gets or sets the name of the product that was used to perform an API call.
    /// </summary>
    public string Product
    {
        get
        {
            return product;
        }
        set
        {
			product=value;
            
        }
	}

    /// <summary>
    /// Gets or sets the name and version of the SDK that was used in the API call.
    /// </summary>
    public string Sdk
    {
        get
        {
            return sdk;
        }
        set
        {
            sdk=value;
            
        }
	}

    /// <summary>
    /// Gets or sets the input items of the request.
    /// </summary>
    public List<InputItem> InputData
    {
        // Returns the stored list itself, not a copy. It is null until set, so callers must check
        // before iterating.
        get
        {
            return inputData;
        }
        // The list is kept by reference, so later changes the caller makes to it also show up in
        // this record.
        set
        {
            inputData = value;
        }
    }

    /// <summary>
    /// Gets or sets the output items of the request.
    /// </summary>
    public List<OutputItem> OutputData
    {
        get
        {
            return outputData;
        }
        // As with InputData, the list is kept by reference and may be null.
        set
        {
            outputData=value;
            
        }
	}

    /// <summary>
    /// Gets or sets the processed volume on the server.
    /// </summary>
    public long ProcessedVolume
    {
        // Defaults to 0, so a record that was never given a volume reads as zero processed.
        get
        {
            return processedVolume;
        }
        set
        {
            processedVolume = value;
        }
    }

    /// <summary>
    /// Gets or sets the date and time at which the user's request was started to be processed by the API.
    /// </summary>
    public DateTime RequestStartDate
    {
        // If never set, this holds DateTime.MinValue, which cannot be told apart from a real value
        // of DateTime.MinValue.
        get
        {
            return requestStartDate;
        }
        set
        {
            // The value is stored with whatever DateTime.Kind it was passed with. No conversion to
            // UTC or local time is made.
            requestStartDate = value;
        }
    }

    /// <summary>
    /// Gets or sets the date and time at which the user's request was ended by the API.
    /// </summary>
    public DateTime RequestEndDate
    {
        get
        {
            return requestEndDate;
        }
        // Not checked against RequestStartDate, so an end earlier than the start is stored as is.
        set
        {
            requestEndDate = value;
        }
    }

    /// <summary>
    /// Gets or sets the time it took to process user's request by the API. 
    /// </summary>
    public int ProcessedDuration
    {
        // Stored as given and never derived from RequestStartDate and RequestEndDate, so the three
        // values can disagree.
        get
        {
            return processedDuration;
        }
        set
        {
            processedDuration = value;
        }
    }

    /// <summary>
    /// Gets or sets the error stack trace.
    /// </summary>
    public string StackTrace
    {
        get
        {
            return stackTrace;
        }
        set
        {
            stackTrace=value;
            
        }
	}

    /// <summary>
    /// Gets or sets the flag of response success.
    /// </summary>
    public bool ResponseSuccessful
    {
        // Set on its own, apart from ResponseHttpCode and ResponseErrorCode. Nothing here keeps
        // those fields consistent with each other.
        get
        {
            return responseSuccessful;
        }
        set
        {
            responseSuccessful = value;
        }
    }

    /// <summary>
    /// Gets or sets the error code of the response.
    /// </summary>
    public string ResponseErrorCode
    {
        get
        {
            return responseErrorCode;
        }
        set
        {
            responseErrorCode=value;
            
        }
	}

    /// <summary>
    /// Gets or sets the HTTP status code of the response.
    /// </summary>
    public long ResponseHttpCode
    {
        // Defaults to 0 when no status code was recorded.
        get
        {
            return responseHttpCode;
        }
        set
        {
            responseHttpCode = value;
        }
    }

    /// <summary>
    /// Gets or sets the description of the request.
    /// </summary>
    public string Description
    {
        get
        {
            return description;
        }
        set
        {
            description=value;
            
        }
	}

    /// <summary>
    /// Gets or sets the request version generated by the billing engine.
    /// </summary>
    public string BillingVersion
    {
        get
        {
            return billingVersion;
        }
        set
        {
            billingVersion=value;
            
        }
	}

    /// <summary>
    /// Gets or sets information indicating whether the performed billing operation is successful (true) or not (false).
    /// </summary>
    public bool BillingSuccessfull
    {
        // Reads false both when billing failed and when it was never recorded.
        get
        {
            return billingSuccessfull;
        }
        set
        {
            billingSuccessfull = value;
        }
    }

    /// <summary>
    /// Gets or sets the billing engine system's response.
    /// </summary>
    public string BillingResponse
    {
        get
        {
            return billingResponse;
        }
        set
        {
            billingResponse=value;
            
        }
	}
}
