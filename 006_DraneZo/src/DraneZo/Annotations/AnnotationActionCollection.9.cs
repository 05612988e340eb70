using DraneZo.Annotations;

namespace DraneZo.Annotations
{
    /// <summary>
    /// AnnotationActionCollection class
    /// </summary>
    public sealed class AnnotationActionCollection : BaseActionCollection
    {
        #region Properties

        /// <summary>
        /// Get/Set the action to be performed when the field is entered
        /// </summary>
        public PdfAction OnEnter
        {
            get
            {
                // Each trigger is stored as one entry of the base action collection, under a key
                // fetched from StringTable by a fixed id. The getter and setter must pass the same
                // id, or a value set here would not be read back.
                return GetAction(StringTable.GetString(1814947062));
            }
            set
            {
                // Uses the same id as the getter, so the action written here is the one OnEnter
                // returns.
                SetAction(StringTable.GetString(1814947062), value);
            }
        }

        /// <summary>
        /// Get/Set the action to be performed when the field is exited
        /// </summary>
        public PdfAction OnExit
        {
            get
            {
                // The exit trigger has its own key id, separate from OnEnter's, so each trigger
                // keeps its own slot.
                return GetAction(StringTable.GetString(1814946678));
            }
            set
            {
                SetAction(StringTable.GetString(1814946678), value);
            }
        }

        /// <summary>
        /// The action to perform when the mouse button is pressed.
        /// </summary>
        public PdfAction OnPressMouseBtn
        {
            get
            {
                // Press and release are kept under separate keys, so a press action and a release
                // action can both be set on one annotation.
                return GetAction(StringTable.GetString(1815056092));
            }
            set
            {
                SetAction(StringTable.GetString(1815056092), value);
            }
        }

        /// <summary>
        /// The action to perform when the mouse button is released.
        /// </summary>
        public PdfAction OnReleaseMouseBtn
        {
            get
            {
                return GetAction(StringTable.GetString(1814946974));
            }
            set
            {
                SetAction(StringTable.GetString(1814946974), value);
            }
        }

        /// <summary>
        /// The action to perform when this annotation receives the input focus.
        /// </summary>
        public PdfAction OnReceiveFocus
        {
            get
            {
                // The focus, page open/close and page show/hide triggers each use their own id.
                // Copying a property means copying both the id and the property name.
                return GetAction(StringTable.GetString(1814518823));
            }
            set
            {
                SetAction(StringTable.GetString(1814518823), value);
            }
        }

        /// <summary>
        /// The action to perform when the page containing the annotation is opened.
        /// </summary>
        public PdfAction OnOpenPage
        {
            get
            {
                return GetAction(StringTable.GetString(1814518828));
            }
            set
            {
                SetAction(StringTable.GetString(1814518828), value);
            }
        }

        /// <summary>
        /// The action to perform when the page containing the annotation is closed.
        /// </summary>
        public PdfAction OnClosePage
        {
            get
            {
                return GetAction(StringTable.GetString(1814740737));
            }
            set
            {
                SetAction(StringTable.GetString(1814740737), value);
            }
        }

        /// <summary>
        /// The action to perform when the page containing the annotation becomes visible.
        /// </summary>
        public PdfAction OnShowPage
        {
            get
            {
                return GetAction(StringTable.GetString(1814518837));
            }
            set
            {
                SetAction(StringTable.GetString(1814518837), value);
            }
        }

        /// <summary>
        /// The action to perform when the page containing the annotation is no longer visible.
        /// </summary>
        public PdfAction OnHidePage
        {
            get
            {
                return GetAction(StringTable.GetString(1814518842));
            }
            set
            {
                SetAction(StringTable.GetString(1814518842), value);
            }
        }

        /// <summary>
        /// The action to perform when an annotation loses the input focus.
        /// </summary>
        public PdfAction OnLostFocus
        {
            get
            {
                return GetAction(StringTable.GetString(1814518787));
            }
            set
            {
                SetAction(StringTable.GetString(1814518787), value);
            }
        }

        /// <summary>
        /// The action to perform when the user modifies the text.
        /// </summary>
        public PdfAction OnModifyCharacter
        {
            get
            {
                // The text-change, validate, format and calculate triggers follow the same pattern
                // of one key id per property, shared by getter and setter.
                return GetAction(StringTable.GetString(1814947038));
            }
            set
            {
                SetAction(StringTable.GetString(1814947038), value);
            }
        }

        /// <summary>
        /// The action to perform when the field's value is changed,
        /// to check whether or not the field's contents are mutually consistent.
        /// </summary>
        public PdfAction OnValidate
        {
            get
            {
                return GetAction(StringTable.GetString(1814946662));
            }
            set
            {
                SetAction(StringTable.GetString(1814946662), value);
            }
        }

        /// <summary>
        /// The action to perform before the field is displayed
        /// </summary>
        public PdfAction OnFormat
        {
            get
            {
                return GetAction(StringTable.GetString(1814947070));
            }
            set
            {
                SetAction(StringTable.GetString(1814947070), value);
            }
        }

        /// <summary>
        /// The action to perform when any field value recalculation is required.
        /// </summary>
        public PdfAction OnCalculate
        {
            get
            {
                return GetAction(StringTable.GetString(1814947054));
            }
            set
            {
                SetAction(StringTable.GetString(1814947054), value);
            }
        }
        #endregion
    }
}
