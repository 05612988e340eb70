namespace  Aspose.Cells.OpenXML {
    #region Using Directive

    using System;
    using Aspose.Cells.Drawing;
    using Aspose.Cells;
    using Aspose.Cells.Xml;
    using Aspose.Cells.Internal.Porting;
    using System.Text;

    #endregion Using Directive

    #region ExpCtrPr

    /// <summary>
    /// This is a control property are a very simple XML part.
    /// 
    /// the value of this xml file:
    /// 
    /// 
    /// Element         					Description
    /// 
    /// formControlPr           Specifies the control properties stored for form controls. This element contains a series of child 
    /// attributes which specify the control properties for both Check Boxes and Option Button controls. 
    /// 
    ///  Attribute							Description
    /// 
    /// dropLines          Specifies the number of lines which will be displayed when this drop down control is 
    /// activated. If the number of items in the list control exceeds this number then a scroll bar will 
    /// added to the control. 
    /// dropStyle           Specifies the style of the combo box for this combo box form control. 
    /// dx          Specifies the amount the control should be moved in the horizontal direction 
    /// fmlaLink           Specifies the value of the linked cell for this form control. 
    /// fmlaRange           Specifies the range of values associated with this form control. 
    /// noThreeD           Specifies whether this form control shall have some addition shading added to its placement 
    /// within the sheet. 
    /// sel           Specifies the currently selected item in this form control, this is interpreted in a zero-based 
    /// manner. An implied value of zero is assigned based on this value. 
    /// selType           Specifies the type of selection which will occur within this control. 
    /// val           Specifies the current value for this form control. 
    /// checked           Specifies that a check box is checked. 
    /// </summary>
    #endregion
    internal class CtrPropWriter : EntryWriter {
        /// <summary>
        /// Writes the form control properties part for one control. objectType and the
        /// type-specific attributes come first, then the linked cell and the input range.
        /// </summary>
        DataExpControl dataExpControl;
        private DataExpWorksheet _expWorksheetData;
        internal CtrPropWriter(DataExpControl dataExpControl, DataExpWorksheet expWorksheetData) {
            this._expWorksheetData = expWorksheetData;
            this.dataExpControl = dataExpControl;
        }

        internal override void Write(XmlTextWriter writer) {
            Shape shape = dataExpControl.Shape;
            writer.WriteStartDocument();
            writer.WriteStartElement("formControlPr");
            writer.WriteAttributeString("xmlns", Ecma376SchemasConst.Main200909);
            //objectType
            switch (shape.MsoDrawingType) {
                case MsoDrawingType.ScrollBar:
                    writer.WriteAttributeString("objectType", "Scroll");
                    ScrollBar scrollBar = (ScrollBar)shape;
                    WritePageScroll(writer, scrollBar.Dx, scrollBar.CurrentValue, scrollBar.Min, scrollBar.Max, scrollBar.IncrementalChange, scrollBar.PageChange, scrollBar.IsHorizontal, scrollBar.Shadow);
                    break;
                case MsoDrawingType.Spinner:
                    writer.WriteAttributeString("objectType", "Spin");
                    Spinner spinner = (Spinner)shape;
                    WritePageScroll(writer, spinner.Dx, spinner.CurrentValue, spinner.Min, spinner.Max, spinner.IncrementalChange, spinner.PageChange, spinner.IsHorizontal, spinner.Shadow);
                    break;
                case MsoDrawingType.Button:
                    writer.WriteAttributeString("objectType", "Button");
                    Button button = (Button)shape;
                    // lockText is written only when set, so an unlocked button gets no attribute.
                    if (button.LockText)
                        writer.WriteAttributeString("lockText", "1");
                    break;
                case MsoDrawingType.ListBox:
                    writer.WriteAttributeString("objectType", "List");
                    WriteListBox(writer);
                    break;
                case MsoDrawingType.GroupBox:
                    writer.WriteAttributeString("objectType", "GBox");
                    // noThreeD="1" is written only when the control has no shadow. The same rule
                    // is used for every control type below.
                    if (!shape.HasShadow) {
                        writer.WriteAttributeString("noThreeD", "1");
                    }
                    break;
                case MsoDrawingType.ComboBox:
                    writer.WriteAttributeString("objectType", "Drop");
                    WriteComboBox(writer);
                    break;
                case MsoDrawingType.CheckBox:
                    // Check boxes and radio buttons write their own objectType inside their
                    // helpers.
                    WriteCheckBox(writer);
                    break;
                case MsoDrawingType.RadioButton:
                    WriteRadioButton(writer);
                    break;
                default:
                    // Any other shape type takes its objectType name from the VML drawing export.
                    string objType = ExpVmlDrawing.GetObjectType(shape);
                    writer.WriteAttributeString("objectType", objType);
                    break;
            }
            // Whether fmlaLink is written depends on the raw field; the value written comes from
            // the LinkedCell property.
            if (shape.m_linkedCell != null) {
                var attrName = "fmlaLink";
                writer.WriteAttributeString(attrName, shape.LinkedCell);
            }

            // Only list and combo boxes carry fmlaRange, and only when the input range resolves to
            // a non-null formula.
            switch (shape.MsoDrawingType) {
                case MsoDrawingType.ListBox:
                case MsoDrawingType.ComboBox:

                    string range = _expWorksheetData.ExpData.GetShapeFormula(shape, shape.m_inputRange);
                    if (range != null) {
                        writer.WriteAttributeString("fmlaRange", range);
                    }
                    break;
            }
            writer.WriteEndElement();
            writer.WriteEndDocument();
        }

        private void WriteRadioButton(XmlTextWriter writer) {
            RadioButton radio = (RadioButton)dataExpControl.Shape;
            writer.WriteAttributeString("objectType", "Radio");
            // An unchecked radio button writes no checked attribute.
            if (radio.IsChecked) {
                writer.WriteAttributeString("checked", "Checked");
            }
            if (radio.LockText)
                writer.WriteAttributeString("lockText", "1");
            if (!radio.HasShadow) {
                writer.WriteAttributeString("noThreeD", "1");
            }
        }

        private void WriteCheckBox(XmlTextWriter writer) {
            CheckBox checkBox = (CheckBox)dataExpControl.Shape;
            writer.WriteAttributeString("objectType", "CheckBox");
            // Any value other than Checked or Mixed writes no checked attribute, which leaves the
            // box unchecked.
            switch (checkBox.CheckedValue) {
                case CheckValueType.Checked:
                    writer.WriteAttributeString("checked", "Checked");
                    break;
                case CheckValueType.Mixed:
                    writer.WriteAttributeString("checked", "Mixed");
                    break;
            }
            if (checkBox.LockText)
                writer.WriteAttributeString("lockText", "1");
            if (!checkBox.HasShadow) {
                writer.WriteAttributeString("noThreeD", "1");
            }
        }

        private void WriteComboBox(XmlTextWriter writer) {
            ComboBox comboBox = (ComboBox)dataExpControl.Shape;
            writer.WriteAttributeString("dropLines", OpenXMLUtil.CvtToString(comboBox.DropDownLines));
            // dropStyle is always "Combo", whatever the combo box's other settings are.
            writer.WriteAttributeString("dropStyle", "Combo");
            writer.WriteAttributeString("dx", OpenXMLUtil.CvtToString(comboBox.Dx));
            if (!comboBox.HasShadow) {
                writer.WriteAttributeString("noThreeD", "1");
            }
            // sel is one-based, and no selection becomes 0. SelectedIndex -1 gives 0, and index 2
            // gives 3.
            int selIndex = Math.Max(0, comboBox.SelectedIndex + 1);
            writer.WriteAttributeString("sel", OpenXMLUtil.CvtToString(selIndex));
        }

        /// <summary>
        /// Writes the shared scroll bar and spinner attributes. Both kinds of control carry the
        /// same set of values.
        /// </summary>
        private void WritePageScroll(XmlTextWriter writer, int dx, int currentValue, int min, int max, int incrementalChange, int pageChange, bool horizontal, bool shadow) {
            writer.WriteAttributeString("dx", OpenXMLUtil.CvtToString(dx));
            if (horizontal)
                writer.WriteAttributeString("horiz", "1");
            writer.WriteAttributeString("inc", OpenXMLUtil.CvtToString(incrementalChange));
            writer.WriteAttributeString("max", OpenXMLUtil.CvtToString(max));
            writer.WriteAttributeString("min", OpenXMLUtil.CvtToString(min));
            if (!shadow) {
                writer.WriteAttributeString("noThreeD", "1");
            }
            writer.WriteAttributeString("page", OpenXMLUtil.CvtToString(pageChange));
            writer.WriteAttributeString("val", OpenXMLUtil.CvtToString(currentValue));
        }

        private void WriteListBox(XmlTextWriter writer) {
            ListBox listBox = (ListBox)dataExpControl.Shape;
            writer.WriteAttributeString("dx", OpenXMLUtil.CvtToString(listBox.Dx));
            // multiSel is written only in multi-select mode. It lists the selected indices
            // one-based, joined by ", ", so [0, 2] gives "1, 3". With no selection it is written
            // empty.
            if (listBox.SelectionType == SelectionType.Multi) {
                if (listBox.Selectlist != null && listBox.Selectlist.Count > 0) {
                    StringBuilder sb = new StringBuilder(PalFormatter.IntToStr((ushort)listBox.Selectlist[0] + 1));
                    for (int i = 1; i < listBox.Selectlist.Count; i++)
                        sb.Append(", ").Append(PalFormatter.IntToStr((ushort)listBox.Selectlist[i] + 1));
                    writer.WriteAttributeString("multiSel", sb.ToString());
                } else {
                    writer.WriteAttributeString("multiSel", "");
                }
            }

            if (!listBox.Shadow)
                writer.WriteAttributeString("noThreeD", "1");
            // sel is the one-based selected index.
            int selIndex = listBox.SelectedIndex + 1;
            writer.WriteAttributeString("sel", OpenXMLUtil.CvtToString(selIndex));
            string mode = "single";
            switch (listBox.SelectionType) {
                case SelectionType.Single:
                    mode = "single";
                    break;
                case SelectionType.Multi:
                    mode = "multi";
                    break;
                case SelectionType.Extend:
                    mode = "extended";
                    break;
                // Selection types not matched here fall back to "single".
                default:
                    mode = "single";
                    break;
            }
            writer.WriteAttributeString("selType", mode);
            // val carries the index of the first item shown in the list.
            writer.WriteAttributeString("val", OpenXMLUtil.CvtToString(listBox.FirstItemIndex));
        }
    }
}
