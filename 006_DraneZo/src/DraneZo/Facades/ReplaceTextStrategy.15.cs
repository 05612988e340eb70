using System;

namespace DraneZo.Facades
{
    /// <summary>
    /// Strategy for replacing text
    /// </summary>
    public sealed class ReplaceTextStrategy
    {
        /// <summary>
        /// Raised after any of the three options is set. The sender is this strategy and the
        /// arguments are empty.
        /// </summary>
        private EventHandler _strategyChangedHandler;
        private bool _regularExpressionUsed;
        /// <summary>
        /// Missing characters fall back to a standard font unless told otherwise. The scope
        /// defaults to ReplaceFirst, the first enum member.
        /// </summary>
        private NoCharacterAction _noCharacterBehavior = NoCharacterAction.UseStandardFont;
        private Scope _replaceScope;

        /// <summary>
        /// Actions if character not is the embedded font
        /// </summary>
        public enum NoCharacterAction
        {
            /// <summary>
            /// Throw exception if no character
            /// </summary>
            ThrowException,

            /// <summary>
            /// Use standard font
            /// </summary>
            UseStandardFont,

            /// <summary>
            /// Replace newly handled text only
            /// </summary>
            ReplaceAnyway
        }

        /// <summary>
        /// Strategy options for replace scope
        /// </summary>
        public enum Scope
        {
            /// <summary>
            /// Replace only first occurrence on page
            /// </summary>
            ReplaceFirst,
            /// <summary>
            /// Replace all occurrences on page
            /// </summary>
            ReplaceAll
        }

        /// <summary>
        /// Adds a handler without locking. It combines onto a snapshot and swaps the result in only
        /// if no other thread changed the field meanwhile; otherwise it retries with the newer
        /// value.
        /// </summary>
        internal void AddChangeHandler(EventHandler value)
        {
            EventHandler current = _strategyChangedHandler;
            while (true)
            {
                var lastHandler = current;
                var newHandler = (EventHandler)System.Delegate.Combine(lastHandler, value);
                current = System.Threading.Interlocked.CompareExchange(ref _strategyChangedHandler, newHandler, lastHandler);
                if (current == lastHandler)
                    break;
            }
        }

        internal void RemoveChangeHandler(EventHandler value)
        {
            EventHandler current = _strategyChangedHandler;
            while (true)
            {
                var lastHandler = current;
                // Removing a handler that was never added leaves the list unchanged.
                var newHandler = (EventHandler)System.Delegate.Remove(lastHandler, value);
                current = System.Threading.Interlocked.CompareExchange(ref _strategyChangedHandler, newHandler, lastHandler);
                if (current == lastHandler)
                    break;
            }
        }

        /// <summary>
        /// Get or set value if regular expression uses
        /// </summary>
        public bool IsRegularExpressionUsed
        {
            get { return _regularExpressionUsed; }
            set
            {
                _regularExpressionUsed = value;
                // Handlers run on every set, even when the value does not change.
                _strategyChangedHandler?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Gets or sets behavior of strategy if character not found and updates document structure
        /// </summary>
        public NoCharacterAction NoCharacterBehavior
        {
            get { return _noCharacterBehavior; }
            set
            {
                _noCharacterBehavior = value;
                _strategyChangedHandler?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Gets or sets value for scope of text replacement. This options allowes to overide text only in first or in all locations
        /// </summary>
        public Scope ReplaceScope
        {
            get { return _replaceScope; }
            set
            {
                _replaceScope = value;
                _strategyChangedHandler?.Invoke(this, EventArgs.Empty);
            }
        }
    }
}
