using System.Collections;

namespace Aspose.Cells.Ods.DataInfo
{
    /// <summary>
    /// Represents the List box control shape of the hoster shape.
    /// </summary>
    /// <remarks><para>List box control.
    /// The <b>ListboxControl</b> element reprents a list box control, it has the form { form:listbox-attlist, form:option* } element-attlist listbox.
    /// The <b>ListoptionControl</b> element represents an item in a list box, it has the form {empty} element-attlist option
    /// </para><para>WARNINGS: Listbox shape may do not have shape element. But different with the normal shapes,
    /// the lisbox will have the child elements with namespace form.</para>
    /// </remarks>
    internal class ODSListbox : ODSFormControl
    {
        /// <summary>
        /// This stays null until assigned, since no list is created by default, so check it before
        /// iterating.
        /// </summary>
        internal ArrayList Options;

        /// <summary>
        /// Initializes a new instance of the ODSListbox class.
        /// </summary>
        public ODSListbox()
        {
            // This matches the listbox element name.
            this.ControlType = "listbox";
        }         
    }
}
