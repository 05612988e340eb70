using System;

namespace DraneZo.Facades
{
    /// <summary>
    /// Represents a replacement strategy.
    /// </summary>
    public sealed class ReplaceTextStrategy
    {
        /// <summary>
        /// Actions for handling situations where a character set is not available for new pdf.
        /// </summary>
        public enum NoCharacterAction
        {
            ThrowException,
            UseStandardFont,
            ReplaceAnyway
        }

        /// <summary>
        /// Search and replace scopes.
        /// </summary>
        public enum Scope
        {
            ReplaceFirst,
            ReplaceAll
        }

        /// <summary>
        /// Defaults are UseStandardFont, no regular expression and ReplaceFirst, because
        /// ReplaceFirst is the first Scope member.
        /// </summary>
        private NoCharacterAction noCharacterAction = NoCharacterAction.UseStandardFont;
        private bool regularExpressionUsed;
        private Scope scope;
        private EventHandler sourceChanged;

        /// <summary>
        /// This adds a handler without a lock. It reads the list, builds a combined copy and swaps
        /// it in only if the field still holds the value read, otherwise it retries. A concurrent
        /// add or remove is therefore never lost.
        /// </summary>
        internal void AddChangedHandler(EventHandler eh)
        {
            while (true)
            {
                var originValue = this.sourceChanged;
                var newValue = (EventHandler)Delegate.Combine(originValue, eh);
                var result = System.Threading.Interlocked.CompareExchange(ref this.sourceChanged, newValue, originValue);
                if (ReferenceEquals(result, originValue))
                    break;
            }
        }

        internal void RemoveChangedHandler(EventHandler eh)
        {
            while (true)
            {
                var originValue = sourceChanged;
                // Delegate.Remove drops the last matching entry. Removing a handler that was never
                // added leaves the list unchanged, and removing the only handler leaves null.
                var newValue = (EventHandler)Delegate.Remove(originValue, eh);
                var result = System.Threading.Interlocked.CompareExchange(ref this.sourceChanged, newValue, originValue);
                if (ReferenceEquals(result, originValue))
                    break;
            }
        }

        /// <summary>
        /// If True, Facades are to use the search text as a regular expression pattern.
        /// </summary>
        public bool IsRegularExpressionUsed
        {
            get => regularExpressionUsed;
            set
            {
                regularExpressionUsed = value;
                // Listeners are notified on every assignment, even when the value is unchanged. ?.
                // reads the field once, so a concurrent removal cannot null it between the check
                // and the call.
                sourceChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// The behavior to implement when there is no character set for the new pdf.
        /// </summary>
        public NoCharacterAction NoCharacterBehavior
        {
            get => noCharacterAction;
            set
            {
                noCharacterAction = value;
                sourceChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// The scope in which to replace strings.
        /// </summary>
        public Scope ReplaceScope
        {
            get => scope;
            set
            {
                scope = value;
                sourceChanged?.Invoke(this, EventArgs.Empty);
            }
        }
    }
}
