namespace Aspose.Cells.Ods.DataInfo
{
    /// <summary>
    /// Represents the comobox control shape of the hoster shape.
    /// </summary>
    /// <remarks><para>Combo box.
    /// The ComboboxControl element represents a combo box control consisting of an optional list box and
    /// optional non-editable or editable text box, it has the form { forms || 4.13.9 list-and-value-propertiesattributes }
    /// element-attlist combobox.
    /// </para><para>WARNINGS: Combobox shape may do not have shape element. But different with the normal shapes,
    /// the combobox will have the child elements with namespace form.</para>
    /// </remarks>
    internal class ODSCombobox : ODSFormControl
    {

        /// <summary>
        /// Initializes a new instance of the ODSCombobox class.
        /// </summary>
        public ODSCombobox()
        {
            // This matches the combobox element name. The class adds no fields of its own, so all
            // of its settings live in the inherited fields.
            this.ControlType = "combobox";
        }
    }
}
