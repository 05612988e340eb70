/// <summary>
/// Adapts a ResourceSetBase into a plain IEnumerable by wrapping the AsyncResult from its
/// GetSecondary call in an enumerator. Each MoveNext drives that result forward one step through
/// one of two calls, then reports whether it has completed.
/// </summary>
internal sealed class AsyncEnumerable<T> : System.Collections.Generic.IEnumerable<T>, System.Collections.IEnumerable {
    private readonly ResourceSetBase source;
    public AsyncEnumerable(ResourceSetBase source) {
        this.source = source;
    }
    public System.Collections.Generic.IEnumerator<T> GetEnumerator() {
        // GetSecondary is called on every GetEnumerator call, so each foreach loop works on
        // whatever result that call returns at that time.
        return new AsyncEnumerator(source.GetSecondary());
    }
    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
        return GetEnumerator();
    }
    private sealed class AsyncEnumerator : System.Collections.Generic.IEnumerator<T>, System.IDisposable, System.Collections.IEnumerator {
        private readonly AsyncResult result;
        public AsyncEnumerator(AsyncResult result) {
            this.result = result;
        }
        public bool MoveNext() {
            if (result.IsCompleted) {
                return false;
            }
            if (result.bwya()) {
                result.bwxx();
            } else {
                result.bwxv();
            }
            // A stored exception is rethrown only once the result has completed, so a failure ends
            // the loop with an exception instead of a quiet false.
            if (result.IsCompleted && result.bwxt() != null) {
                throw result.bwxt();
            }
            return !result.IsCompleted;
        }
        public void Reset() {
        }
        public T Current {
            get {
                return (T)result.bwxy();
            }
        }
        object System.Collections.IEnumerator.Current {
            get {
                return Current;
            }
        }
        public void Dispose() {
        }
    }
}
