using System;
using System.Threading;


namespace GalnoRas.Merger
{
    sealed class UsageTracker {
        decimal[]
            amounts = new decimal[1];
        long[] counts = new long[1], lastRefreshTicks = new long[1];

        internal long[]
            minimums = new long[1];
        internal int[]
            hits = new int[1];
        internal readonly object
            minimumsLock = new object();
        internal long[]
            maximums = new long[1];
        internal readonly object
            maximumsLock = new object();
        
        readonly object
            countsLock = new object(), amountsLock = new object(),
            lastRefreshLock = new object();

        static readonly UsageTracker instance = new UsageTracker();
        private const decimal AmountThreshold = 100M;
        private UsageTracker() {
            this.minimums[0] = -1;
            this.hits[0] = 0;
            this.maximums[0] = -1;
        }
        public static UsageTracker GetInstance() {
            return UsageTracker.instance;
        }

        private long GetLastRefreshTicks() {
            long ret = 0;
            lock (this.lastRefreshLock) { ret = lastRefreshTicks[0]; }
            return ret;
        }
        private void SetLastRefreshTicks(long value) {
            lock (this.lastRefreshLock) { lastRefreshTicks[0] = value; }
        }
        internal void AddAmount(double value) {
            this.AddAmount((decimal)value, true);
        }
        internal void AddCount(long value)
        {
            this.AddCount(value, true);
        }
        internal void AddCount(long value, bool callReminder)
        {
            if ((int)LicenseChecker.GetStatus() == 0) return;
            long currentValue = 0;
            lock (this.countsLock)
            {
                this.counts[0] = this.counts[0] + value;
                currentValue = this.counts[0];
            }
     
            if (callReminder)
            {
                bool isTimeToStartThread = false;
                long currentInterval = DateTime.Now.Ticks - this.GetLastRefreshTicks();
                if (currentInterval > (12 * 3600 * 10000000L) ||
                    currentInterval > 5000000 * 10L && currentValue > 30) {
                    isTimeToStartThread = true;
                }

                if (isTimeToStartThread) {
                    Thread thread = new Thread(new ThreadStart(LicenseChecker.GetInstance().Refresh));
                    thread.Start();
                    this.SetLastRefreshTicks(DateTime.Now.Ticks);
                }            
            }
        }

        internal void AddAmount(decimal value, bool callReminder)
        {
            if ((int)LicenseChecker.GetStatus() == 0) return;
            decimal currentValue = 0.0M;
            lock (this.amountsLock)
            {
                amounts[0] = amounts[0] + value;
                currentValue = amounts[0];
            }
            
            if (callReminder)
            {
                bool isTimeToStartThread = false;
                long currentInterval = DateTime.Now.Ticks - this.GetLastRefreshTicks();
                if (currentInterval > (12 * 3600 * 10000000L) ||
                    currentInterval > 5000000 * 10L && currentValue > AmountThreshold)
                {
                    isTimeToStartThread = true;
                }
                if (isTimeToStartThread) {
                    Thread thread = new Thread(new ThreadStart(LicenseChecker.GetInstance().Refresh));
                    thread.Start();
                    this.SetLastRefreshTicks(DateTime.Now.Ticks);
                }
            }
        }

        internal decimal TakeAmount() {
            decimal ret = 0.0M;
            lock (this.amountsLock)
            {
                ret = this.amounts[0];
                this.amounts[0] = 0.0M;
            }
            return ret;
        }
        internal long TakeCount() {

            long ret = 0;
            lock (this.countsLock)
            {
                ret = counts[0];
                this.counts[0] = 0;
            }
            return ret;
        }
    }
}
