/*
 * Holds three text-replacement settings (whether the pattern is a regular expression, what to do
 * when the font lacks a character, and first-versus-all scope) and notifies subscribers whenever
 * any of them is set. Handlers are added and removed through compare-and-swap loops on one
 * delegate field. Each setter stores the new value before raising the event, so handlers see the
 * updated setting, and it raises the event even when the value is unchanged.
 */
using System;
using System.Threading;

namespace DraneZo.Facades
{
    /// <summary>
    /// Represents strategy of replacing a peculiar text among others
    /// </summary>
    public sealed class ReplaceTextStrategy
    {
        /// <summary>
        /// Defaults are a plain-text pattern and UseStandardFont; scope starts at ReplaceFirst, the
        /// enum's zero value.
        /// </summary>
        private bool isRegularExpressionUsed = false;
        private EventHandler patternChangedHandler;
        private Scope scope;
        private NoCharacterAction behavior = NoCharacterAction.UseStandardFont;

        internal void AddChangeHandler(EventHandler pHandler)
        {
            // Combines the handler into a snapshot and publishes it with CompareExchange. If
            // another thread changed the field in the meantime, the returned value differs from
            // the snapshot, and the loop retries with that fresh value so no concurrent change is
            // lost.
            EventHandler handler = patternChangedHandler;
            EventHandler tempHandler;
            do
            {
                tempHandler = handler;
                EventHandler combinedHandler = (EventHandler)Delegate.Combine(tempHandler, pHandler);
                handler = Interlocked.CompareExchange(ref patternChangedHandler, combinedHandler, tempHandler);
            }
            while (handler != tempHandler);
        }

        internal void RemoveChangeHandler(EventHandler pHandler)
        {
            EventHandler handler = patternChangedHandler;
            EventHandler tempHandler;
            do
            {
                tempHandler = handler;
                // Delegate.Remove yields null once the last handler is gone, which the setters
                // read as no subscribers.
                EventHandler combinedHandler = (EventHandler)Delegate.Remove(tempHandler, pHandler);
                handler = Interlocked.CompareExchange(ref patternChangedHandler, combinedHandler, tempHandler);
            }
            while (handler != tempHandler);
        }

        /// <summary>
        /// Specifies whether pattern of replacing is just a text or a regular expression
        /// </summary>
        public bool IsRegularExpressionUsed
        {
            get { return isRegularExpressionUsed; }
            set
            {
                isRegularExpressionUsed = value;
                // Reading the field once into a local keeps it from turning null between the check
                // and the call.
                EventHandler handler = patternChangedHandler;
                if (handler != null)
                {
                    handler(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Specifies behaviour in case of absence of peculiar character in subsituted font
        /// </summary>
        public NoCharacterAction NoCharacterBehavior
        {
            get { return behavior; }
            set
            {
                behavior = value;
                EventHandler handler = patternChangedHandler;
                if (handler != null)
                {
                    handler(this, EventArgs.Empty);
                }
            }
        }

        public Scope ReplaceScope
        {
            get { return scope; }
            set
            {
                scope = value;
                EventHandler handler = patternChangedHandler;
                if (handler != null)
                {
                    handler(this, EventArgs.Empty);
                }
            }
        }

        public enum NoCharacterAction
        {
            ThrowException = 0,
            UseStandardFont = 1,
            ReplaceAnyway = 2
        }

        public enum Scope
        {
            ReplaceFirst = 0,
            ReplaceAll = 1
        }
    }
}
