/*
 * Adds processed count and credit to counters guarded by locks. When a total passes its threshold
 * and enough time has passed since the last upload, it starts a thread running
 * MeteredBillingService.Instance.UploadCustomerData, which drains the counters through
 * GetAndResetCount and GetAndResetCredit. It also owns single-element timestamp and counter
 * arrays, plus their lock objects, which MeteredBillingService reads and writes in place; -1 in a
 * timestamp means not stamped. While in Evaluation, each increment first gives
 * MeteredBillingService a chance to retry key verification.
 */
using System;
using System.Threading;
using Aspose.JavaAttributes;
using Aspose.Cells.Internal.Porting;

namespace Zalvetor.Metered
{
    /// <summary>
    /// Counts the consumption values and starts a background upload to the metered billing system
    /// when enough usage has been collected or the upload interval has elapsed.
    /// </summary>
    [JavaManual]
    class MeteredCountService : IMeteredCountService
    {
        static readonly IMeteredCountService instance = new MeteredCountService();

        private readonly object CreditLock = new object();
        private readonly object CountLock = new object();

        private readonly object TimeLock = new object();
        /// <summary>
        /// All times are DateTime ticks of 100 ns: 50,000,000 ticks is 5 s and 432,000,000,000 is
        /// 12 h, and the 14x and 2x multiples give 168 h and 24 h.
        /// </summary>
        const long MIN_UPLOAD_TIME_INTERVAL = 50000000;   //5s to send requests
        const long MAX_UPLOAD_TIME_INTERNAL = 432000000000;//12h to send requests
        /// <summary>
        /// Totals must exceed these values, not just reach them: 101 counts or 31 credits can
        /// trigger an upload once more than 5 s have passed since the last one.
        /// </summary>
        const decimal THRESHHOLD_COUNT = 100;
        const int THRESHHOLD_CREDIT = 30;

        internal const long MAX_UPLOAD_FAIL_RESET_TIME_INTERVAL = 432000000000 * 14;//168h reset LastUploadFailTime and UploadFailNumber
        internal const int MAX_UPLOAD_FAIL_RESET_NUMBER = 10;//reset LastUploadFailTime and UploadFailNumber
        internal const long MAX_SERVER_INTERNAL_ERROR_TIME_INTERVAL = 432000000000 * 14;//168h reset
        internal const long MAX_RETRY_CONNECTION_TIME_INTERVAL = 432000000000 * 2;//24h retry
        internal const long THRESHHOLD_RETRY_TIME = 18000000000;//30m retry
    
        /// <summary>
        /// Every timestamp starts at -1, meaning not stamped, and the fail count at 0. The arrays
        /// are created once here, so the getters always return the same objects that
        /// MeteredBillingService changes under the matching locks.
        /// </summary>
        private MeteredCountService() 
        {
            ServerInternalErrorLock=new object();
            UploadFailLock=new object();
            RetryTimeLock=new object();

            LastUploadFailTime=new long[1];
            LastServerInternalErrorTime=new long[1];
            LastRetryErrorTime = new long[1];

            UploadFailNumber=new int[1];
            RetryTime=new long[1];

            LastUploadFailTime[0] = -1;
            UploadFailNumber[0] = 0;
            LastServerInternalErrorTime[0] = -1;
            LastRetryErrorTime[0] = -1;
            RetryTime[0] = -1;

        }
        //counter
        private long[] LastUploadTime = new long[1];
        /// <summary>
        /// Pending totals since the last drain. LastUploadTime starts at 0, so the first sending
        /// increment sees an interval far over 12 h and uploads at once.
        /// </summary>
        private decimal[] ProcessCount = new decimal[1];
        private long[] ProcessCredit = new long[1];
        //for reset case

        public long[] LastUploadFailTime { get; private set; }
        public long[] LastServerInternalErrorTime { get; private set; }
        public int[] UploadFailNumber { get; private set; }
        public object ServerInternalErrorLock { get; private set; }
        public object UploadFailLock { get; private set; }
        public long[] LastRetryErrorTime { get; private set; }
        public object RetryErrorLock { get; private set; }
        public long[] RetryTime { get; private set; }
        public object RetryTimeLock { get; private set; }

        public static IMeteredCountService Instance
        {
            get{
                return instance;
            }
        }
       
        private long GetLastUploadTime()
        {
            long time = 0;
            lock (TimeLock)
            {
                time = LastUploadTime[0];
            }
            return time;
        }

        private void SetLastUploadTime(long time)
        {
            lock (TimeLock)
            {
                LastUploadTime[0] = time;
            }
        }

        public virtual void IncreaseCount(decimal count)
        {
            IncreaseCount(count, true);
        }
        public virtual void IncreaseCredit(long credit)
        {
            IncreaseCredit(credit, true);
        }
        /// <summary>
        /// Adds credit and, when isSend is true, starts an upload if more than 12 h have passed
        /// since the last one, or more than 5 s with a total above 30. Example: a total of 31 with
        /// the last upload 10 s ago starts a thread; a total of 31 with it 3 s ago does not. The
        /// upload time is stamped after the thread starts.
        /// </summary>
        public virtual void IncreaseCredit(long credit, bool isSend)
        {
            // In Evaluation this can run Setkey on the caller's thread through HandleRetry.
            if (MeteredBillingService.GetMeteredState() == MeteredState.Evaluation)
            {
                MeteredBillingService.Instance.HandleRetry();
            }

            long TmpCredit = 0;
            lock (CreditLock)
            {

                ProcessCredit[0] = ProcessCredit[0] + credit;
                TmpCredit = ProcessCredit[0];
            }

            if (isSend)
            {
                bool flag = false;
                long timeInterval = DateTime.Now.Ticks - this.GetLastUploadTime();
                if (timeInterval > MAX_UPLOAD_TIME_INTERNAL || (timeInterval > MIN_UPLOAD_TIME_INTERVAL && TmpCredit > THRESHHOLD_CREDIT))
                {
                    flag = true;
                }
                if (flag)
                {
                    Thread t = new Thread(MeteredBillingService.Instance.UploadCustomerData);
                    t.Start();
                    SetLastUploadTime(DateTime.Now.Ticks);
                }
			}

        }

        /// <summary>
        /// Same logic as IncreaseCredit, applied to the decimal count with a threshold of 100.
        /// </summary>
        public virtual void IncreaseCount(decimal count, bool isSend)
        {
            if (MeteredBillingService.GetMeteredState() == MeteredState.Evaluation)
            {
                MeteredBillingService.Instance.HandleRetry();
            }

            decimal TmpCount = 0;
            lock (CountLock)
            {
                ProcessCount[0] = ProcessCount[0] + count;
                TmpCount = ProcessCount[0];
            }

            if (isSend)
            {
                bool flag = false;
                long timeInterval = DateTime.Now.Ticks - this.GetLastUploadTime();
                if (timeInterval > MAX_UPLOAD_TIME_INTERNAL || (timeInterval > MIN_UPLOAD_TIME_INTERVAL && TmpCount > THRESHHOLD_COUNT))
                {
                    flag = true;
                }
                if (flag)
                {
                    Thread t = new Thread(MeteredBillingService.Instance.UploadCustomerData);
                    t.Start();
                    SetLastUploadTime(DateTime.Now.Ticks);
                }
			}

        }


        /// <summary>
        /// Reads and zeroes under CountLock in one step, so a concurrent increment lands either in
        /// the returned value or in the next one.
        /// </summary>
        public virtual decimal GetAndResetCount()
        {
            decimal processCount = 0;
            lock (CountLock)
            {
                processCount = ProcessCount[0];
                ProcessCount[0] = 0M;
            }
            return processCount;
        }

        /// <summary>
        /// Same read-and-zero for credit, under CreditLock.
        /// </summary>
        public virtual long GetAndResetCredit()
        {
            long processCredit = 0;
            lock (CreditLock)
            {
                processCredit = ProcessCredit[0];
                ProcessCredit[0] = 0;
            }
            return processCredit;
        }

    }
}
