namespace DraneZo.Annotations
{
    /// <summary>
    /// Represents collection of actions specified for annotation object.
    /// </summary>
    public sealed class AnnotationActionCollection : BaseActionCollection
    {
        /// <summary>
        /// Gets or sets 'OnMouseEnter' event action.
        /// </summary>
        public PdfAction OnEnter
        {
            // Each property reads and writes one entry of the base collection under its own
            // resource key. The getter's cast lets null through, so an event with no action reads
            // as null, while a stored value of another type throws InvalidCastException.
            get => (PdfAction)GetAction(ResourceStrings.GetString(643999123));
            // Keys must stay distinct across properties; if two shared one, both events would read
            // and write the same action.
            set => SetAction(ResourceStrings.GetString(643999123), value);
        }

        /// <summary>
        /// Gets or sets 'OnMouseExit' event action.
        /// </summary>
        public PdfAction OnExit
        {
            get => (PdfAction)GetAction(ResourceStrings.GetString(643998227));
            set => SetAction(ResourceStrings.GetString(643998227), value);
        }

        /// <summary>
        /// Gets or sets 'OnMousePress' event action.
        /// </summary>
        public PdfAction OnPressMouseBtn
        {
            get => (PdfAction)GetAction(ResourceStrings.GetString(643878822));
            set => SetAction(ResourceStrings.GetString(643878822), value);
        }

        /// <summary>
        /// Gets or sets 'OnMouseUp' event action.
        /// </summary>
        public PdfAction OnReleaseMouseBtn
        {
            get => (PdfAction)GetAction(ResourceStrings.GetString(643999211));
            set => SetAction(ResourceStrings.GetString(643999211), value);
        }

        /// <summary>
        /// Gets or sets 'OnFocusGain' event action.
        /// </summary>
        public PdfAction OnReceiveFocus
        {
            get => (PdfAction)GetAction(ResourceStrings.GetString(644359033));
            set => SetAction(ResourceStrings.GetString(644359033), value);
        }

        /// <summary>
        /// Gets or sets 'OnParentPageOpen' event action.
        /// </summary>
        public PdfAction OnOpenPage
        {
            // The four page events below each have their own key, separate from the focus and
            // mouse events above.
            get => (PdfAction)GetAction(ResourceStrings.GetString(644359026));
            set => SetAction(ResourceStrings.GetString(644359026), value);
        }

        /// <summary>
        /// Gets or sets 'OnParentPageClose' event action.
        /// </summary>
        public PdfAction OnClosePage
        {
            get => (PdfAction)GetAction(ResourceStrings.GetString(644186887));
            set => SetAction(ResourceStrings.GetString(644186887), value);
        }

        /// <summary>
        /// Gets or sets 'OnParentPageVisible' event action.
        /// </summary>
        public PdfAction OnShowPage
        {
            get => (PdfAction)GetAction(ResourceStrings.GetString(644359019));
            set => SetAction(ResourceStrings.GetString(644359019), value);
        }

        /// <summary>
        /// Gets or sets 'OnParentPageInvisible' event action.
        /// </summary>
        public PdfAction OnHidePage
        {
            get => (PdfAction)GetAction(ResourceStrings.GetString(644359068));
            set => SetAction(ResourceStrings.GetString(644359068), value);
        }

        /// <summary>
        /// Gets or sets 'OnFocusLost' event action.
        /// </summary>
        public PdfAction OnLostFocus
        {
            get => (PdfAction)GetAction(ResourceStrings.GetString(644359061));
            set => SetAction(ResourceStrings.GetString(644359061), value);
        }

        /// <summary>
        /// Gets or sets 'OnKeyPress' event action.
        /// </summary>
        public PdfAction OnModifyCharacter
        {
            get => (PdfAction)GetAction(ResourceStrings.GetString(643999147));
            set => SetAction(ResourceStrings.GetString(643999147), value);
        }

        /// <summary>
        /// Gets or sets 'OnFieldValueChange' event action.
        /// </summary>
        public PdfAction OnValidate
        {
            // OnValidate, OnFormat and OnCalculate are only resolved for widget annotations, in
            // AnnotationCollection.ApplyAlternativeAction.
            get => (PdfAction)GetAction(ResourceStrings.GetString(643999203));
            set => SetAction(ResourceStrings.GetString(643999203), value);
        }

        /// <summary>
        /// Gets or sets 'OnFieldValueDisplay' event action.
        /// </summary>
        public PdfAction OnFormat
        {
            get => (PdfAction)GetAction(ResourceStrings.GetString(643999115));
            set => SetAction(ResourceStrings.GetString(643999115), value);
        }

        /// <summary>
        /// Gets or sets 'OnOtherFieldValueChange' event action.
        /// </summary>
        public PdfAction OnCalculate
        {
            // ApplyAlternativeAction in AnnotationCollection checks every property of this class
            // one by one, so a property added here needs a matching check there or its action is
            // never resolved.
            get => (PdfAction)GetAction(ResourceStrings.GetString(643999131));
            set => SetAction(ResourceStrings.GetString(643999131), value);
        }
    }
}
