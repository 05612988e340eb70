namespace DraneZo.Annotations
{
    /// <summary>
    /// Represents an action collection for Annotation.
    /// </summary>
    public sealed class AnnotationActionCollection : BaseActionCollection
    {
        /// <summary>
        /// Gets or sets the action performed when the mouse enters the annotation’s active area. 
        /// </summary>
        public PdfAction OnEnter { get => GetValueAsType("E"); set => SetValue("E", value); } 

        /// <summary>
        /// Gets or sets the action performed when the mouse exits the annotation’s active area.
        /// </summary>
        public PdfAction OnExit { get => GetValueAsType("X"); set => SetValue("X", value); }

        /// <summary>
        /// Gets or sets the action performed by the mouse down when the mouse is inside the annotation’s active area.
        /// </summary>
        public PdfAction OnPressMouseBtn { get => GetValueAsType("D"); set => SetValue("D", value); }

        /// <summary>
        /// Gets or sets the action performed by the mouse up when the mouse is inside the annotation’s active area. <para/>
        /// Backward compatibility.
        /// </summary>
        public PdfAction OnReleaseMouseBtn { get => GetValueAsType("U"); set => SetValue("U", value); }

        /// <summary>
        /// Gets or sets the action performed when the annotation receives the input focus. <para/>
        /// For FormField. 
        /// </summary>
        public PdfAction OnReceiveFocus { get => GetValueAsType("Fo"); set => SetValue("Fo", value); }

        /// <summary>
        /// Gets or sets the action performed when the page containing the annotation is opened.
        /// </summary>
        public PdfAction OnOpenPage { get => GetValueAsType("PO"); set => SetValue("PO", value); }

        /// <summary>
        /// Gets or sets the action performed when the page containing the annotation is closed.
        /// </summary>
        public PdfAction OnClosePage { get => GetValueAsType("PC"); set => SetValue("PC", value); }

        /// <summary>
        /// Gets or sets the action performed when the page containing the annotation is shown.
        /// </summary>
        public PdfAction OnShowPage { get => GetValueAsType("PV"); set => SetValue("PV", value); }

        /// <summary>
        /// Gets or sets the action performed when the page containing the annotation is hidden.
        /// </summary>
        public PdfAction OnHidePage { get => GetValueAsType("PI"); set => SetValue("PI", value); }

        /// <summary>
        /// Gets or sets the action performed when the annotation loses the input focus. <para/>
        /// For FormField
        /// </summary>
        public PdfAction OnLostFocus { get => GetValueAsType("Bl"); set => SetValue("Bl", value); }

        /// <summary>
        /// Gets or sets the action performed when the user modifies a character in the field. <para/>
        /// For FormField.
        /// </summary>
        public PdfAction OnModifyCharacter { get => GetValueAsType("K"); set => SetValue("K", value); }

        /// <summary>
        /// Gets or sets the action performed when the field’s value is changed.
        /// </summary>
        public PdfAction OnValidate { get => GetValueAsType("V"); set => SetValue("V", value); }

        /// <summary>
        /// Gets or sets the action performed before the field is formatted to display its current value. 
        /// </summary>
        public PdfAction OnFormat { get => GetValueAsType("F"); set => SetValue("F", value); }

        /// <summary>
        /// Gets or sets the action performed when the field is recalculated.
        /// </summary>
        public PdfAction OnCalculate { get => GetValueAsType("C"); set => SetValue("C", value); }
    }
}
