using System.Collections.Generic;

namespace DraneZo.Comparison
{
    /// <summary>
    /// Provides editing pages and reordering of insert/delete operations.
    /// </summary>
    internal sealed class RecursiveDiffOrderer : IDiffReporter
    {
        private readonly OrderedEditApplier orderedEditApplier;
        private readonly PendingChangeTracker pendingChangeTracker = new PendingChangeTracker();

        /// <summary>
        /// Initializes a new instance of the <see cref="RecursiveDiffOrderer"/> class.
        /// </summary>
        /// <param name="order">The order specifies whether to process deleted/inserted pages at first.</param>
        public RecursiveDiffOrderer(EditOperationsOrder order)
        {
            orderedEditApplier = new OrderedEditApplier(order);
        }

        /// <summary>
        /// Provides editing pages and reordering of insert/delete operations.
        /// </summary>
        /// <param name="operations">A list of operations.</param>
        public void __n5fe42d769fdecc2b233af249(List<DiffOperation> operations)
        {
            // This runs before the tracker, so the tracker examines the list after this pass's
            // reordering.
            orderedEditApplier.__n5fe42d769fdecc2b233af249(operations);
            pendingChangeTracker.__n5fe42d769fdecc2b233af249(operations);

            // Another pass runs only while fjgb returns true; each pass is a nested call on the
            // same list, adding a stack frame.
            if (pendingChangeTracker.fjgb())
            {
                __n5fe42d769fdecc2b233af249(operations);
            }
        }
    }
}
