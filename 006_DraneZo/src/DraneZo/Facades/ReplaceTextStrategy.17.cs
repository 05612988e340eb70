using System;
using DraneZo;
namespace DraneZo.Facades
{
    /// <summary>
    /// Represents text replacement behaviors and actions.
    /// </summary>
    public sealed class ReplaceTextStrategy
    {
        #region Event Handling

        /// <summary>
        /// Lock-free add. CompareExchange stores the combined delegate only if the field still
        /// holds the value read. Otherwise the loop retries with the new value, so handlers added
        /// at the same time are not lost.
        /// </summary>
        internal void AddChangeHandler(System.EventHandler handler)
        {
            System.EventHandler current = this.eventHandler;
            System.EventHandler previous;
            do
            {
                previous = current;
                System.EventHandler combined = (System.EventHandler)System.Delegate.Combine(previous, handler);
                current = System.Threading.Interlocked.CompareExchange(ref this.eventHandler, combined, previous);
            }
            while (current != previous);
        }

        /// <summary>
        /// Same retry loop for removal. Removing a handler that was never added leaves the
        /// invocation list unchanged.
        /// </summary>
        internal void RemoveChangeHandler(System.EventHandler handler)
        {
            System.EventHandler current = this.eventHandler;
            System.EventHandler previous;
            do
            {
                previous = current;
                System.EventHandler remaining = (System.EventHandler)System.Delegate.Remove(previous, handler);
                current = System.Threading.Interlocked.CompareExchange(ref this.eventHandler, remaining, previous);
            }
            while (current != previous);
        }

        #endregion //End Event Handling

        #region Enumarations
        /// <summary>
        /// This enumaration describes actions to be performed if <see cref="TextFragment"/> doesn't contain character to be replaced.
        /// </summary>
        public enum NoCharacterAction
        {
            /// <summary>
            /// ReplaceText operation will throw an exception.
            /// </summary>
            ThrowException,
            /// <summary>
            /// ReplaceText operation will use TextState.Font and attempt to replace character with standard font.
            /// </summary>
            UseStandardFont,
            /// <summary>
            /// ReplaceText operation will not check the existence of a character in the TextFragment, replacing anyway.
            /// </summary>
            ReplaceAnyway
        }

        /// <summary>
        /// This enumaration describes the replacement action.
        /// </summary>
        public enum Scope
        {
            /// <summary>
            /// Only first occurrence of textToReplace will be changed to Text parameter value.
            /// <example>ReplaceText("my text", "Replacement") affects only the first occurence of "my text" string in document.
            /// </example>
            /// </summary>
            ReplaceFirst,

            /// <summary>
            /// All the occurrences of textToReplace will be changed to Text parameter value.
            /// <example>ReplaceText("my text", "Replacement") affects all the "my text" occurrences in the document.
            /// </example>
            /// </summary>
            ReplaceAll
        }
        #endregion //End Enumarations Section

        #region Non-public members
        private bool isRegEx;
        /// <summary>
        /// Defaults are: no regular expression, UseStandardFont, and ReplaceFirst, which is the
        /// zero value of Scope.
        /// </summary>
        private NoCharacterAction noCharAction = NoCharacterAction.UseStandardFont;
        private System.EventHandler eventHandler;
        private Scope scope;
        #endregion //End Non-Public Section

        #region Constructors
        /// <summary>
        /// Creates an instance of ReplaceTextStrategy.
        /// </summary>
        public ReplaceTextStrategy()
        {
        }
        #endregion //End Constructors Section

        #region Properties
        /// <summary>
        /// Defines whether textToReplace passed to ReplaceText methods should be treated as Regular Expression.
        /// </summary>
        public bool IsRegularExpressionUsed
        {
            get
            {
                return this.isRegEx;
            }
            set
            {
                this.isRegEx = value;
                // Listeners are notified after the field is updated, so they see the new value.
                // The event is raised on every set, even when the value is unchanged.
                this.eventHandler?.Invoke(this, EventArgs.Empty);
            }
        }


        /// <summary>
        /// Actions to be performed if the text fragment does not contain character to be replaced.
        /// </summary>
        public NoCharacterAction NoCharacterBehavior
        {
            get
            {
                return this.noCharAction;
            }
            set
            {
                this.noCharAction = value;
                this.eventHandler?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Scope of text replacement. Either replace the first instance of string you search or all instances.
        /// </summary>
        public Scope ReplaceScope
        {
            get
            {
                return this.scope;
            }

            set
            {
                this.scope = value;
                this.eventHandler?.Invoke(this, EventArgs.Empty);
            }
        }
        #endregion //End Properties Section
    }
}
