namespace DraneZo.Facades
{
    /// <summary>
    /// Contains options of text replacing functionality such as handling missing characters, regular expression support, and so on.
    /// </summary>
    public sealed class ReplaceTextStrategy
    {
        #region Nested Types

        /// <summary>
        /// Provides an action to perform when writing character that is missing from the current font.
        /// </summary>
        public enum NoCharacterAction
        {
            /// <summary>
            /// Exception is thrown if character to be written isn't available in the current font.
            /// </summary>
            ThrowException,

            /// <summary>
            /// The engine tries to find the character to be written in one of standard 14 fonts.
            /// </summary>
            UseStandardFont,

            /// <summary>
            /// The engine doesn't take care about the difference between desired font and text to be written.
            /// </summary>
            ReplaceAnyway
        }

        /// <summary>
        /// Provides a scope of replacement made by ReplaceText functions.
        /// </summary>
        public enum Scope
        {
            /// <summary>
            /// Only the first fit text will be replaced
            /// </summary>
            ReplaceFirst,

            /// <summary>
            /// All fit text will be replaced
            /// </summary>
            ReplaceAll
        }

        #endregion Nested Types

        #region Events

        /// <summary>
        /// Lock-free add: Delegate.Combine builds a new delegate, and CompareExchange stores it
        /// only if handler still equals the snapshot. If another thread changed handler meanwhile,
        /// the loop retries with the fresh value so neither change is lost.
        /// </summary>
        internal void AddChangedHandler(System.EventHandler eh)
        {
            System.EventHandler oldHandler = handler;
            System.EventHandler assumed;

            do
            {
                assumed = oldHandler;
                System.EventHandler newHandler = (System.EventHandler)System.Delegate.Combine(assumed, eh);
                oldHandler = System.Threading.Interlocked.CompareExchange(ref handler, newHandler, assumed);
            } while (oldHandler != assumed);
        }

        /// <summary>
        /// Mirrors AddChangedHandler. Delegate.Remove leaves the list unchanged when eh is absent
        /// and yields null once the last handler is removed.
        /// </summary>
        internal void RemoveChangedHandler(System.EventHandler eh)
        {
            System.EventHandler oldHandler = handler;
            System.EventHandler assumed;

            do
            {
                assumed = oldHandler;
                System.EventHandler newHandler = (System.EventHandler)System.Delegate.Remove(assumed, eh);
                oldHandler = System.Threading.Interlocked.CompareExchange(ref handler, newHandler, assumed);
            } while (oldHandler != assumed);
        }

        #endregion Events

        private bool _isRegularExpressionUsed;
        private System.EventHandler handler;
        /// <summary>
        /// The default is UseStandardFont, not the first enum member ThrowException. replaceScope
        /// starts at ReplaceFirst and _isRegularExpressionUsed starts false.
        /// </summary>
        private NoCharacterAction _noCharacterAction = NoCharacterAction.UseStandardFont;
        private Scope replaceScope;

        /// <summary>
        /// Determines whether the old text is a regular expression.
        /// </summary>
        /// <value>true if the old text should be treated as a regular expression; false if the old text is a normal string.</value>
        public bool IsRegularExpressionUsed
        {
            get
            {
                return _isRegularExpressionUsed;
            }
            set
            {
                // Listeners are notified on every assignment, even when the new value equals the
                // old one.
                _isRegularExpressionUsed = value;

                handler?.Invoke(this, System.EventArgs.Empty);
            }
        }

        /// <summary>
        /// Provides an action to perform when writing character that is missing from the current font.
        /// </summary>
        public NoCharacterAction NoCharacterBehavior
        {
            get
            {
                return _noCharacterAction;
            }
            set
            {
                // Same notify-on-every-set rule as IsRegularExpressionUsed.
                _noCharacterAction = value;

                handler?.Invoke(this, System.EventArgs.Empty);
            }
        }

        /// <summary>
        /// Gets or sets a scope of replacement made by ReplaceText functions.
        /// </summary>
        public Scope ReplaceScope
        {
            get
            {
                return replaceScope;
            }
            set
            {
                // Same notify-on-every-set rule as IsRegularExpressionUsed.
                replaceScope = value;

                handler?.Invoke(this, System.EventArgs.Empty);
            }
        }
    }
}
