/*
 * Holds the options for a text replacement: whether the search text is a regular expression, what
 * to do when a replacement character is missing, and whether the first match or all matches are
 * replaced. Each setter stores its value and then raises a private change event. Code that
 * registers through AddChangedListener can therefore react to any option change. Defaults are
 * regex off, UseStandardFont and ReplaceFirst.
 */
using System;

namespace DraneZo.Facades
{
    public sealed class ReplaceTextStrategy
    {
        public enum NoCharacterAction
        {
            ThrowException,
            UseStandardFont,
            ReplaceAnyway,
        }
        public enum Scope
        {
            ReplaceFirst,
            ReplaceAll,
        }

        private bool _isRegularExpressionUsed;
        private EventHandler _changeHandler;

        public ReplaceTextStrategy()
        {
        }

        /// <summary>
        /// Adds the handler without a lock. It combines it with a snapshot of the delegate, then
        /// retries CompareExchange until no other thread replaced the delegate in between, so no
        /// concurrent addition is lost.
        /// </summary>
        internal void AddChangedListener(EventHandler handler)
        {
            EventHandler handler2 = _changeHandler;
            EventHandler handler3;
            do
            {
                handler3 = handler2;
                var handler4 = (EventHandler)Delegate.Combine(handler3, handler);
                handler2 = System.Threading.Interlocked.CompareExchange(ref _changeHandler, handler4, handler3);
            } while (handler2 != handler3);
        }

        /// <summary>
        /// Uses the same retry loop with Delegate.Remove. Removing a handler that is not registered
        /// leaves the invocation list as it was.
        /// </summary>
        internal void RemoveChangedListener(EventHandler handler)
        {
            EventHandler handler2 = _changeHandler;
            EventHandler handler3;
            do
            {
                handler3 = handler2;
                var handler4 = (EventHandler)Delegate.Remove(handler3, handler);
                handler2 = System.Threading.Interlocked.CompareExchange(ref _changeHandler, handler4, handler3);
            } while (handler2 != handler3);
        }

        public bool IsRegularExpressionUsed
        {
            get { return this._isRegularExpressionUsed; }
            // Listeners are notified on every set, even when the new value equals the old one.
            set
            {
                this._isRegularExpressionUsed = value;

                _changeHandler?.Invoke(this, EventArgs.Empty);
            }
        }

        private NoCharacterAction _noCharacter = NoCharacterAction.UseStandardFont;
        public NoCharacterAction NoCharacterBehavior
        {
            get { return this._noCharacter; }
            set
            {
                this._noCharacter = value;

                _changeHandler?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// This field has no initializer, so it starts at ReplaceFirst, the first member of Scope.
        /// </summary>
        private Scope _scope;
        public Scope ReplaceScope
        {
            get { return this._scope; }
            set
            {
                this._scope = value;
                _changeHandler?.Invoke(this, EventArgs.Empty);
            }
        }
    }
}
