using System;

namespace DraneZo.Facades
{
    /// <summary>
    /// Represents strategy for replacing text.
    /// </summary>
    public sealed class ReplaceTextStrategy
    {
        /// <summary>
        /// The behavior when characters are not in font dictionary.
        /// </summary>
        public enum NoCharacterAction
        {
            /// <summary>
            /// Throw exception when there is no such character in current font.
            /// </summary>
            ThrowException,

            /// <summary>
            /// Replace no character with standard supported font.
            /// </summary>
            UseStandardFont,

            /// <summary>
            /// Replace no character cases with the last 
            /// used font (may be not correct the encoding for showing).
            /// </summary>
            ReplaceAnyway,
        }

        /// <summary>
        /// Contains replace settings.
        /// </summary>
        public enum Scope
        {
            /// <summary>
            /// Replace only first encountered text.
            /// </summary>
            ReplaceFirst,

            /// <summary>
            /// Replace all encountered texts.
            /// </summary>
            ReplaceAll,
        }

        private bool _isRegularExpressionUsed;
        /// <summary>
        /// Defaults are: no regular expressions, UseStandardFont for missing characters, and
        /// ReplaceFirst, the zero value of Scope.
        /// </summary>
        private NoCharacterAction _noCharacterBehavior = NoCharacterAction.UseStandardFont;
        private Scope _scope;
        private EventHandler _eventHandler;

        /// <summary>
        /// Gets or sets a value indicating whether [use regex].
        /// </summary>
        /// <value><c>true</c> if [use regex]; otherwise, <c>false</c>.</value>
        public bool IsRegularExpressionUsed
        {
            get { return _isRegularExpressionUsed; }
            set
            {
                _isRegularExpressionUsed = value;
                // Every setter notifies listeners, even when the new value equals the old one.
                _eventHandler?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Gets or sets the no character replacement behaviour.
        /// </summary>
        /// <value>The behavior.</value>
        public NoCharacterAction NoCharacterBehavior
        {
            get { return _noCharacterBehavior; }
            set
            {
                _noCharacterBehavior = value;
                _eventHandler?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Gets or sets the current replace behavior.
        /// </summary>
        /// <value>The behavior.</value>
        public Scope ReplaceScope
        {
            get { return _scope; }
            set
            {
                _scope = value;
                _eventHandler?.Invoke(this, EventArgs.Empty);
            }
        }

        internal void AddChangedHandler(EventHandler onChangeEventHandler)
        {
            // This is a lock-free add. If another thread changes _eventHandler between the read
            // and the swap, CompareExchange returns the other value and the loop retries, so no
            // concurrent registration is lost.
            EventHandler exchangeValue = _eventHandler;
            EventHandler compareValue;
            do
            {
                compareValue = exchangeValue;
                EventHandler newValue = (EventHandler) Delegate.Combine(compareValue, onChangeEventHandler);
                exchangeValue =
                    System.Threading.Interlocked.CompareExchange(ref _eventHandler, newValue, compareValue);
            } while (exchangeValue != compareValue);
        }

        internal void RemoveChangedHandler(EventHandler onChangeEventHandler)
        {
            EventHandler exchangeValue = _eventHandler;
            EventHandler compareValue;
            do
            {
                compareValue = exchangeValue;
                // Delegate.Remove drops the last matching occurrence and leaves the chain
                // unchanged when the handler is absent. Removing the only handler yields null,
                // which the ?.Invoke calls in the setters tolerate.
                EventHandler newValue = (EventHandler) Delegate.Remove(compareValue, onChangeEventHandler);
                exchangeValue =
                    System.Threading.Interlocked.CompareExchange(ref _eventHandler, newValue, compareValue);
            } while (exchangeValue != compareValue);
        }
    }
}
