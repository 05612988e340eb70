using System;

namespace DraneZo.Facades
{

    /// <summary>
    /// Describes how 
    /// <see cref="PdfContentEditor.ReplaceText(string,string,int,int,int)"/> 
    /// method should behave.
    /// <code><![CDATA[
    /// PdfContentEditor editor = new PdfContentEditor("arara.pdf");
    ///      
    /// //replace all occurrences of "word" with "hello world" using regular expressions        
    /// editor.ReplaceStrategy.IsRegularExpressionUsed = true;
    /// editor.ReplaceStrategy.ReplaceScope = ReplaceTextStrategy.Scope.ReplaceAll;
    /// editor.ReplaceStrategy.NoCharacterBehavior = ReplaceTextStrategy.NoCharacterAction.UseStandardFont;
    ///         
    /// editor.ReplaceText("word", "hello world");
    /// editor.Save();
    /// ]]></code>
    /// </summary>
    public sealed class ReplaceTextStrategy
    {
        /// <summary>
        /// Defaults are regex off, UseStandardFont, and ReplaceFirst, because an unset enum field
        /// is 0.
        /// </summary>
        private bool _regularExpressionsUsed = false;
        private EventHandler _formPropertyChanged;
        private NoCharacterAction _noCharacterBehavior = NoCharacterAction.UseStandardFont;
        /// <summary>
        /// Not initialized, so the scope starts as Scope.ReplaceFirst (0).
        /// </summary>
        private Scope _replaceScope;

        /// <summary>
        /// Allows you to setup "watch" for this instance changed.
        /// </summary>
        /// <param name="eventHandler">
        /// <see cref="EventHandler"/> value to be notified as instance has changed.
        /// </param>
        internal void AddChangedHandler(EventHandler eventHandler)
        {
            // Delegate combine and remove replace the field and are not atomic. Locking keeps
            // concurrent subscribe and unsubscribe calls from losing a handler.
            lock (this)
            {
                _formPropertyChanged += eventHandler;
            }
        }

        /// <summary>
        /// Removes property change handler from the list.
        /// </summary>
        /// <param name="eventHandler">
        /// <see cref="EventHandler"/> value to be removed.
        /// </param>
        internal void RemoveChangedHandler(EventHandler eventHandler)
        {
            // Uses the same lock as AddChangedHandler, so add and remove are serialized against
            // each other.
            lock (this)
            {
                _formPropertyChanged -= eventHandler;
            }
        }

        /// <summary>
        /// Gets/sets whether regular expressions should be used to search for characters.
        /// </summary>
        public bool IsRegularExpressionUsed
        {
            get { return _regularExpressionsUsed; }
            set
            {
                // Every assignment notifies handlers, even when the new value equals the old one.
                _regularExpressionsUsed = value;
                _formPropertyChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Gets/sets NoCharacterAction value.
        /// </summary>
        public NoCharacterAction NoCharacterBehavior
        {
            get { return _noCharacterBehavior; }
            set
            {
                _noCharacterBehavior = value;
                // The field is read without the lock. A handler removed concurrently may still
                // receive this notification.
                _formPropertyChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Gets/sets the scope of replace operation.
        /// </summary>
        public Scope ReplaceScope
        {
            get { return _replaceScope; }
            set
            {
                // The new value is stored before handlers run, so handlers reading ReplaceScope
                // see the updated scope.
                _replaceScope = value;
                _formPropertyChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Describes NoCharacterBehavior -property. This behavior is used as
        /// search gives no matching text, example when replacing  "world" so that
        /// original text is "<![CDATA[<char78,Arial><char33,TimesNewRoman>]]>". Of 
        /// course we won't find "world" with empty text, so therefore this
        /// behavior is used.
        /// </summary>
        /// <remarks>
        /// Originally there was distinction between TrueTypeFont and
        /// Type1Font but that was removed, because there's no need to
        /// use true type fonts if not <see cref="NoCharacterAction.ThrowException"/> will be used.
        /// </remarks>
        public enum NoCharacterAction
        {
            /// <summary>
            /// Doesn't replace text but does no throw exception.
            /// </summary>            
            ThrowException = 0,
            /// <summary>
            /// Uses standard fonts to add new text. Text may not be exactly
            /// matching to the original text but it will uses standard fonts 
            /// present in PdfContentEditor.cs file and it is most safest option.
            /// </summary>
            UseStandardFont = 1,
            /// <summary>
            /// Uses text from original result. Not recommmended.
            /// </summary>
            ReplaceAnyway = 2
        }

        /// <summary>
        /// Describes ReplaceScope property.
        /// </summary>
        public enum Scope
        {
            /// <summary>
            /// First found match is replaced.
            /// </summary>
            ReplaceFirst = 0,
            /// <summary>
            /// All found matches are replaced.
            /// </summary>
            ReplaceAll = 1,
        }
    }
}
