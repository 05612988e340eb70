/*
 * Holds the data recorded about one API request: request and trace ids, the caller's identity and
 * customer details, the HTTP method and bodies, input and output items, timing, the response
 * outcome and billing results. Each private field is exposed through a get/set property that only
 * stores or returns the value. Nothing here checks values, fills defaults or links one field to
 * another, so whoever builds the log fills it in and whoever reads it gets back exactly what was
 * set.
 */
using System;
using System.Collections.Generic;

internal sealed class ApiRequestLog
{
   private string requestId;

   private string requestTraceId;

   /// <summary>
   /// Nullable, so a request with no known identity keeps null here, which is different from a
   /// stored id of 0.
   /// </summary>
   private long? identityUserId;

   private string identityUserFriendlyId;

   private string clientId;

   private long? customerId;

   private string customerIp;

   private string customerEmail;

   /// <summary>
   /// A three-state flag: null means the plan was not recorded, while true or false are explicit
   /// answers.
   /// </summary>
   private bool? customerPaidPlan;

   /// <summary>
   /// Both customer dates are nullable, unlike the request dates below, so an unknown date stays
   /// null instead of DateTime.MinValue.
   /// </summary>
   private DateTime? customerRegistrationDate;

   private long? customerSubscription;

   private DateTime? subscriptionSignUpDate;

   private string httpMethod;

   private string request;

   private string requestApiVersion;

   private string requestBody;

   /// <summary>
   /// A separate string from RequestBody, so a body and an error about it can be stored side by
   /// side.
   /// </summary>
   private string requestBodyError;

   private string responseBody;

   private string parameters;

   private string methodName;

   private string product;

   private string sdk;

   /// <summary>
   /// The list is held by reference, so items the caller adds to or removes from that list
   /// afterwards also show up in this log.
   /// </summary>
   private List<InputItem> inputData;

   private List<OutputItem> outputData;

   /// <summary>
   /// Not nullable, so a log with no volume set reports 0.
   /// </summary>
   private long processedVolume;

   /// <summary>
   /// Not nullable: until set, both request dates hold DateTime.MinValue (0001-01-01 00:00:00).
   /// </summary>
   private DateTime requestStartDate;

   private DateTime requestEndDate;

   /// <summary>
   /// Stored on its own and never calculated from RequestStartDate and RequestEndDate, so it only
   /// matches them if the caller makes it match. Its unit is not fixed here.
   /// </summary>
   private int processedDuration;

   private string stackTrace;

   /// <summary>
   /// Defaults to false, so a log whose outcome was never set reads as not successful.
   /// </summary>
   private bool responseSuccessful;

   private string responseErrorCode;

   /// <summary>
   /// Held as long, though HTTP status codes fit in an int; 0 means it was never set.
   /// </summary>
   private long responseHttpCode;

   private string description;

   private string billingVersion;

   /// <summary>
   /// Like ResponseSuccessful, this defaults to false until the caller sets it, so billing results
   /// should be written before the log is read.
   /// </summary>
   private bool billingSuccessfull;

   private string billingResponse;

   public string RequestId
   {
      get
      {
         return this.requestId;
      }
      set
      {
         this.requestId = value;
      }
   }

   public string RequestTraceId
   {
      get
      {
         return this.requestTraceId;
      }
      set
      {
         this.requestTraceId = value;
      }
   }

   public long? IdentityUserId
   {
      get
      {
         return this.identityUserId;
      }
      set
      {
         this.identityUserId = value;
      }
   }

   public string IdentityUserFriendlyId
   {
      get
      {
         return this.identityUserFriendlyId;
      }
      set
      {
         this.identityUserFriendlyId = value;
      }
   }

   public string ClientId
   {
      get
      {
         return this.clientId;
      }
      set
      {
         this.clientId = value;
      }
   }

   public long? CustomerId
   {
      get
      {
         return this.customerId;
      }
      set
      {
         this.customerId = value;
      }
   }

   public string CustomerIp
   {
      get
      {
         return this.customerIp;
      }
      set
      {
         this.customerIp = value;
      }
   }

   public string CustomerEmail
   {
      get
      {
         return this.customerEmail;
      }
      set
      {
         this.customerEmail = value;
      }
   }

   public bool? CustomerPaidPlan
   {
      get
      {
         return this.customerPaidPlan;
      }
      set
      {
         this.customerPaidPlan = value;
      }
   }

   public DateTime? CustomerRegistrationDate
   {
      get
      {
         return this.customerRegistrationDate;
      }
      set
      {
         this.customerRegistrationDate = value;
      }
   }

   public long? CustomerSubscription
   {
      get
      {
         return this.customerSubscription;
      }
      set
      {
         this.customerSubscription = value;
      }
   }

   public DateTime? SubscriptionSignUpDate
   {
      get
      {
         return this.subscriptionSignUpDate;
      }
      set
      {
         this.subscriptionSignUpDate = value;
      }
   }

   public string HttpMethod
   {
      get
      {
         return this.httpMethod;
      }
      set
      {
         this.httpMethod = value;
      }
   }

   public string Request
   {
      get
      {
         return this.request;
      }
      set
      {
         this.request = value;
      }
   }

   public string RequestApiVersion
   {
      get
      {
         return this.requestApiVersion;
      }
      set
      {
         this.requestApiVersion = value;
      }
   }

   public string RequestBody
   {
      get
      {
         return this.requestBody;
      }
      set
      {
         this.requestBody = value;
      }
   }

   public string RequestBodyError
   {
      get
      {
         return this.requestBodyError;
      }
      set
      {
         this.requestBodyError = value;
      }
   }

   public string ResponseBody
   {
      get
      {
         return this.responseBody;
      }
      set
      {
         this.responseBody = value;
      }
   }

   public string Parameters
   {
      get
      {
         return this.parameters;
      }
      set
      {
         this.parameters = value;
      }
   }

   public string MethodName
   {
      get
      {
         return this.methodName;
      }
      set
      {
         this.methodName = value;
      }
   }

   public string Product
   {
      get
      {
         return this.product;
      }
      set
      {
         this.product = value;
      }
   }

   public string Sdk
   {
      get
      {
         return this.sdk;
      }
      set
      {
         this.sdk = value;
      }
   }

   /// <summary>
   /// The getter returns the stored list itself, not a copy, and it may be null if never set.
   /// </summary>
   public List<InputItem> InputData
   {
      get
      {
         return this.inputData;
      }
      set
      {
         this.inputData = value;
      }
   }

   public List<OutputItem> OutputData
   {
      get
      {
         return this.outputData;
      }
      set
      {
         this.outputData = value;
      }
   }

   public long ProcessedVolume
   {
      get
      {
         return this.processedVolume;
      }
      set
      {
         this.processedVolume = value;
      }
   }

   /// <summary>
   /// Changing either date does not update ProcessedDuration. Example: setting start to 10:00:00
   /// and end to 10:00:02 leaves ProcessedDuration at whatever value it already had.
   /// </summary>
   public DateTime RequestStartDate
   {
      get
      {
         return this.requestStartDate;
      }
      set
      {
         this.requestStartDate = value;
      }
   }

   public DateTime RequestEndDate
   {
      get
      {
         return this.requestEndDate;
      }
      set
      {
         this.requestEndDate = value;
      }
   }

   public int ProcessedDuration
   {
      get
      {
         return this.processedDuration;
      }
      set
      {
         this.processedDuration = value;
      }
   }

   public string StackTrace
   {
      get
      {
         return this.stackTrace;
      }
      set
      {
         this.stackTrace = value;
      }
   }

   public bool ResponseSuccessful
   {
      get
      {
         return this.responseSuccessful;
      }
      set
      {
         this.responseSuccessful = value;
      }
   }

   public string ResponseErrorCode
   {
      get
      {
         return this.responseErrorCode;
      }
      set
      {
         this.responseErrorCode = value;
      }
   }

   public long ResponseHttpCode
   {
      get
      {
         return this.responseHttpCode;
      }
      set
      {
         this.responseHttpCode = value;
      }
   }

   public string Description
   {
      get
      {
         return this.description;
      }
      set
      {
         this.description = value;
      }
   }

   public string BillingVersion
   {
      get
      {
         return this.billingVersion;
      }
      set
      {
         this.billingVersion = value;
      }
   }

   public bool BillingSuccessfull
   {
      get
      {
         return this.billingSuccessfull;
      }
      set
      {
         this.billingSuccessfull = value;
      }
   }

   public string BillingResponse
   {
      get
      {
         return this.billingResponse;
      }
      set
      {
         this.billingResponse = value;
      }
   }
}
