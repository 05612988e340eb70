/*
 * Exposes fourteen event-action slots as PdfAction properties, each getter and setter passing one
 * table-looked-up key to the inherited GetAction or SetAction. A read and a write of the same
 * property always use the same key, so an action stored through a property reads back through it.
 * Every property uses a different key, so no two properties share an entry.
 * AnnotationCollection.ExecuteWidgetActions reads all fourteen in its own fixed order and runs
 * those that are non-null.
 */
namespace DraneZo.Annotations
{
    /// <summary>
    /// Sealed, and keeps no fields of its own; every slot is stored and found through the inherited
    /// GetAction and SetAction.
    /// </summary>
    public sealed class AnnotationActionCollection : BaseActionCollection
    {
        public PdfAction OnEnter
        {
            get
            {
                // The key is looked up anew on each access; the setter below passes the same key,
                // so a value it writes is what this getter returns.
                return this.GetAction(StringTable.GetString(-259803052));
            }
            set
            {
                this.SetAction(StringTable.GetString(-259803052), value);
            }
        }

        public PdfAction OnExit
        {
            get
            {
                return this.GetAction(StringTable.GetString(-259801132));
            }
            set
            {
                this.SetAction(StringTable.GetString(-259801132), value);
            }
        }

        public PdfAction OnPressMouseBtn
        {
            get
            {
                return this.GetAction(StringTable.GetString(-259927455));
            }
            set
            {
                this.SetAction(StringTable.GetString(-259927455), value);
            }
        }

        public PdfAction OnReleaseMouseBtn
        {
            get
            {
                return this.GetAction(StringTable.GetString(-259803092));
            }
            set
            {
                this.SetAction(StringTable.GetString(-259803092), value);
            }
        }

        public PdfAction OnReceiveFocus
        {
            get
            {
                return this.GetAction(StringTable.GetString(-259443521));
            }
            set
            {
                this.SetAction(StringTable.GetString(-259443521), value);
            }
        }

        /// <summary>
        /// The four page slots follow the same pattern, each with its own key distinct from the
        /// focus and mouse slots above.
        /// </summary>
        public PdfAction OnOpenPage
        {
            get
            {
                return this.GetAction(StringTable.GetString(-259443530));
            }
            set
            {
                this.SetAction(StringTable.GetString(-259443530), value);
            }
        }

        public PdfAction OnClosePage
        {
            get
            {
                return this.GetAction(StringTable.GetString(-259745247));
            }
            set
            {
                this.SetAction(StringTable.GetString(-259745247), value);
            }
        }

        public PdfAction OnShowPage
        {
            get
            {
                return this.GetAction(StringTable.GetString(-259443539));
            }
            set
            {
                this.SetAction(StringTable.GetString(-259443539), value);
            }
        }

        public PdfAction OnHidePage
        {
            get
            {
                return this.GetAction(StringTable.GetString(-259443548));
            }
            set
            {
                this.SetAction(StringTable.GetString(-259443548), value);
            }
        }

        public PdfAction OnLostFocus
        {
            get
            {
                return this.GetAction(StringTable.GetString(-259443629));
            }
            set
            {
                this.SetAction(StringTable.GetString(-259443629), value);
            }
        }

        /// <summary>
        /// The four slots from here to the end are read by ExecuteWidgetActions in a different
        /// order from their declaration order here.
        /// </summary>
        public PdfAction OnModifyCharacter
        {
            get
            {
                return this.GetAction(StringTable.GetString(-259803028));
            }
            set
            {
                this.SetAction(StringTable.GetString(-259803028), value);
            }
        }

        public PdfAction OnValidate
        {
            get
            {
                return this.GetAction(StringTable.GetString(-259803100));
            }
            set
            {
                this.SetAction(StringTable.GetString(-259803100), value);
            }
        }

        public PdfAction OnFormat
        {
            get
            {
                return this.GetAction(StringTable.GetString(-259803060));
            }
            set
            {
                this.SetAction(StringTable.GetString(-259803060), value);
            }
        }

        /// <summary>
        /// Declared last, but ExecuteWidgetActions runs this slot before every other slot of a
        /// widget.
        /// </summary>
        public PdfAction OnCalculate
        {
            get
            {
                return this.GetAction(StringTable.GetString(-259803044));
            }
            set
            {
                this.SetAction(StringTable.GetString(-259803044), value);
            }
        }
    }
}
