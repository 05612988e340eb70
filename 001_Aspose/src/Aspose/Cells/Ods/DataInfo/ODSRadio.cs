namespace Aspose.Cells.Ods.DataInfo
{
    /// <summary>
    /// Represents the radio button control shape of the hoster shape.
    /// </summary>
    /// <remarks><para>Radio button.
    /// The <b>RadioControl</b> element represents an option in a group in a form, it has the form { forms || 5.1.2 common
    /// radio button attributes } element-attlist radio.
    /// </para>
    /// <para>WARNINGS: Radio button shape may do not have shape element. But different with the normal shapes,
    /// the radio button will have the child elements with namespace form.
    /// </para>
    /// </remarks>
    internal class ODSRadio : ODSFormControl
    {
        /// <summary>
        /// Determine whether the control is checked.
        /// </summary>
        /// <remarks><para>Two radio button nested in a section element, only the value of <b>Selected</b> of the
        /// second one is true. Then only the second radio button shows checked.</para>
        /// <para>
        /// &lt;draw:frame draw:z-index="17" draw:name="RadioB" draw:style-name="gr4" draw:text-style-name="P17"
        /// svg:width="0.7134in" svg:height="0.1417in" svg:x="2.458in" svg:y="1.8539in"&gt;
        /// &lt;draw:text-box&gt;
        /// &lt;text:section text:style-name="Sect4" text:name="Section6"&gt;
        /// &lt;draw:control draw:control="control12" draw:z-index="19" draw:name="RadioButton2"
        /// draw:style-name="gr5" draw:text-style-name="P17" svg:width="0.1394in" svg:height="0.1417in"
        /// svg:x="2.537in" svg:y="1.8539in"&gt;
        /// &lt;form:form form:allow-deletes="false" form:allow-inserts="false"
        /// form:apply-filter="true"&gt;
        /// &lt;form:properties&gt;
        /// &lt;form:property form:property-name="CurrentState" form:property-type="string" form:value="none"
        /// /&gt;
        /// &lt;form:property form:property-name="DefaultState" form:property-type="string" form:value="not-
        /// active"/&gt;
        /// &lt;/form:properties&gt;
        /// &lt;form:radio form:name="RadioButton2" form:value="1" form:current-selected="false"
        /// form:id="control12" form:label="RadioButton2" form:successful="false"/&gt;
        /// &lt;/form:form&gt;
        /// &lt;/draw:control&gt;
        /// &lt;draw:control draw:control="control13" draw:z-index="21" draw:name="RadioButton1"
        /// draw:style-name="gr5" draw:text-style-name="P17" svg:width="0.4291in" svg:height="0.1417in"
        /// svg:x="2.6768in" svg:y="1.8539in"&gt;
        /// &lt;form:form form:allow-deletes="false" form:allow-inserts="false"
        /// form:apply-filter="true"&gt;
        /// &lt;form:properties&gt;
        /// &lt;form:property form:property-name="CurrentState" form:property-type="string" form:value="none"
        /// /&gt;
        /// &lt;form:property form:property-name="DefaultState" form:property-type="string" form:value="not-active" /&gt;
        /// &lt;/form:properties&gt;
        /// &lt;form:radio form:name="RadioButton1" form:value="1" form:current-selected="true"
        /// form:id="control13" form:label="RadioButton1" form:successful="false"/&gt;
        /// &lt;/form:form&gt;
        /// &lt;/draw:control&gt;
        /// &lt;/text:section&gt;
        /// &lt;/draw:text-box&gt;
        /// &lt;/draw:frame&gt;
        /// </para>
        /// <para>Checkbox radio.
        /// The <b>DefaultstateRadiocheckProperty</b> attributes describes the current-selected value of the radio
        /// button control it applies to.
        /// attlist.radio &amp;= attribute form:default-state { ODF.boolean }?</para>
        /// </remarks>
        internal bool Selected = false;

        /// <summary>
        /// Initializes a new instance of the ODSRadio class.
        /// </summary>
        public ODSRadio()
        {
            // Selected starts false, so a radio that is never set reads as unchecked. It is a
            // plain flag, unlike the check box's CurrentState string. In the sample, both buttons
            // share a section and the same form:value, and only form:current-selected tells them
            // apart. No field here records which buttons form a group, so each button's flag is
            // read on its own. The CurrentState and DefaultState property strings in the sample
            // are separate from this flag.
            this.ControlType = "radio";
        }          
    }
}
