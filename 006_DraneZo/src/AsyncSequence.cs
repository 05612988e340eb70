using System.Collections;
using System.Collections.Generic;

internal sealed partial class AsyncSequence<T0> : IEnumerable<T0>, IEnumerable
{
    /// <summary>
    /// Represents the enumerator of the produced results.
    /// </summary>
    private sealed partial class AsyncSequenceEnumerator<T1> : IEnumerator<T1>
    {
        private readonly nhq producer;

        /// <summary>
        /// Moves the iterator to the next value, if present.
        /// </summary>
        /// <returns>A value indicating if there is a result.</returns>
        public bool MoveNext()
        {
            // Once the producer has completed, the enumerator stays at the end.
            if (producer.IsCompleted)
                return false;

            if (producer.dkxd())
                producer.dkxa();
            else
                producer.dkwy();

            // A failure recorded by the producer surfaces on the call that completed it.
            if (producer.IsCompleted && producer.dkww() != null)
                throw producer.dkww();

            // The step that completes the producer yields no value.
            return !producer.IsCompleted;
        }
    }
}
