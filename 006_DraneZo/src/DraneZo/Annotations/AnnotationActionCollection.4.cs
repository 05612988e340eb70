namespace DraneZo.Annotations
{
    /// <summary>
    /// Each property reads through hcqs and writes through hcqt with a single StringTable3 key, and
    /// no two properties share a key, so each event keeps its own action. The getter and setter of
    /// a property must pass the same key, or a value set through the property cannot be read back
    /// through it. AnnotationCollection.UpdateWidgetActionPages reads all fourteen properties, so a
    /// property added here needs a matching step there.
    /// </summary>
    public sealed class AnnotationActionCollection : BaseActionCollection
    {
        /// <summary>
        /// Returns or sets Action executed when the cursor enters the annotation's active area
        /// </summary>
        public PdfAction OnEnter
        {
            get
            {
                // This key must match the one in the setter below; keep the two in step when
                // editing.
                return hcqs(StringTable3.fnyf(-1480041840));
            }
            set
            {
                hcqt(StringTable3.fnyf(-1480041840), value);
            }
        }

        /// <summary>
        /// Returns or sets Action executed when the cursor exits the annotation's active area
        /// </summary>
        public PdfAction OnExit
        {
            get
            {
                return hcqs(StringTable3.fnyf(-1480041200));
            }
            set
            {
                hcqt(StringTable3.fnyf(-1480041200), value);
            }
        }

        /// <summary>
        /// Returns or sets Action executed when the mouse button is pressed inside the annotation's active area
        /// </summary>
        public PdfAction OnPressMouseBtn
        {
            get
            {
                return hcqs(StringTable3.fnyf(-1479921526));
            }
            set
            {
                hcqt(StringTable3.fnyf(-1479921526), value);
            }
        }

        /// <summary>
        /// Returns or sets Action executed when the mouse button is release inside the annotation's active area
        /// </summary>
        public PdfAction OnReleaseMouseBtn
        {
            get
            {
                return hcqs(StringTable3.fnyf(-1480041096));
            }
            set
            {
                hcqt(StringTable3.fnyf(-1480041096), value);
            }
        }

        /// <summary>
        /// Returns or sets Action executed when the annotation receives the input focus
        /// </summary>
        public PdfAction OnReceiveFocus
        {
            get
            {
                return hcqs(StringTable3.fnyf(-1480395765));
            }
            set
            {
                hcqt(StringTable3.fnyf(-1480395765), value);
            }
        }

        /// <summary>
        /// Returns or sets Action executed when the page containing the annotation is opened
        /// </summary>
        public PdfAction OnOpenPage
        {
            get
            {
                return hcqs(StringTable3.fnyf(-1480395726));
            }
            set
            {
                hcqt(StringTable3.fnyf(-1480395726), value);
            }
        }

        /// <summary>
        /// Returns or sets Action executed when the page containing the annotation is closed
        /// </summary>
        public PdfAction OnClosePage
        {
            get
            {
                return hcqs(StringTable3.fnyf(-1479604617));
            }
            set
            {
                hcqt(StringTable3.fnyf(-1479604617), value);
            }
        }
        /// <summary>
        /// Returns or sets Action executed when the page containing the annotation becomes visible
        /// </summary>
        public PdfAction OnShowPage
        {
            get
            {
                return hcqs(StringTable3.fnyf(-1480395715));
            }
            set
            {
                hcqt(StringTable3.fnyf(-1480395715), value);
            }
        }

        /// <summary>
        /// Returns or sets Action executed when the page containing the annotation is no longer visible
        /// </summary>
        public PdfAction OnHidePage
        {
            get
            {
                return hcqs(StringTable3.fnyf(-1480395740));
            }
            set
            {
                hcqt(StringTable3.fnyf(-1480395740), value);
            }
        }

        /// <summary>
        /// Returns or sets Action executed when the annotation loses the input focus
        /// </summary>
        public PdfAction OnLostFocus
        {
            get
            {
                return hcqs(StringTable3.fnyf(-1480395729));
            }
            set
            {
                hcqt(StringTable3.fnyf(-1480395729), value);
            }
        }
        /// <summary>
        /// Returns or sets Action executed when the user types a keystroke into a field or modifies a selection
        /// </summary>
        public PdfAction OnModifyCharacter
        {
            get
            {
                // The four field events below are stored beside the mouse, focus and page events
                // and are read the same way.
                return hcqs(StringTable3.fnyf(-1480041800));
            }
            set
            {
                hcqt(StringTable3.fnyf(-1480041800), value);
            }
        }
        /// <summary>
        /// Returns or sets Action executed when the field's value is changed, allowing the new value to be checked
        /// </summary>
        public PdfAction OnValidate
        {
            get
            {
                return hcqs(StringTable3.fnyf(-1480041120));
            }
            set
            {
                hcqt(StringTable3.fnyf(-1480041120), value);
            }
        }
        /// <summary>
        /// Returns or sets Action executed when a field's value is about to be displayed, 
        /// allowing an alternative presentation to replace the field's actual contents for display purposes
        /// </summary>
        public PdfAction OnFormat
        {
            get
            {
                return hcqs(StringTable3.fnyf(-1480041832));
            }
            set
            {
                hcqt(StringTable3.fnyf(-1480041832), value);
            }
        }
        /// <summary>
        /// Returns or sets Action executed to recalculate the value of this field when that of another field changes
        /// </summary>
        public PdfAction OnCalculate
        {
            get
            {
                return hcqs(StringTable3.fnyf(-1480041752));
            }
            set
            {
                hcqt(StringTable3.fnyf(-1480041752), value);
            }
        }
    }
}
