/*
 * Keeps one shared billing object that checks a pair of metered keys against the subscription
 * service, records whether the subscription is paid, and later uploads counted usage. Setkey
 * fetches the subscription; a paid one sets both verified flags to the activated value and
 * registers it with LicenseCore, while tolerated server errors still keep the keys in Evaluation
 * state. UploadCustomerData runs on threads started by MeteredCountService. It drains that
 * service's counters, sends them, and adds them back on failure. Timestamps and counters shared
 * through MeteredCountService, with -1 meaning not stamped, track server errors, upload failures
 * and retry windows under its lock objects. After long enough failure, SetToEvaluationMode drops
 * the state back to Evaluation. Keys must be stored by Setkey before usage queries or uploads do
 * anything.
 */
using System;
using System.Net;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Reflection;
using Zalvetor.Metering.Billing.Resources;
using Zalvetor.Metering.Metered.BillingServices;
using Zalvetor.Metering.Billing;
using Zalvetor.Metering.Billing.Responses;
using Aspose.JavaAttributes;
using Aspose.Cells.Internal.Porting;

namespace  Zalvetor.Metered
{
    [Obfuscation(Feature = "Apply to member * when method or constructor: virtualization", Exclude = false)]
    [JavaManual]
    class MeteredBillingService
    {
        /// <summary>
        /// Shared instance created with the class; Setkey replaces it with whichever object it runs
        /// on, so the last object to run Setkey is what Instance and the static state queries see.
        /// </summary>
        internal static MeteredBillingService mInstance = new MeteredBillingService();

        /// <summary>
        /// Flag values for VerifiedFlag and VerifiedFlagForPublic: ForSetOwnKeyLicense means
        /// Activated, and any other value, including the starting ForNone, means Evaluation.
        /// </summary>
        private const int ForNone = 4096;
        private const int ForSetOwnKeyLicense = 256;

        /// <summary>
        /// Both keys stay null until Setkey stores them; until then GetCustomerData and
        /// GetCustomerCredit throw and UploadCustomerData returns early. Setkey also stores the
        /// keys of an unpaid subscription.
        /// </summary>
        private String SubscriptionPublicKey;
        private String SubscriptionPrivateKey;
        SubscriptionService subscriptionService = new SubscriptionService();

        /// <summary>
        /// Stays empty unless a fetched subscription carries a payment plan with a product name;
        /// Setkey resets it to empty on a tolerated server error.
        /// </summary>
        private string productName = string.Empty;
        bool isPluginProduct = false;//Specifies whether the product is a plugin product  e.g. AutoCAD plugin or ArcGIS plugin  or SharePoint plugin.
      
        /// <summary>
        /// Both flags start at ForNone and every path here sets them together, so the two state
        /// queries agree.
        /// </summary>
        private int VerifiedFlag = ForNone;
        private int VerifiedFlagForPublic = ForNone;

        /// <summary>
        /// Picks the test or live client credentials and base URLs from MeteredConfig.IsTestMode at
        /// construction time and stores them as the global BillingOptions.CurrentOptions, which
        /// SubscriptionService reads to build request URLs. The static instance is built when the
        /// class is first used, so a SetTestMode call made after that leaves the options as they
        /// are until another instance is constructed.
        /// </summary>
        public MeteredBillingService()
        {
            var billingOptions = new BillingOptions();
            if (Zalvetor.Metered.MeteredConfig.IsTestMode)
            {
                billingOptions.ClientId = "<CLIENT_ID>";
                billingOptions.ClientSecret = "<TEST_CLIENT_SECRET>";
                billingOptions.IdentityServerBaseUrl = "https://id-qa.vendor.example";
                billingOptions.BillingBaseUrl = "https://billing-qa.vendor.example";
            }
            else
            {
                billingOptions.ClientId = "<CLIENT_ID>";
                billingOptions.ClientSecret = "<CLIENT_SECRET>";
                billingOptions.IdentityServerBaseUrl = "https://id.vendor.example";
                billingOptions.BillingBaseUrl = "https://billing.vendor.example";
            }
            BillingOptions.CurrentOptions = billingOptions;

        }

        public static MeteredBillingService Instance
        {
            get
            {
                return mInstance;
            }
        }
        private static void SetInstance(MeteredBillingService instance)
        {
            mInstance = instance;
        }
        /// <summary>
        /// Verifies the keys and returns true for a paid subscription, or for a tolerated server
        /// error within the grace window. It returns false for empty keys, an unpaid or missing
        /// subscription, and any other failure. SubscriptionService returns null on its own
        /// failures, and these arrive here as unpaid.
        /// </summary>
        internal bool Setkey(string subscriptionPublicKey, string subscriptionPrivateKey)
        {
            bool ret = false;
            bool isComplete = false;

            try
            {
                // Empty or null keys return false before any request is made and leave the stored
                // keys and flags unchanged.
                if (string.IsNullOrEmpty(subscriptionPublicKey) || string.IsNullOrEmpty(subscriptionPrivateKey))
                    return ret;
                // have a try to get the subscribtion, various types of exceptions would be catched
                var subscription = subscriptionService.GetBillingSubscriptionForMeteredKeys(subscriptionPublicKey, subscriptionPrivateKey);
                // A null subscription counts as unpaid.
                bool isPaidCustomer = IsPaidCustomer(subscription);
                if (isPaidCustomer)
                {
                    this.SubscriptionPublicKey = subscriptionPublicKey;
                    this.SubscriptionPrivateKey = subscriptionPrivateKey;
                    // Product info is replaced only when the plan and its name are present;
                    // otherwise the earlier values stay.
                    if (subscription != null && subscription.PaymentPlan != null && subscription.PaymentPlan.ProductName != null)
                    {
                        this.productName = subscription.PaymentPlan.ProductName;
                        this.isPluginProduct = subscription.PaymentPlan.IsPluginProduct;
                    }

                    // Sets both flags to Activated, makes this object the shared instance, and
                    // registers the subscription with LicenseCore.
                    this.VerifiedFlag = ForSetOwnKeyLicense;
                    this.VerifiedFlagForPublic = ForSetOwnKeyLicense;
                    SetInstance(this);

                    #region plugin
                    Aspose.Cells.LicenseCore.SetMetered(subscription);
                    #endregion
                }
                else
                {
                    // Keys are kept for an unpaid subscription too, and HandleRetry later re-runs
                    // Setkey with them; the state stays Evaluation.
                    this.SubscriptionPublicKey = subscriptionPublicKey;
                    this.SubscriptionPrivateKey = subscriptionPrivateKey;
                    if (subscription != null && subscription.PaymentPlan != null && subscription.PaymentPlan.ProductName != null)
                    {
                        this.productName = subscription.PaymentPlan.ProductName;
                        this.isPluginProduct = subscription.PaymentPlan.IsPluginProduct;
                    }

                    this.VerifiedFlag = ForNone;
                    this.VerifiedFlagForPublic = ForNone;
                    SetInstance(this);
                }
                // isComplete is set only when no exception occurred, paid or not; it clears the
                // server error stamp after the handlers.
                ret = isPaidCustomer;
                isComplete = true;
            }
            catch (MeteredAPIException mae)
            {
                // Grace window for code 500: the first error stamps LastServerInternalErrorTime.
                // While no more than MAX_SERVER_INTERNAL_ERROR_TIME_INTERVAL (168 h) has passed
                // since that stamp, the keys are stored in Evaluation state and true is returned.
                // Example: a first error at T and another at T+2 h gives 2 h, under 168 h, so
                // true; at T+170 h flag is set, nothing is stored and false is returned.
                if (mae.Code == 500)//500InternalServer Error
                {
                    bool flag = false;
                    lock (MeteredCountService.Instance.ServerInternalErrorLock)
                    {
                        if (MeteredCountService.Instance.LastServerInternalErrorTime[0] == -1)
                            MeteredCountService.Instance.LastServerInternalErrorTime[0] = DateTime.Now.Ticks;
                        if (DateTime.Now.Ticks - MeteredCountService.Instance.LastServerInternalErrorTime[0] > MeteredCountService.MAX_SERVER_INTERNAL_ERROR_TIME_INTERVAL)
                            flag = true;
                    }

                    // ret becomes true here although both flags are ForNone, so GetMeteredState
                    // still reports Evaluation.
                    if (!flag)
                    {
                        this.SubscriptionPublicKey = subscriptionPublicKey;
                        this.SubscriptionPrivateKey = subscriptionPrivateKey;
                        this.productName = string.Empty;
                        this.isPluginProduct = false;                      

                        this.VerifiedFlag = ForNone;
                        this.VerifiedFlagForPublic = ForNone;
                        SetInstance(this);

                        ret = true;
                    }
                }
            }
            catch (WebException we)
            {
                // Mirrors the code-500 handling for an HTTP 500 protocol error; other statuses and
                // other web failures fall through with false and no state change.
                if (we.Status == System.Net.WebExceptionStatus.ProtocolError)
                {
                    if (we.Response != null && ((HttpWebResponse)we.Response).StatusCode == HttpStatusCode.InternalServerError)
                    {
                        bool flag = false;
                        lock (MeteredCountService.Instance.ServerInternalErrorLock)  
                        {
                            if (MeteredCountService.Instance.LastServerInternalErrorTime[0] == -1)
                                MeteredCountService.Instance.LastServerInternalErrorTime[0] = DateTime.Now.Ticks;
                            if (DateTime.Now.Ticks - MeteredCountService.Instance.LastServerInternalErrorTime[0] > MeteredCountService.MAX_SERVER_INTERNAL_ERROR_TIME_INTERVAL)
                            {
                                flag = true;
                            }
                        }

                        if (!flag)
                        {
                            this.SubscriptionPublicKey = subscriptionPublicKey;
                            this.SubscriptionPrivateKey = subscriptionPrivateKey;
                            this.productName = string.Empty;
                            this.isPluginProduct = false;

                            this.VerifiedFlag = ForNone;
                            this.VerifiedFlagForPublic = ForNone;
                            SetInstance(this);

                            ret = true;
                        }
                    }
                }
            }
            catch
            { }


            // After a call that finished without exception the server error stamp returns to -1,
            // so the next 500 starts a fresh 168 h window.
            if (isComplete)
            {
                lock (MeteredCountService.Instance.ServerInternalErrorLock)
                {
                    MeteredCountService.Instance.LastServerInternalErrorTime[0] = -1;
                }
            }

            return ret;
        }
        /// <summary>
        /// Called from IncreaseCount and IncreaseCredit while in Evaluation. The first call stamps
        /// RetryTime. Once more than THRESHHOLD_RETRY_TIME (30 min) has passed, Setkey is re-run
        /// with the stored keys on the caller's thread while RetryTimeLock is held. Setkey takes
        /// ServerInternalErrorLock inside it, so code that takes both locks should keep that order.
        /// </summary>
        internal void HandleRetry()
        {
            lock (MeteredCountService.Instance.RetryTimeLock)
            {
                if (MeteredCountService.Instance.RetryTime[0] == -1)
                {
                    // set RetryTime to the first time
                    MeteredCountService.Instance.RetryTime[0] = DateTime.Now.Ticks;
                }


                if (DateTime.Now.Ticks - MeteredCountService.Instance.RetryTime[0] > MeteredCountService.THRESHHOLD_RETRY_TIME)
                {
                    bool retVal = this.Setkey(SubscriptionPublicKey, SubscriptionPrivateKey);
                    // A failed Setkey keeps the stamp, so every later call retries; with null keys
                    // Setkey returns false at once and no request is sent.
                    if (!retVal) return;
                    // Success resets the stamp, so the next Evaluation period waits a full 30 min
                    // again.
                    MeteredCountService.Instance.RetryTime[0] = -1;
                }
                else
                {
                    return;
                }
            }
        }
        /// <summary>
        /// Static check on the shared instance: Activated only when VerifiedFlag equals
        /// ForSetOwnKeyLicense.
        /// </summary>
        internal static MeteredState GetMeteredState()
        {
            return (mInstance != null && mInstance.VerifiedFlag == ForSetOwnKeyLicense) ? MeteredState.Activated : MeteredState.Evaluation;
        }

        /// <summary>
        /// Same check on VerifiedFlagForPublic.
        /// </summary>
        internal static MeteredState GetMeteredStateForPublic()
        {
            return (mInstance != null && mInstance.VerifiedFlagForPublic == ForSetOwnKeyLicense) ? MeteredState.Activated : MeteredState.Evaluation;
        }
        /// <summary>
        /// Removes the shared instance from LicenseCore and drops both flags to ForNone; the stored
        /// keys stay, so HandleRetry can reactivate it after its 30 min wait.
        /// </summary>
        internal static void SetToEvaluationMode()
        {
            if (mInstance != null)
                Aspose.Cells.LicenseCore.RemoveMetered(mInstance);
            mInstance.VerifiedFlag = ForNone;
            mInstance.VerifiedFlagForPublic = ForNone;
            SetInstance(mInstance);
        }
        /// <summary>
        /// Requires stored keys, asks UsageService for the usage totals of these keys and returns
        /// ProcessedMB; a null response becomes InvalidOperationException, and every exception
        /// reaches the caller.
        /// </summary>
        internal decimal GetCustomerData()
        {
            if (this.SubscriptionPublicKey == null || this.SubscriptionPrivateKey == null)
            {
                throw new InvalidOperationException("You should set metered key firstly.");
            }
            decimal processedMB = 0;
            try
            {
                var usageService = new UsageService();
                UsageCountResponse response = usageService.GetProcessedVolumeForCustomerApiKey(this.SubscriptionPublicKey, this.SubscriptionPrivateKey);
                if (response != null)
                {
                    processedMB = response.ProcessedMB;
                }
                else
                {
                    throw new InvalidOperationException("There is no subscription.");
                }
            }
            catch (Exception e)
            {
                throw e;
            }
            return processedMB;
        }

        /// <summary>
        /// Same request as GetCustomerData, but returns CreditsUsed converted from long to decimal.
        /// </summary>
        internal decimal GetCustomerCredit()
        {
            if (this.SubscriptionPublicKey == null || this.SubscriptionPrivateKey == null)
            {
                throw new InvalidOperationException("You should set metered key firstly.");
            }

            decimal processedMB = 0;
            try
            {
                var usageService = new UsageService();
                UsageCountResponse response = usageService.GetProcessedVolumeForCustomerApiKey(this.SubscriptionPublicKey, this.SubscriptionPrivateKey);
                if (response != null)
                {
                    processedMB = (decimal)response.CreditsUsed;
                }
                else
                {
                    throw new InvalidOperationException("There is no subscription.");
                }
            }
            catch (Exception e)
            {
                throw e;
            }
            return processedMB;
        }

        /// <summary>
        /// Runs on a thread started by MeteredCountService. It drains both counters, fetches the
        /// subscription again and sends usage. On failure it adds the drained amounts back and
        /// advances the failure timers that can switch the service to Evaluation.
        /// </summary>
        internal void UploadCustomerData()
        {
            // if the metered keys are not set, return
            if (this.SubscriptionPublicKey == null || this.SubscriptionPrivateKey == null)
            {
                return;
            }
            //get the count and credit
            decimal processCount = MeteredCountService.Instance.GetAndResetCount();
            // Each counter is read and zeroed under its own lock, so usage counted during the
            // upload goes into the fresh counters. The drained values are added back below unless
            // GenerateUsages completes.
            long processCredit = MeteredCountService.Instance.GetAndResetCredit();

            //if the count and credit are all zero, then no usage generated since the last upload, return
            if ((processCount == 0) && (processCredit == 0))
                return;

            // needReduceCount is cleared once GenerateUsages returns without exception, even if no
            // usages were stored; needRetry marks a failure that counts toward the fail timers.
            bool needReduceCount = true;
            bool needRetry = false;
            bool isComplete = false;

            try
            {
                //check the current subscription is valid or not
                BillingSubscription subscription = subscriptionService.GetBillingSubscriptionForMeteredKeys(this.SubscriptionPublicKey, this.SubscriptionPrivateKey);

                // A null or unpaid subscription uses the same 168 h stamp as server errors. Past
                // it, a 24 h window on LastRetryErrorTime starts, and after that the service drops
                // to Evaluation and returns, discarding the drained amounts. Example: a first case
                // at T, a check at T+169 h stamps R, and a check after R+24 h switches. Before
                // that the upload still goes ahead.
                bool isPaidCustomer = IsPaidCustomer(subscription);
                if (!isPaidCustomer) // not a valid customer
                {

                    lock (MeteredCountService.Instance.ServerInternalErrorLock)
                    {
                        // set LastServerInternalErrorTime to the first time
                        if (MeteredCountService.Instance.LastServerInternalErrorTime[0] == -1)
                            MeteredCountService.Instance.LastServerInternalErrorTime[0] = DateTime.Now.Ticks;
                        if (DateTime.Now.Ticks - MeteredCountService.Instance.LastServerInternalErrorTime[0] > MeteredCountService.MAX_SERVER_INTERNAL_ERROR_TIME_INTERVAL)
                        {
                            if (MeteredCountService.Instance.LastRetryErrorTime[0] == -1)
                                MeteredCountService.Instance.LastRetryErrorTime[0] = DateTime.Now.Ticks;
                            if (DateTime.Now.Ticks - MeteredCountService.Instance.LastRetryErrorTime[0] > MeteredCountService.MAX_RETRY_CONNECTION_TIME_INTERVAL)
                            {
                                SetToEvaluationMode();
                                return;
                            }
                        }
                    }
                }

                // upload the count and credit
                if (processCount > 0 || processCredit > 0)
                {
                    try
                    {
                        var usageService = new UsageService();
                        // Usage entries are built from the subscription and both totals, and they
                        // are stored under the public key only when the list has entries.
                        UsageResourceList usages = usageService.GenerateUsages(subscription, processCount, processCredit);
                        if (usages != null && usages.Usages.Count > 0)
                        {
                            usageService.StoreUsages(this.SubscriptionPublicKey, usages);
                        }
                        needReduceCount = false;
                    }
                    catch (Exception e)
                    {

                        // Rethrown so the outer handlers below classify the failure.
                        throw e;
                    }
                }
                isComplete = true;
            }
            catch (MeteredAPIException mae)
            {
                // A 500 within the 168 h window leaves needRetry false: the counts are added back
                // and the success branch below resets the upload fail tracking. Past the window it
                // counts as a failure.
                if (mae.Code == 500)//500InternalServer Error
                {
                    bool flag = false;
                    lock (MeteredCountService.Instance.ServerInternalErrorLock)
                    {
                        // set LastServerInternalErrorTime to the first time
                        if (MeteredCountService.Instance.LastServerInternalErrorTime[0] == -1)
                            MeteredCountService.Instance.LastServerInternalErrorTime[0] = DateTime.Now.Ticks;
                        if (DateTime.Now.Ticks - MeteredCountService.Instance.LastServerInternalErrorTime[0] > MeteredCountService.MAX_SERVER_INTERNAL_ERROR_TIME_INTERVAL)
                            flag = true;
                    }

                    if (flag)
                    {
                        needRetry = true;
                    }
                }
                else//Other errors within the API Server
                {
                    // Any other API error code counts as an upload failure.
                    needRetry = true;
                }
            }
            catch (WebException we)//WebException
            {
                // HTTP 500 follows the same window as above; other protocol statuses and
                // non-protocol web failures count as failures.
                if (we.Status == System.Net.WebExceptionStatus.ProtocolError)
                {
                    if (we.Response != null && ((HttpWebResponse)we.Response).StatusCode == HttpStatusCode.InternalServerError)
                    {
                        bool flag = false;
                        lock (MeteredCountService.Instance.ServerInternalErrorLock)
                        {
                            // set LastServerInternalErrorTime to the first time
                            if (MeteredCountService.Instance.LastServerInternalErrorTime[0] == -1)
                                MeteredCountService.Instance.LastServerInternalErrorTime[0] = DateTime.Now.Ticks;
                            if (DateTime.Now.Ticks - MeteredCountService.Instance.LastServerInternalErrorTime[0] > MeteredCountService.MAX_SERVER_INTERNAL_ERROR_TIME_INTERVAL)
                            {
                                flag = true;
                            }
                        }

                        if (flag)// timeout
                        {
                            needRetry = true;
                        }
                    }
                    else
                    {
                        needRetry = true;
                    }
                }
                else // WebException except ProtocolError
                {
                    needRetry = true;
                }
            }
            catch
            {
                // Any other exception also counts as a failure.
                needRetry = true;
            }

            if (needReduceCount)// Some "catch" go there
            {
                // Passing false adds the amounts back without starting another upload thread; in
                // Evaluation these calls can still reach HandleRetry.
                MeteredCountService.Instance.IncreaseCount(processCount, false);
                MeteredCountService.Instance.IncreaseCredit(processCredit, false);
            }

            if (needRetry)// Some "catch" go there
            {
                // Failure path: the first failure stamps LastUploadFailTime and each failure
                // increments UploadFailNumber. Only after more than 168 h since the first failure
                // and more than 10 failures does the 24 h LastRetryErrorTime window start, and a
                // failure after that window switches to Evaluation. Example: failures from T, the
                // 11th at T+170 h stamps R, any failure after R+24 h switches.
                lock (MeteredCountService.Instance.UploadFailLock)
                {
                    if (MeteredCountService.Instance.LastUploadFailTime[0] == -1)
                        MeteredCountService.Instance.LastUploadFailTime[0] = DateTime.Now.Ticks;
                    MeteredCountService.Instance.UploadFailNumber[0]++;
                    if (DateTime.Now.Ticks - MeteredCountService.Instance.LastUploadFailTime[0] > MeteredCountService.MAX_UPLOAD_FAIL_RESET_TIME_INTERVAL
                            && MeteredCountService.Instance.UploadFailNumber[0] > MeteredCountService.MAX_UPLOAD_FAIL_RESET_NUMBER)
                    {
                        if (MeteredCountService.Instance.LastRetryErrorTime[0] == -1)
                            MeteredCountService.Instance.LastRetryErrorTime[0] = DateTime.Now.Ticks;
                        if (DateTime.Now.Ticks - MeteredCountService.Instance.LastRetryErrorTime[0] > MeteredCountService.MAX_RETRY_CONNECTION_TIME_INTERVAL)
                        {
                            SetToEvaluationMode();

                        }
                    }
                }
            }
            else //complete successfully without any exception, reset the time and number
            {
                // Also reached after a tolerated 500 or non-positive totals; resets all upload
                // failure tracking, including the LastRetryErrorTime shared with the unpaid check.
                lock (MeteredCountService.Instance.UploadFailLock)
                {
                    MeteredCountService.Instance.LastUploadFailTime[0] = -1;
                    MeteredCountService.Instance.UploadFailNumber[0] = 0;
                    MeteredCountService.Instance.LastRetryErrorTime[0] = -1;
                }
            }

            if (isComplete)
            {
                // Cleared only when the try block finished without exception.
                lock (MeteredCountService.Instance.ServerInternalErrorLock)
                {
                    MeteredCountService.Instance.LastServerInternalErrorTime[0] = -1;
                }
            }
        }

        /// <summary>
        /// Null subscriptions count as unpaid.
        /// </summary>
        private static bool IsPaidCustomer(BillingSubscription subscription)
        {
            return subscription != null && subscription.IsPaid;
        }

        internal string GetProductName()
        {
            return this.productName;
        }

        internal MeteredProductInfo GetProductInfo()
        {
            // productName starts empty and is only replaced by non-null names, so the
            // constructor's null check does not throw here.
            return new MeteredProductInfo(productName, isPluginProduct);
        }
                        
    }
}
