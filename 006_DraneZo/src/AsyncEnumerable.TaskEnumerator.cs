/*
 * Adapts an AsyncStepper to IEnumerator, running one step per MoveNext: a pending continuation if
 * there is one, otherwise an Advance. MoveNext returns true while the operation is still
 * incomplete.
 */
using System;
using System.Collections;
using System.Collections.Generic;

internal sealed partial class AsyncEnumerable<T0> : IEnumerable<T0>, IEnumerable {
    private sealed partial class TaskEnumerator<T1> : IEnumerator<T1>, IEnumerator, IDisposable {
        private readonly AsyncStepper operation;
        public bool MoveNext()  {
            if (this.operation.IsCompleted)
            {
                return false;
            }
            if (this.operation.HasContinuation())
            {
                operation.RunContinuation();
            }
            else
            {
                this.operation.Advance();
            }
            // A failure recorded by the step that completes the operation is rethrown instead of
            // quietly ending enumeration.
            if (this.operation.IsCompleted && this.operation.GetException() != null)
            {
                throw this.operation.GetException();
            }
            return !this.operation.IsCompleted;
        }
    }
}
