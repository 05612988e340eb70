using System;
using System.Collections.Generic;

namespace DraneZo.Facades
{
    /// <summary>
    /// Allows to configurate how <see cref="PdfContentEditor.ReplaceText(System.Collections.Generic.IDictionary{string,string})">replacing text</see>
    /// will be performed.
    /// </summary>
    public sealed class ReplaceTextStrategy
    {
        private bool m_isRegexpUsed;
        private EventHandler m_changedHandler;
        private Scope m_scope;
        /// <summary>
        /// Only this field has an initializer. m_scope starts at 0, which is Scope.ReplaceFirst,
        /// matching the defaults named on the constructor.
        /// </summary>
        private NoCharacterAction m_noCharacterAction = NoCharacterAction.UseStandardFont;

        /// <summary>
        /// Instantiates a new <see cref="ReplaceTextStrategy"/> instance with default settings
        /// (<see cref="Scope.ReplaceFirst"/> and <see cref="NoCharacterAction.UseStandardFont"/>).
        /// </summary>
        public ReplaceTextStrategy()
        {
        }

        /// <summary>
        /// Lock-free add: the handler is combined into a snapshot, which is published only if the
        /// field still holds that snapshot. Otherwise the loop retries with the value another
        /// thread stored, so concurrent adds and removes are not lost.
        /// </summary>
        internal void AddChangeHandler(EventHandler handler)
        {
            EventHandler previousHandler;
            EventHandler currentHandler = m_changedHandler;
            do
            {
                previousHandler = currentHandler;
                EventHandler newHandler = (EventHandler) Delegate.Combine(previousHandler, handler);
                currentHandler = System.Threading.Interlocked.CompareExchange(ref m_changedHandler, newHandler, previousHandler);
            }
            while (currentHandler != previousHandler);
        }

        /// <summary>
        /// Same retry loop as AddChangeHandler. Removing a handler that was never added leaves the
        /// list unchanged, and removing the last one sets the field to null.
        /// </summary>
        internal void RemoveChangeHandler(EventHandler handler)
        {
            EventHandler previousHandler;
            EventHandler currentHandler = m_changedHandler;
            do
            {
                previousHandler = currentHandler;
                EventHandler newHandler = (EventHandler)Delegate.Remove(previousHandler, handler);
                currentHandler = System.Threading.Interlocked.CompareExchange(ref m_changedHandler, newHandler, previousHandler);
            }
            while (currentHandler != previousHandler);
        }

        /// <summary>
        /// If set to <see langword="false"/> than the library tries to matching <c>Before Replacing Text</c> in first place as is and 
        /// then being considered as a regular expression. If set to <see langword="true"/> the library considers 
        /// all source text to a regular expression. 
        /// </summary>
        public bool IsRegularExpressionUsed
        {
            get { return m_isRegexpUsed; }
            set
            {
                // The field is assigned before listeners run, so they read the new value.
                // Listeners are notified on every set, even when the value is unchanged.
                m_isRegexpUsed = value;

                m_changedHandler?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Determines how to deal with characters that don't contained in the font(s).
        /// </summary>
        /// <example>
        /// <p>
        /// <code>//replacing text with a simple string with strategy to be used depending on the character set</code>
        /// <br />
        /// <code>myEditor.ProcessPageContent(1, 1, new ReplaceTextStrategy
        /// {
        ///   ReplaceScope = ReplaceTextStrategy.Scope.ReplaceAll,
        ///   NoCharacterBehavior = ReplaceTextStrategy.NoCharacterAction.UseStandardFont
        /// });</code>
        /// </p>
        /// </example>
        public NoCharacterAction NoCharacterBehavior
        {
            get { return m_noCharacterAction; }
            set
            {
                // Same rule as IsRegularExpressionUsed: assign first, then notify on every set.
                m_noCharacterAction = value;

                m_changedHandler?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Specifies how often an replacement operation is performed.
        /// </summary>
        /// <example>
        /// <p>
        /// <code>//replace text with a simple string</code>
        /// <br />
        /// <code>myEditor.ProcessPageContent(1, 1, new ReplaceTextStrategy
        /// {
        ///   ReplaceScope = ReplaceTextStrategy.Scope.ReplaceAll,
        ///   NoCharacterBehavior = ReplaceTextStrategy.NoCharacterAction.UseStandardFont
        /// });</code>
        /// </p>
        /// </example>
        public Scope ReplaceScope
        {
            get { return m_scope; }
            set
            {
                // Same rule as IsRegularExpressionUsed: assign first, then notify on every set.
                m_scope = value;

                m_changedHandler?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Specifies for how often an replacement operation is performed.
        /// </summary>
        public enum Scope
        {
            /// <summary>
            /// Replacement operations are performed earlier possibly changed text (in page content). 
            /// </summary>
            ReplaceFirst = 0,

            /// <summary>
            /// Replacement operations are performed for original text (in page content).
            /// </summary>
            ReplaceAll = 1
        }

        /// <summary>
        /// Specifies how to deal with a replacement operation in case some characters  
        /// does not available in the font(s).
        /// </summary>
        public enum NoCharacterAction
        {
            /// <summary>
            /// An <see cref="PdfCharacterNotExistsException"/> exception will thrown.
            /// </summary>
            ThrowException = 0,

            /// <summary>
            /// An default font will be used.
            /// </summary>
            UseStandardFont = 1,

            /// <summary>
            /// An replacement operation will performed, however text will not be shown.
            /// </summary>
            ReplaceAnyway = 2
        }
    }
}
