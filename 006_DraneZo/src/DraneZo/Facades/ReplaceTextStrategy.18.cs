using System;

namespace DraneZo.Facades
{
    /// <summary>
    /// Describes the strategy how to replace text in a PDF document.
    /// </summary>
    public sealed class ReplaceTextStrategy
    {
        /// <summary>
        /// The scope for text replacement.
        /// </summary>
        public enum Scope
        {

            /// <summary>
            /// The scope is replacement of only the first encountered instance of the searched text.
            /// </summary>
            ReplaceFirst, 

            /// <summary>
            /// The scope is replacement of all instances of the searched text.
            /// </summary>
            ReplaceAll
        };

        /// <summary>
        /// The strategy in case when the font of the text being replaced does not contain a character
        /// that is being inserted into the text (for example, when replacing “abc” by “akc”, if the font does not contain “k”).
        /// </summary>
        public enum NoCharacterAction
        {
            ThrowException, 

            UseStandardFont, 

            ReplaceAnyway
        };

        /// <summary>
        /// Holds the state that the public properties expose. Every setter reports a change through
        /// the changed handler.
        /// </summary>
        private bool isRegularExpressionUsed;
        private EventHandler changed;
        private Scope replaceScope = Scope.ReplaceFirst;
        /// <summary>
        /// By default only the first match is replaced, and missing glyphs fall back to a standard
        /// font.
        /// </summary>
        private NoCharacterAction noCharacterBehavior = NoCharacterAction.UseStandardFont;

        /// <summary>
        /// Lock-free subscribe. CompareExchange only swaps if the field still holds the delegate
        /// that was read. Otherwise the loop retries with the newer value, so concurrent adds never
        /// drop a handler.
        /// </summary>
        internal void AddChangeHandler(EventHandler multicastDelegate)
        {
            EventHandler eventHandler = changed;
            EventHandler eventHandler2;
            do
            {
                eventHandler2 = eventHandler;
                EventHandler value = (EventHandler)Delegate.Combine(eventHandler2, multicastDelegate);
                eventHandler = System.Threading.Interlocked.CompareExchange(ref changed, value, eventHandler2);
            }
            while ((object)eventHandler != eventHandler2);
        }

        /// <summary>
        /// Lock-free unsubscribe, using the same retry rule as AddChangeHandler. Removing a handler
        /// that is not subscribed leaves the list unchanged.
        /// </summary>
        internal void RemoveChangeHandler(EventHandler multicastDelegate)
        {
            EventHandler eventHandler = changed;
            EventHandler eventHandler2;
            do
            {
                eventHandler2 = eventHandler;
                EventHandler value = (EventHandler)Delegate.Remove(eventHandler2, multicastDelegate);
                eventHandler = System.Threading.Interlocked.CompareExchange(ref changed, value, eventHandler2);
            }
            while ((object)eventHandler != eventHandler2);
        }

        /// <summary>
        /// Gets or sets a value indicating whether regular expressions are to be used on the text being replaced.
        /// </summary>
        public bool IsRegularExpressionUsed
        {
            get { return isRegularExpressionUsed; }
            set
            {
                isRegularExpressionUsed = value;
                // Listeners are notified on every assignment, even when the new value equals the
                // old one.
                changed?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Gets or sets the strategy in case when the font of the text being replaced does not contain a character
        /// that is being inserted into the text (for example, when replacing “abc” by “akc”, if the font does not contain “k”).
        /// </summary>
        public NoCharacterAction NoCharacterBehavior
        {
            get { return noCharacterBehavior; }
            set
            {
                noCharacterBehavior = value;
                changed?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Gets or sets the scope for text replacement.
        /// </summary>
        public Scope ReplaceScope
        {
            get { return replaceScope; }
            set
            {
                replaceScope = value;
                changed?.Invoke(this, EventArgs.Empty);
            }
        }
    }
}
