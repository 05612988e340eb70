using System;
using System.Collections.Generic;

namespace DraneZo.Facades
{
    /// <summary>
    /// Strategy to customize behavior for text replacement process.
    /// </summary>
    public sealed class ReplaceTextStrategy
    {
        /// <summary>
        /// Replace behavior if character has no corresponded glyph in the font.
        /// </summary>
        public enum NoCharacterAction
        {
            /// <summary>
            /// Throw exception.
            /// </summary>
            ThrowException = 0,
            /// <summary>
            /// Use standard font instead of non-existing character. 
            /// </summary>
            UseStandardFont = 1,
            /// <summary>
            /// Replace glyph with the closest-look glyph.
            /// </summary>
            ReplaceAnyway = 2
        }

        /// <summary>
        /// Scope of text replacement. 
        /// </summary>
        public enum Scope
        {
            /// <summary>
            /// Replace first occurence.
            /// </summary>
            ReplaceFirst = 0,
            /// <summary>
            /// Replace all occurence.
            /// </summary>
            ReplaceAll = 1
        }

        private bool regularExpression = false;
        /// <summary>
        /// The default is UseStandardFont, not ThrowException, even though ThrowException is value
        /// 0.
        /// </summary>
        private NoCharacterAction behavior = NoCharacterAction.UseStandardFont;
        /// <summary>
        /// This field is left unset, so the scope starts as ReplaceFirst (0).
        /// </summary>
        private Scope scope;
        private EventHandler onChanged = null;

        /// <summary>
        /// Delegates are immutable, so a new combined delegate is built and published with
        /// CompareExchange only if the field still holds the value it was built from. Otherwise the
        /// loop retries with the current value, so a concurrent add or remove is not lost.
        /// </summary>
        internal void AddChangedHandler(EventHandler handler)
        {
            EventHandler d;
            EventHandler oldHandler = onChanged;
            EventHandler location1;

            do
            {
                location1 = oldHandler;
                d = (EventHandler)System.Delegate.Combine(location1, handler);
                oldHandler = System.Threading.Interlocked.CompareExchange<EventHandler>(ref onChanged, d, location1);
            } while ((object)oldHandler != (object)location1);
        }

        /// <summary>
        /// Same retry pattern as AddChangedHandler. Removing a handler that is not in the list
        /// leaves the list unchanged.
        /// </summary>
        internal void RemoveChangedHandler(EventHandler handler)
        {
            EventHandler d;
            EventHandler oldHandler = onChanged;
            EventHandler location1;

            do
            {
                location1 = oldHandler;
                d = (EventHandler)System.Delegate.Remove(location1, handler);
                oldHandler = System.Threading.Interlocked.CompareExchange<EventHandler>(ref onChanged, d, location1);
            } while ((object)oldHandler != (object)location1);
        }
        
        /// <summary>
        /// Gets or sets value indicating whether regular expressions are used to search string.
        /// </summary>
        public bool IsRegularExpressionUsed
        {
            get { return this.regularExpression; }
            set { 
                this.regularExpression = value;
                // The change event fires on every set, even when the new value equals the old one.
                onChanged?.Invoke(this, EventArgs.Empty);
            }
        }
        
        /// <summary>
        /// Gets or sets value indicating behavior when character has no corresponded glyph in the font.
        /// </summary>
        public NoCharacterAction NoCharacterBehavior
        {
            get { return this.behavior; }
            set { 
                this.behavior = value;
                onChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Gets or sets value indicating scope of replacement.
        /// </summary>
        public Scope ReplaceScope
        {
            get { return scope; }
            set { 
                this.scope = value;
                onChanged?.Invoke(this, EventArgs.Empty);
            }
        }
    }
}
