using System;

namespace DraneZo.Facades
{
    /// <summary>
    /// Represents the strategy of replacing text in the PDF document
    /// </summary>
    /// <example>
	/// <para>Consider the following example - replace the foo phrase in the PDF document:</para>
    /// <code>
    /// using (var facade = new DraneZo.Facades.PdfTextEditor("YourInputDocument.pdf"))
    /// {
    ///     ReplaceTextStrategy strategy = new ReplaceTextStrategy();
    ///
    ///     strategy.ReplaceScope = ReplaceTextStrategy.Scope.ReplaceAll;
    ///     strategy.NoCharacterBehavior = ReplaceTextStrategy.NoCharacterAction.UseStandardFont;
    ///
    ///     facade.ReplaceText("foo", "bar", strategy);
    ///
    ///     facade.Save("YourOutputDocument.pdf");
    /// }
    /// </code>
    /// </example>
    public sealed class ReplaceTextStrategy
    {
        private bool isRegularExpressionUsed;
        /// <summary>
        /// This default means a missing glyph falls back to a standard font unless the caller
        /// chooses otherwise. The scope field starts at ReplaceFirst, the first enum member, and
        /// regular expressions start off.
        /// </summary>
        private NoCharacterAction noCharacterBehavior = NoCharacterAction.UseStandardFont;
        private EventHandler handler;
        private Scope scope;

        /// <summary>
        /// Subscribes without a lock. The combined delegate is published only if handler still
        /// equals the snapshot taken. If another thread changed it in between, the loop retries
        /// with the newer value, so no concurrent subscription is lost.
        /// </summary>
        internal void AddChangedHandler(EventHandler _handler)
        {
            EventHandler eventHandler = this.handler;
            EventHandler comparand;
            do
            {
                comparand = eventHandler;
                EventHandler value = (EventHandler)Delegate.Combine(comparand, _handler);
                eventHandler = System.Threading.Interlocked.CompareExchange<EventHandler>(ref handler, value, comparand);
            }
            while ((object)eventHandler != (object)comparand);
        }

        /// <summary>
        /// Same compare-and-retry loop for unsubscribing. Removing a delegate that was never added
        /// leaves the invocation list unchanged.
        /// </summary>
        internal void RemoveChangedHandler(EventHandler _handler)
        {
            EventHandler eventHandler = this.handler;
            EventHandler comparand;
            do
            {
                comparand = eventHandler;
                EventHandler value = (EventHandler)Delegate.Remove(comparand, _handler);
                eventHandler = System.Threading.Interlocked.CompareExchange<EventHandler>(ref handler, value, comparand);
            }
            while ((object)eventHandler != (object)comparand);
        }

        /// <summary>
        /// Indicates whether regular expression is used as a phrase to replace
        /// </summary>
        public bool IsRegularExpressionUsed
        {
            get
            {
                return this.isRegularExpressionUsed;
            }
            set
            {
                // Each setter stores the value first and then notifies, so listeners read the new
                // value. Notification fires even when the value did not change.
                this.isRegularExpressionUsed = value;
                handler?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Represents what to do when a character needed by replacing string is absent in the fonts available in the document
        /// </summary>
        public NoCharacterAction NoCharacterBehavior
        {
            get
            {
                return this.noCharacterBehavior;
            }
            set
            {
                this.noCharacterBehavior = value;
                handler?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Represents what to do if more than one occurences of the phrase are found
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
                handler?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Replacement scope options
        /// </summary>
        public enum Scope
        {
            /// <summary>
            /// New members belong at the end. Scope's default value is the member with value zero.
            /// </summary>
            ReplaceFirst,
            ReplaceAll};

        /// <summary>
        /// What to do when a character needed for replacing string is absent in the fonts available in the document
        /// </summary>
        public enum NoCharacterAction
        {
            ThrowException,
            UseStandardFont,
            ReplaceAnyway};
    };
}
