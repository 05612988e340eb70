namespace Aspose.Cells.Ods.DataInfo
{
    /// <summary>
    /// Represents the check box control shape of the hoster shape.
    /// </summary>
    /// <remarks><para>Check box.
    /// The <b>CheckboxControl</b> element represents a check box control, it has the form 
    /// { forms || 5.1.3.1 common button attributes} element-attlist checkbox.
    /// </para>
    /// <para>WARNINGS: Checkbox shape may do not have shape element. But different with the normal shapes,
    /// the checkbox will have the child elements with namespace form.</para>
    /// </remarks>
    internal class ODSCheckbox : ODSFormControl
    {
        /// <summary>
        /// The current state of a toggle button.
        /// States are "checked", "unchecked" and "unknown".
        /// </summary>
        /// <remarks><para>Checkbox shape sample
        /// &lt;draw:control draw:control="control6" draw:z-index="15" draw:name="CheckBox1" draw:style-
        /// name="gr2" draw:text-style-name="P16" svg:width="0.4228in" svg:height="0.1594in" svg:x="1.35in"
        /// svg:y="0.9835in"&gt;
        /// &lt;form:form&gt;
        /// &lt;form:properties&gt;
        /// &lt;form:property form:property-name="CurrentState" form:property-type="string" form:value="unchecked"
        /// /&gt;
        /// &lt;/form:properties&gt;
        /// &lt;form:checkbox form:name="CheckBox1" form:current-state="unchecked" form:id="control6"
        /// form:label="CheckBox1" form:visual-effect="flat"/&gt;
        /// &lt;text:p&gt;CheckBox1&amp;#160;&lt;/text:p&gt;
        /// &lt;/form:form&gt;
        /// &lt;/draw:control&gt;
        /// </para>
        /// </remarks>
        internal string CurrentState;

        /// <summary>
        /// Initializes a new instance of the ODSCheckbox class.
        /// </summary>
        public ODSCheckbox()
        {
            // This matches the local name of the form:checkbox element in the sample. CurrentState
            // keeps the raw attribute text, which the sample shows as checked, unchecked or
            // unknown. It is null until set and is never turned into a boolean here.
            this.ControlType = "checkbox";
        } 
    }
}
