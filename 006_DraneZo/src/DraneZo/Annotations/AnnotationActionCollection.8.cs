namespace DraneZo.Annotations
{
    /// <summary>
    /// Collection of annotation actions
    /// </summary>
    public sealed class AnnotationActionCollection : BaseActionCollection
    {
        /// <summary>
        /// Gets or sets action to be performed when cursor enters annotation's active area.
        /// </summary>
        public PdfAction OnEnter { get => hcgb(ResourceStrings.dsku(9069357)); set => hcgc(ResourceStrings.dsku(9069357), value); }

        /// <summary>
        /// Gets or sets action to be performed when cursor exits annotation's active area.
        /// </summary>
        public PdfAction OnExit { get => hcgb(ResourceStrings.dsku(9069485)); set => hcgc(ResourceStrings.dsku(9069485), value); }

        /// <summary>
        /// Gets or sets action to be performed when mouse button is pressed.
        /// </summary>
        public PdfAction OnPressMouseBtn { get => hcgb(ResourceStrings.dsku(8925839)); set => hcgc(ResourceStrings.dsku(8925839), value); }

        /// <summary>
        /// Gets or sets action to be performed when mouse button is released.
        /// </summary>
        public PdfAction OnReleaseMouseBtn { get => hcgb(ResourceStrings.dsku(9069509)); set => hcgc(ResourceStrings.dsku(9069509), value); }

        /// <summary>
        /// Gets or sets action to be performed when field acquires focus.
        /// </summary>
        public PdfAction OnReceiveFocus { get => hcgb(ResourceStrings.dsku(8422962)); set => hcgc(ResourceStrings.dsku(8422962), value); }

        /// <summary>
        /// Gets or sets action to be performed when page is opened.
        /// </summary>
        public PdfAction OnOpenPage { get => hcgb(ResourceStrings.dsku(8422953)); set => hcgc(ResourceStrings.dsku(8422953), value); }

        /// <summary>
        /// Gets or sets action to be performed when page is closed.
        /// </summary>
        public PdfAction OnClosePage { get => hcgb(ResourceStrings.dsku(9242308)); set => hcgc(ResourceStrings.dsku(9242308), value); }

        /// <summary>
        /// Gets or sets action to be performed when page is visible in application user interface.
        /// </summary>
        public PdfAction OnShowPage { get => hcgb(ResourceStrings.dsku(8422944)); set => hcgc(ResourceStrings.dsku(8422944), value); }

        /// <summary>
        /// Gets or sets action to be performed when page ceases to be visible in application user interface.
        /// </summary>
        public PdfAction OnHidePage { get => hcgb(ResourceStrings.dsku(8422943)); set => hcgc(ResourceStrings.dsku(8422943), value); }

        /// <summary>
        /// Gets or sets action to be performed when widget annotation loses the input focus.
        /// </summary>
        public PdfAction OnLostFocus { get => hcgb(ResourceStrings.dsku(8422934)); set => hcgc(ResourceStrings.dsku(8422934), value); }

        /// <summary>
        /// Gets or sets action to be performed when the user modifies a character in a text field or combo box.
        /// </summary>
        public PdfAction OnModifyCharacter { get => hcgb(ResourceStrings.dsku(9069317)); set => hcgc(ResourceStrings.dsku(9069317), value); }

        /// <summary>
        /// Gets or sets action to be performed when the field value changes
        /// </summary>
        public PdfAction OnValidate { get => hcgb(ResourceStrings.dsku(9069501)); set => hcgc(ResourceStrings.dsku(9069501), value); }

        /// <summary>
        /// Gets or sets action to be performed when the field value changes
        /// </summary>
        public PdfAction OnFormat { get => hcgb(ResourceStrings.dsku(9069349)); set => hcgc(ResourceStrings.dsku(9069349), value); }

        /// <summary>
        /// Gets or sets action to be performed when the field value changes
        /// </summary>
        public PdfAction OnCalculate { get => hcgb(ResourceStrings.dsku(9069365)); set => hcgc(ResourceStrings.dsku(9069365), value); }
    }
}
