namespace DraneZo.Facades
{
    using System;

    /// <summary>
    /// Contains settings of search and replace strategy for
    /// <see cref="DraneZo.Facades.PdfContentEditor"/> class.
    /// </summary>
    public sealed class ReplaceTextStrategy
    {
        /// <summary>
        /// Describes which matches should be replaced:
        /// first occurrence only or all occurences.
        /// </summary>
        public enum Scope
        {
            /// <summary>
            /// Only first match will be replaced.
            /// </summary>
            ReplaceFirst,

            /// <summary>
            /// All matches will be replaced.
            /// </summary>
            ReplaceAll
        }

        /// <summary>
        /// Describes an action, which needs to be applied if the passed symbol is
        /// missed in the original document font.
        /// </summary>
        public enum NoCharacterAction
        {
            /// <summary>
            /// Throws an exception.
            /// </summary>
            ThrowException,

            /// <summary>
            /// Replaces with the similar symbol based on standard font.
            /// </summary>
            UseStandardFont,

            /// <summary>
            /// Replaces passed symbol on the symbol which is in the original document.
            /// </summary>
            /// <remarks>
            /// The replaced string may have defferent width which may
            /// lead to changing of whole paragraph.
            /// </remarks>
            ReplaceAnyway
        }

        /// <summary>
        /// Defaults: no regular expression, and ReplaceFirst as the first Scope member.
        /// </summary>
        private bool isRegularExpressionUsed;
        private EventHandler changed;

        private Scope replaceScope;
        /// <summary>
        /// A missing character falls back to a standard font unless set otherwise.
        /// </summary>
        private NoCharacterAction noCharacterAction = NoCharacterAction.UseStandardFont;

        /// <summary>
        /// Lock-free subscribe. The handler is combined with a snapshot and published with
        /// CompareExchange. If another thread changed the field in the meantime, the loop retries
        /// with the new list, so concurrent adds are not lost.
        /// </summary>
        internal void AddChangeHandler(EventHandler handler)
        {
            EventHandler newChanged, changed = this.changed;
            do
            {
                newChanged = changed;
                EventHandler newValue = (EventHandler)Delegate.Combine(newChanged, handler);
                changed = System.Threading.Interlocked.CompareExchange(ref this.changed, newValue, newChanged);
            }
            while (!object.ReferenceEquals(changed, newChanged));
        }

        /// <summary>
        /// Same retry loop for removal. Removing a handler that was never added leaves the list as
        /// it was.
        /// </summary>
        internal void RemoveChangeHandler(EventHandler handler)
        {
            EventHandler newChanged, changed = this.changed;
            do
            {
                newChanged = changed;
                EventHandler newValue = (EventHandler)Delegate.Remove(newChanged, handler);
                changed = System.Threading.Interlocked.CompareExchange(ref this.changed, newValue, newChanged);
            }
            while (!object.ReferenceEquals(changed, newChanged));
        }

        /// <summary>
        /// If true, the search string considered as regular expression.
        /// </summary>
        public bool IsRegularExpressionUsed
        {
            get
            {
                return this.isRegularExpressionUsed;
            }
            set
            {
                this.isRegularExpressionUsed = value;
                // Subscribers are notified on every assignment, even when the value is unchanged.
                EventHandler handler = this.changed;
                if (handler != null) handler(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Gets or sets an action to do if symbol is not present
        /// in the source font.
        /// </summary>
        public NoCharacterAction NoCharacterBehavior
        {
            get
            {
                return this.noCharacterAction;
            }
            set
            {
                this.noCharacterAction = value;
                EventHandler handler = this.changed;
                if (handler != null) handler(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Gets or sets a scope of search and replace.
        /// </summary>
        public Scope ReplaceScope
        {
            get
            {
                return this.replaceScope;
            }
            set
            {
                this.replaceScope = value;
                EventHandler handler = this.changed;
                if (handler != null) handler(this, EventArgs.Empty);
            }
        }
    }
}
