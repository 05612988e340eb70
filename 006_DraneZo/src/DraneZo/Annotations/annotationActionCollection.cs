/*
 * Exposes fourteen typed PdfAction properties over the storage inherited from
 * BaseActionCollection. Each property turns a fixed number into a key through
 * MessageLookup.GetString and passes that key to the base GetAction or SetAction. All state
 * therefore lives in the base collection, and this class holds none of its own.
 */
namespace DraneZo.Annotations
{
    /// <summary>
    /// Sealed, so the set of keyed properties is fixed here; adding an action means adding another
    /// property whose getter and setter both use one new number.
    /// </summary>
    public sealed class AnnotationActionCollection : BaseActionCollection
    {
        public PdfAction OnEnter
        {
            // The explicit cast lets a null result pass through as null, but an entry under this
            // key that is not a PdfAction throws InvalidCastException on read.
            get { return (PdfAction)GetAction(MessageLookup.GetString(1580565802)); }
            // The setter must look up the same number as the getter; if the two differ, a value
            // written here is not the one read back.
            set { SetAction(MessageLookup.GetString(1580565802), value); }
        }

        public PdfAction OnExit
        {
            get { return (PdfAction)GetAction(MessageLookup.GetString(1580565930)); }
            set { SetAction(MessageLookup.GetString(1580565930), value); }
        }

        public PdfAction OnPressMouseBtn
        {
            get { return (PdfAction)GetAction(MessageLookup.GetString(1580717241)); }
            set { SetAction(MessageLookup.GetString(1580717241), value); }
        }

        public PdfAction OnReleaseMouseBtn
        {
            get { return (PdfAction)GetAction(MessageLookup.GetString(1580565890)); }
            set { SetAction(MessageLookup.GetString(1580565890), value); }
        }

        public PdfAction OnReceiveFocus
        {
            get { return (PdfAction)GetAction(MessageLookup.GetString(1581219674)); }
            set { SetAction(MessageLookup.GetString(1581219674), value); }
        }

        public PdfAction OnOpenPage
        {
            get { return (PdfAction)GetAction(MessageLookup.GetString(1581219693)); }
            set { SetAction(MessageLookup.GetString(1581219693), value); }
        }

        public PdfAction OnClosePage
        {
            get { return (PdfAction)GetAction(MessageLookup.GetString(1580394770)); }
            set { SetAction(MessageLookup.GetString(1580394770), value); }
        }

        public PdfAction OnShowPage
        {
            get { return (PdfAction)GetAction(MessageLookup.GetString(1581219684)); }
            set { SetAction(MessageLookup.GetString(1581219684), value); }
        }

        public PdfAction OnHidePage
        {
            get { return (PdfAction)GetAction(MessageLookup.GetString(1581219711)); }
            set { SetAction(MessageLookup.GetString(1581219711), value); }
        }

        public PdfAction OnLostFocus
        {
            get { return (PdfAction)GetAction(MessageLookup.GetString(1581219702)); }
            set { SetAction(MessageLookup.GetString(1581219702), value); }
        }

        public PdfAction OnModifyCharacter
        {
            get { return (PdfAction)GetAction(MessageLookup.GetString(1580565954)); }
            set { SetAction(MessageLookup.GetString(1580565954), value); }
        }

        public PdfAction OnValidate
        {
            get { return (PdfAction)GetAction(MessageLookup.GetString(1580565914)); }
            set { SetAction(MessageLookup.GetString(1580565914), value); }
        }

        public PdfAction OnFormat
        {
            get { return (PdfAction)GetAction(MessageLookup.GetString(1580565794)); }
            set { SetAction(MessageLookup.GetString(1580565794), value); }
        }

        public PdfAction OnCalculate
        {
            // All fourteen lookup numbers in this class differ; reusing one for a new property
            // would hand the base collection the same key as the existing property, so both would
            // read and write one entry.
            get { return (PdfAction)GetAction(MessageLookup.GetString(1580565778)); }
            set { SetAction(MessageLookup.GetString(1580565778), value); }
        }
    }
}
