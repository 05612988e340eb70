/*
 * Writes the XML part of one ActiveX control: a single ax:ocx element. It carries a class id, a
 * persistence attribute and, when binary data is attached, a relationship reference to it. For a
 * barcode control, the element also holds its properties as ax:ocxPr name/value children. The
 * first constructor supplies raw persisted bytes and the second a control object. Write reads
 * whichever one was given.
 */
namespace  Aspose.Cells.OpenXML {
    #region Using Directive

    using System;
    using Aspose.Cells.Drawing.ActiveXControls;
    using Aspose.Cells.Xml;
    using Aspose.Cells.Internal.Porting;

    #endregion Using Directive

    internal class ActiveXWriter : EntryWriter {
        #region ...ctor...

        /// <summary>
        /// With this constructor _control stays null, so Write adds no ax:ocxPr children. It does
        /// write r:id, as long as data is non-null.
        /// </summary>
        internal ActiveXWriter(String classId, byte[] data, ActiveXPersistenceType persistenceType) {
            _classId = classId;
            this.data = data;
            this.persistenceType = persistenceType;
        }

        /// <summary>
        /// With this constructor data stays null, so Write emits no r:id. The class id cannot be
        /// derived here, so it must be passed in.
        /// </summary>
        internal ActiveXWriter(String classId, ActiveXControl activeXControl, ActiveXPersistenceType persistenceType) {
            _classId = classId;
            _control = activeXControl;
            this.persistenceType = persistenceType;
        }

        #endregion ...ctor...

        #region Write

        internal override void Write(XmlTextWriter xmlWriter) {
            xmlWriter.WriteStartElement("ax:ocx");

            // With no class id given, the first 16 bytes of the data are read as a Guid and
            // wrapped in braces. Data shorter than 16 bytes makes Array.Copy throw.
            if (_classId == null && data != null) {
                byte[] guidData = new byte[16];
                Array.Copy(data, 0, guidData, 0, guidData.Length);
                Guid guid = new Guid(guidData);
                _classId = "{" + guid.ToString() + "}";
            }

            xmlWriter.WriteAttributeString("ax:classid", _classId);
            // The id is fixed at "rId1", the same id that RelHashMap.CreateOneRel gives its lone
            // relationship.
            if (data != null)
                xmlWriter.WriteAttributeString("r:id", "rId1");

            xmlWriter.WriteAttributeString("xmlns:ax", "http://schemas.microsoft.com/office/2006/activeX");


            String persistence;
            // Any other persistence type leaves persistence null, and the ax:persistence attribute
            // is skipped.
            switch (persistenceType) {
                case ActiveXPersistenceType.StreamInit:
                    persistence = "persistStreamInit";
                    break;
                case ActiveXPersistenceType.Storage:
                    persistence = "persistStorage";
                    break;
                case ActiveXPersistenceType.PropertyBag:
                    persistence = "persistPropertyBag";
                    break;
                default:
                    persistence = null;
                    break;
            }

            if (persistence != null)
                xmlWriter.WriteAttributeString("ax:persistence", persistence);
            xmlWriter.WriteAttributeString("xmlns:r", Ecma376SchemasConst.Relationships);

            // Only the BarCode control type writes properties. Other control types produce an
            // empty ax:ocx element.
            if (_control != null) {
                switch (_control.Type) {
                    case ControlType.BarCode:
                        WriteBarcode(xmlWriter);
                        break;
                }
            }

            xmlWriter.WriteEndElement();
            xmlWriter.Flush();
        }

        /// <summary>
        /// Writes eleven properties in a fixed order. Integers go through PalFormatter.IntToStr,
        /// ShowData becomes "1" or "0", Value is written as it stands, and the colors are written
        /// as their OLE color integers.
        /// </summary>
        private void WriteBarcode(XmlTextWriter xmlWriter) {
            BarCodeActiveXControl barCodeActiveXControl = (BarCodeActiveXControl)_control;
            WriteElementValue(xmlWriter, "_cx", PalFormatter.IntToStr(barCodeActiveXControl._cx));
            WriteElementValue(xmlWriter, "_cy", PalFormatter.IntToStr(barCodeActiveXControl._cy));
            WriteElementValue(xmlWriter, "Style", PalFormatter.IntToStr(barCodeActiveXControl._style));
            WriteElementValue(xmlWriter, "SubStyle", PalFormatter.IntToStr(barCodeActiveXControl._subStyle));
            WriteElementValue(xmlWriter, "Validation", PalFormatter.IntToStr(barCodeActiveXControl._validation));
            WriteElementValue(xmlWriter, "LineWeight", PalFormatter.IntToStr(barCodeActiveXControl._lineWight));
            WriteElementValue(xmlWriter, "Direction", PalFormatter.IntToStr(barCodeActiveXControl._direction));
            WriteElementValue(xmlWriter, "ShowData", barCodeActiveXControl._showData ? "1" : "0");
            WriteElementValue(xmlWriter, "Value", barCodeActiveXControl._value);
            WriteElementValue(xmlWriter, "ForeColor", PalFormatter.IntToStr(barCodeActiveXControl.ForeOleColor));
            WriteElementValue(xmlWriter, "BackColor", PalFormatter.IntToStr(barCodeActiveXControl.BackOleColor));
        }

        /// <summary>
        /// Each property becomes its own ax:ocxPr element, carrying the name and the value as
        /// attributes.
        /// </summary>
        private void WriteElementValue(XmlTextWriter xmlWriter, String name, String value) {
            xmlWriter.WriteStartElement("ax:ocxPr");
            xmlWriter.WriteAttributeString("ax:name", name);
            xmlWriter.WriteAttributeString("ax:value", value);
            xmlWriter.WriteEndElement();
        }

        #endregion Write

        #region Fields

        /// <summary>
        /// These fields are set by the constructors. Write replaces _classId when it derives one
        /// from the data.
        /// </summary>
        private byte[] data;
        private String _classId;
        private ActiveXPersistenceType persistenceType;
        private ActiveXControl _control = null;

        #endregion Fields
    }
}
