/*
 * Exposes fourteen PdfAction slots of an annotation as named properties, and each one is a thin
 * pair of GetAction and SetAction calls on the base collection. Each property has its own numeric
 * key for StringTable5.Lookup. Its getter and setter pass the same looked-up key, so whatever a
 * setter stores is what the matching getter asks the base class for. No state lives here beyond
 * what the base class holds.
 */
namespace DraneZo.Annotations
{
    /// <summary>
    /// The class is sealed, so a new slot goes here as another property rather than in a subclass.
    /// A new slot needs one key that its getter and setter share.
    /// </summary>
    public sealed class AnnotationActionCollection : BaseActionCollection
    {
        /// <summary>
        /// The key is looked up again on every get and every set rather than cached, so each access
        /// costs one StringTable5.Lookup call.
        /// </summary>
        public PdfAction OnEnter
        {
            get
            {
                return GetAction(StringTable5.Lookup(-844882043));
            }

            set
            {
                SetAction(StringTable5.Lookup(-844882043), value);
            }
        }

        /// <summary>
        /// The getter and setter of a slot must keep the identical number. If the two drift apart,
        /// a value set would be stored under one key and read back from another.
        /// </summary>
        public PdfAction OnExit
        {
            get
            {
                return GetAction(StringTable5.Lookup(-844883963));
            }

            set
            {
                SetAction(StringTable5.Lookup(-844883963), value);
            }
        }

        public PdfAction OnPressMouseBtn
        {
            get
            {
                return GetAction(StringTable5.Lookup(-844728932));
            }

            set
            {
                SetAction(StringTable5.Lookup(-844728932), value);
            }
        }

        public PdfAction OnReleaseMouseBtn
        {
            get
            {
                return GetAction(StringTable5.Lookup(-844883859));
            }

            set
            {
                SetAction(StringTable5.Lookup(-844883859), value);
            }
        }

        public PdfAction OnReceiveFocus
        {
            get
            {
                return GetAction(StringTable5.Lookup(-844189526));
            }

            set
            {
                SetAction(StringTable5.Lookup(-844189526), value);
            }
        }

        public PdfAction OnOpenPage
        {
            get
            {
                return GetAction(StringTable5.Lookup(-844189519));
            }

            set
            {
                SetAction(StringTable5.Lookup(-844189519), value);
            }
        }

        public PdfAction OnClosePage
        {
            get
            {
                return GetAction(StringTable5.Lookup(-844938385));
            }

            set
            {
                SetAction(StringTable5.Lookup(-844938385), value);
            }
        }

        public PdfAction OnShowPage
        {
            get
            {
                return GetAction(StringTable5.Lookup(-844189512));
            }

            set
            {
                SetAction(StringTable5.Lookup(-844189512), value);
            }
        }

        public PdfAction OnHidePage
        {
            get
            {
                return GetAction(StringTable5.Lookup(-844189361));
            }

            set
            {
                SetAction(StringTable5.Lookup(-844189361), value);
            }
        }

        public PdfAction OnLostFocus
        {
            get
            {
                return GetAction(StringTable5.Lookup(-844189354));
            }

            set
            {
                SetAction(StringTable5.Lookup(-844189354), value);
            }
        }

        /// <summary>
        /// The numbers of neighbouring slots follow no order. When editing, pair each property with
        /// its own number rather than deriving one number from another.
        /// </summary>
        public PdfAction OnModifyCharacter
        {
            get
            {
                return GetAction(StringTable5.Lookup(-844882003));
            }

            set
            {
                SetAction(StringTable5.Lookup(-844882003), value);
            }
        }

        public PdfAction OnValidate
        {
            get
            {
                return GetAction(StringTable5.Lookup(-844883851));
            }

            set
            {
                SetAction(StringTable5.Lookup(-844883851), value);
            }
        }

        public PdfAction OnFormat
        {
            get
            {
                return GetAction(StringTable5.Lookup(-844882035));
            }

            set
            {
                SetAction(StringTable5.Lookup(-844882035), value);
            }
        }

        public PdfAction OnCalculate
        {
            get
            {
                return GetAction(StringTable5.Lookup(-844881923));
            }

            set
            {
                SetAction(StringTable5.Lookup(-844881923), value);
            }
        }
    }
}
