using System;

namespace DraneZo.Facades
{
    /// <summary>
    /// Represents strategy or configuration of the text replacement.
    /// </summary>
    public sealed class ReplaceTextStrategy
    {
        private bool isRegularExpressionUsed;

        /// <summary>
        /// Raised by every setter after the new value is stored, so listeners read the updated
        /// state. It fires even when the value is unchanged.
        /// </summary>
        private EventHandler Changed;

        private Scope replaceScope;

        /// <summary>
        /// Defaults are UseStandardFont, no regular expression, and ReplaceFirst, which is the zero
        /// value of Scope.
        /// </summary>
        private NoCharacterAction noCharacterAction =NoCharacterAction.UseStandardFont;

        /// <summary>
        /// Options that determine what to do during replacement text which can not be represented by current font.
        /// </summary>
        public enum NoCharacterAction
        {
            /// <summary>
            /// Throws the exception. Source text stay unmodified. If you want to perform forced replacement then use <see cref="F:DraneZo.Facades.ReplaceTextStrategy.NoCharacterAction.ReplaceAnyway" /> parameter.
            /// </summary>
            ThrowException,
            /// <summary>
            /// Changes font to standard Helvetica. Hard to predict result.
            /// </summary>
            UseStandardFont,
            /// <summary>
            /// Replaces text even the single character can not be represented by font. Use it only if you are sure that text does not contain non-convertable characters or you can accept potential missed characters.
            /// </summary>
            ReplaceAnyway
        }

        /// <summary>
        /// Defined the replacement scope.
        /// </summary>
        public enum Scope
        {
            /// <summary>
            /// Replace only first enter of text
            /// </summary>
            ReplaceFirst,
            /// <summary>
            /// Replace all enters of source text.
            /// </summary>
            ReplaceAll
        }

        /// <summary>Gets the IsRegularExpressionUsed</summary>
        /// <value>Whether regular expression uses.</value>
        public bool IsRegularExpressionUsed
        {
            get
            {
                return isRegularExpressionUsed;
            }
            set
            {
                isRegularExpressionUsed = value;
                // The null-conditional call reads Changed once, so a handler removed on another
                // thread cannot cause a null invocation here.
                Changed?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>Gets the NoCharacterBehavior</summary>
        /// <value>The NoCharacterBehavior.</value>
        public NoCharacterAction NoCharacterBehavior
        {
            get
            {
                return noCharacterAction;
            }
            set
            {
                noCharacterAction = value;
                Changed?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Defines the scope of replacement. May be all (<see cref="F:DraneZo.Facades.ReplaceTextStrategy.Scope.ReplaceAll" />) or only first enter of search string (<see cref="F:DraneZo.Facades.ReplaceTextStrategy.Scope.ReplaceFirst" />).
        /// </summary>
        public Scope ReplaceScope
        {
            get
            {
                return replaceScope;
            }
            set
            {
                replaceScope = value;
                Changed?.Invoke(this, EventArgs.Empty);
            }
        }
        /// <summary>
        /// Lock-free subscription. The combined delegate is published only if Changed still holds
        /// the snapshot it was built from. Otherwise the loop retries with the newer list, so
        /// concurrent adds and removes are not lost. Adding the same handler twice subscribes it
        /// twice.
        /// </summary>
        internal void AddChangeHandler(EventHandler handler)
         {
             EventHandler eventHandler = Changed;
             EventHandler eventHandler2;
             do
             {
                 eventHandler2 = eventHandler;
                 EventHandler value = (EventHandler)System.Delegate.Combine((System.Delegate)eventHandler2, (System.Delegate)handler);
                 eventHandler = System.Threading.Interlocked.CompareExchange(ref Changed, value, eventHandler2);
             }
             while ((object)eventHandler != eventHandler2);
         }
 
         /// <summary>
         /// Uses the same retry loop as AddChangeHandler. Delegate.Remove drops only the last
         /// occurrence of the handler, and removing one that was never added leaves the list
         /// unchanged.
         /// </summary>
         internal void RemoveChangeHandler(EventHandler handler)
         {
             EventHandler eventHandler = Changed;
             EventHandler eventHandler2;
             do
             {
                 eventHandler2 = eventHandler;
                 EventHandler value = (EventHandler)System.Delegate.Remove((System.Delegate)eventHandler2, (System.Delegate)handler);
                 eventHandler = System.Threading.Interlocked.CompareExchange(ref Changed, value, eventHandler2);
             }
             while ((object)eventHandler != eventHandler2);
         }
    }
}
