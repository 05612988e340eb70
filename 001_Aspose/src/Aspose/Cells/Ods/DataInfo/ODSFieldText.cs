namespace Aspose.Cells.Ods.DataInfo
{
    /// <summary>
    /// Fixed text control.
    /// </summary>
    /// <remarks><para>Fixed text control.
    /// The <b>FixedTextControl</b> element represents a label control, it has the form { forms || 4.13.11 fixed-text
    /// attributes } element-attlist fixed-text.
    /// </para>
    /// <para>WARNINGS: Field text shape may do not have shape element. But different with the normal shapes,
    /// the field text will have the child elements with namespace form.
    /// </para>
    /// </remarks>
    internal class ODSFieldText : ODSFormControl
    {
        /// <summary>
        /// The for of the field text.
        /// </summary>
        internal string For;

        /// <summary>
        /// Initializes a new instance of the ODSFieldText class.
        /// </summary>
        public ODSFieldText()
        {
            // This matches the fixed-text element name. For keeps the raw attribute text and is
            // null until set.
            this.ControlType = "fixed-text";
        } 
    }
}
