/*
 * Holds three text-replacement options and notifies an internal changed callback after every
 * setter runs, even when the new value equals the old one. Code that has subscribed through
 * AddChangedHandler therefore sees each change at the time it is made.
 */
using System;
using System.Threading;

namespace DraneZo.Facades
{
    public sealed class ReplaceTextStrategy
    {
        private bool isRegularExpressionUsed;
        private EventHandler changed;
        private ReplaceTextStrategy.Scope replaceScope;
        /// <summary>
        /// The other two fields keep their zero defaults: ReplaceScope starts as ReplaceFirst and
        /// regular expressions are off.
        /// </summary>
        private ReplaceTextStrategy.NoCharacterAction noCharacterBehavior = ReplaceTextStrategy.NoCharacterAction.UseStandardFont;

        public ReplaceTextStrategy()
        {
        }

        /// <summary>
        /// A lock-free compare-exchange loop. If another thread replaced the delegate between the
        /// read and the swap, CompareExchange returns that newer value and the combine is retried
        /// on it, so no concurrent add or remove is lost.
        /// </summary>
        internal void AddChangedHandler(EventHandler handler)
        {
            EventHandler current = changed;
            EventHandler original;
            do
            {
                original = current;
                EventHandler combined = (EventHandler)Delegate.Combine(original, handler);
                current = Interlocked.CompareExchange(ref changed, combined, original);
            }
            while (current != original);
        }

        internal void RemoveChangedHandler(EventHandler handler)
        {
            EventHandler current = changed;
            EventHandler original;
            do
            {
                original = current;
                EventHandler remaining = (EventHandler)Delegate.Remove(original, handler);
                current = Interlocked.CompareExchange(ref changed, remaining, original);
            }
            while (current != original);
        }

        public bool IsRegularExpressionUsed
        {
            get { return isRegularExpressionUsed; }
            set
            {
                isRegularExpressionUsed = value;
                // The null-conditional invoke reads the field once, so a handler removed at the
                // same moment does not cause a null dereference.
                changed?.Invoke(this, EventArgs.Empty);
            }
        }

        public ReplaceTextStrategy.NoCharacterAction NoCharacterBehavior
        {
            get { return noCharacterBehavior; }
            set
            {
                noCharacterBehavior = value;
                changed?.Invoke(this, EventArgs.Empty);
            }
        }

        public ReplaceTextStrategy.Scope ReplaceScope
        {
            get { return replaceScope; }
            set
            {
                replaceScope = value;
                changed?.Invoke(this, EventArgs.Empty);
            }
        }

        public enum NoCharacterAction
        {
            ThrowException = 0,
            UseStandardFont = 1,
            ReplaceAnyway = 2,
        }

        public enum Scope
        {
            ReplaceFirst = 0,
            ReplaceAll = 1,
        }
    }
}
