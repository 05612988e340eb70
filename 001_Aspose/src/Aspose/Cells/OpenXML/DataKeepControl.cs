/*
 * Kept record for a form or ActiveX control. RelType decides which kind it is, and ActiveX data is
 * loaded on demand through ActiveXControlReader.
 */
using Aspose.Cells.Drawing;
using Aspose.Cells.Drawing.ActiveXControls;

namespace Aspose.Cells.OpenXML
{
    internal class DataKeepControl : DataImpObject
    {
        internal string RelType = null;
        internal string AutoPict = null;
        internal string AltText = null;
        internal bool Locked = true;
        internal byte[] FormsData = null;

        internal DataKeepControl(bool alternate)
            : base(alternate)
        {

        }
        internal ActiveXControl m_ActiveXControl = null;

        internal bool IsFormsControl
        {
            get
            {
                return this.RelType == "http://schemas.openxmlformats.org/officeDocument/2006/relationships/ctrlProp";
            }
            set
            {
                // Setting false stores the control relationship type, so any other RelType is
                // replaced once the setter is used.
                RelType = value ? "http://schemas.openxmlformats.org/officeDocument/2006/relationships/ctrlProp"
                    : "http://schemas.openxmlformats.org/officeDocument/2006/relationships/control";
            }
        }

        /// <summary>
        /// Form controls return null. Otherwise the control is loaded on first use and its Data is
        /// returned, or null if loading left no control.
        /// </summary>
        internal byte[] GetData(Shape shape, Workbook workbook)
        {
            if (IsFormsControl)
            {
                return null;
            }
            if (m_ActiveXControl == null)
            {
                ActiveXControlReader.LoadData(this, shape, workbook);
            }
            if (m_ActiveXControl != null)
            {
                return m_ActiveXControl.Data;
            }
            return null;
        }

        internal ActiveXControl GetActiveXControl(Shape shape, Workbook workbook)
        {
            // Reads again on every call, with no cache check as in GetData, and returns whatever
            // m_ActiveXControl holds after the read.
            ActiveXControlReader obj = new ActiveXControlReader();
            obj.Read(this, shape, workbook);
            return m_ActiveXControl;
        }

        internal bool IsNew
        {
            get
            {
                // A record with no imported entry name was not read from a file.
                return ImpEntryName == null;
            }
        }

        internal void Copy(Shape shape, DataKeepControl source, CopyOptions options)
        {
            RelType = source.RelType;
            ShapeId = source.ShapeId;
            if (shape != null)
            {
                // Copies within the same sheet get the new shape's SpId appended so names stay
                // distinct: "CheckBox1" on shape 1030 becomes "CheckBox1_1030".
                if (options != null && options.IsInSameSheet)
                {
                    Name = source.Name + "_" + shape.SpId.ToString();
                }
                else
                {
                    this.Name = source.Name;
                }
            }
            else
            {
                this.Name = source.Name;
            }
            ImpEntryName = source.ImpEntryName;

            // The source's control object is taken over as is rather than reloaded.
            m_ActiveXControl = source.m_ActiveXControl;
        }
    }
}
