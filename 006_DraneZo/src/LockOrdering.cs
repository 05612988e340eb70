/// <summary>
/// Holds two locks that two methods take in opposite orders; the first method pauses one second
/// while holding firstLock.
/// </summary>
internal static class LockOrdering
{
    private sealed class LockPair
    {
        public object firstLock;
        public object secondLock;

        internal void LockFirstThenSecond()
        {
            lock (firstLock)
            {
                System.Threading.Thread.Sleep(System.TimeSpan.FromSeconds(1));
                lock (secondLock)
                {
                    return;
                }
            }
        }

        /// <summary>
        /// When this runs at the same time as LockFirstThenSecond on the same pair, each thread can
        /// hold one lock while waiting for the other.
        /// </summary>
        internal void LockSecondThenFirst()
        {
            lock (secondLock)
            {
                lock (firstLock)
                {
                    return;
                }
            }
        }
    }
}
