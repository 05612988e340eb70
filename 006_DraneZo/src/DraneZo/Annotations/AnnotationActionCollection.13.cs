namespace DraneZo.Annotations
{
    /// <summary>
    /// Typed access to an annotation's event actions. Each property reads and writes one entry of
    /// the base collection under a key taken from StringTable.
    /// </summary>
    public sealed class AnnotationActionCollection : BaseActionCollection
    {
        /// <summary>
        /// Gets or sets value of action triggered when mouse cursor enters annotation's active area.
        /// </summary>
        public PdfAction OnEnter
        {
            // The getter and setter must pass the same StringTable id. If they differ, the
            // property writes an entry it never reads back.
            get => GetValue(StringTable.GetString(-566726319));
            set => SetValue(StringTable.GetString(-566726319), value);
        }

        /// <summary>
        /// Gets or sets value of action triggered when mouse cursor exits annotation's active area.
        /// </summary>
        public PdfAction OnExit
        {
            get => GetValue(StringTable.GetString(-566726191));
            set => SetValue(StringTable.GetString(-566726191), value);
        }

        /// <summary>
        /// Gets or sets value of action triggered when mouse button is pressed inside annotation's active area.
        /// </summary>
        public PdfAction OnPressMouseBtn
        {
            get => GetValue(StringTable.GetString(-566615824));
            set => SetValue(StringTable.GetString(-566615824), value);
        }

        /// <summary>
        /// Gets or sets value of action triggered when mouse button is released inside annotation's active area.
        /// </summary>
        public PdfAction OnReleaseMouseBtn
        {
            get => GetValue(StringTable.GetString(-566726215));
            set => SetValue(StringTable.GetString(-566726215), value);
        }

        /// <summary>
        /// Gets or sets value of action triggered when annotation receives input focus.
        /// </summary>
        public PdfAction OnReceiveFocus
        {
            get => GetValue(StringTable.GetString(-567089033));
            set => SetValue(StringTable.GetString(-567089033), value);
        }

        /// <summary>
        /// Gets or sets value of action triggered when annotation's page is opened.
        /// </summary>
        public PdfAction OnOpenPage
        {
            // OnOpenPage, OnClosePage, OnShowPage and OnHidePage each use their own id. Keep the
            // ids distinct, or two events would share one stored action.
            get => GetValue(StringTable.GetString(-567089032));
            set => SetValue(StringTable.GetString(-567089032), value);
        }

        /// <summary>
        /// Gets or sets value of action triggered when annotation's page is closed.
        /// </summary>
        public PdfAction OnClosePage
        {
            get => GetValue(StringTable.GetString(-566268349));
            set => SetValue(StringTable.GetString(-566268349), value);
        }

        /// <summary>
        /// Gets or sets value of action triggered when annotation's page is visible.
        /// </summary>
        public PdfAction OnShowPage
        {
            get => GetValue(StringTable.GetString(-567089023));
            set => SetValue(StringTable.GetString(-567089023), value);
        }

        /// <summary>
        /// Gets or sets value of action triggered when annotation's page is invisible.
        /// </summary>
        public PdfAction OnHidePage
        {
            get => GetValue(StringTable.GetString(-567089014));
            set => SetValue(StringTable.GetString(-567089014), value);
        }

        /// <summary>
        /// Gets or sets value of action triggered when annotation loses input focus.
        /// </summary>
        public PdfAction OnLostFocus
        {
            get => GetValue(StringTable.GetString(-567089005));
            set => SetValue(StringTable.GetString(-567089005), value);
        }

        /// <summary>
        /// Gets or sets value of action triggered by user typing a keystroke into combo box or text field.
        /// </summary>
        public PdfAction OnModifyCharacter
        {
            // OnModifyCharacter, OnValidate, OnFormat and OnCalculate are described for combo
            // boxes, text fields and form recalculation. They are still read and written here like
            // any other entry.
            get => GetValue(StringTable.GetString(-566726279));
            set => SetValue(StringTable.GetString(-566726279), value);
        }

        /// <summary>
        /// Gets or sets value of action triggered when combo box or text field loses input focus.
        /// </summary>
        public PdfAction OnValidate
        {
            get => GetValue(StringTable.GetString(-566726207));
            set => SetValue(StringTable.GetString(-566726207), value);
        }

        /// <summary>
        /// Gets or sets value of action triggered before combo box or text field is displayed.
        /// </summary>
        public PdfAction OnFormat
        {
            get => GetValue(StringTable.GetString(-566726311));
            set => SetValue(StringTable.GetString(-566726311), value);
        }

        /// <summary>
        /// Gets or sets value of action triggered when form recalculates.
        /// </summary>
        public PdfAction OnCalculate
        {
            // Any property added to this class also needs a line in
            // AnnotationCollection.UpdateActionsProperties, or its script parameters are never
            // refreshed.
            get => GetValue(StringTable.GetString(-566726327));
            set => SetValue(StringTable.GetString(-566726327), value);
        }
    }
}
