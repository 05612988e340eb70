using System;
using System.ComponentModel;
using Aspose.Cells.Drawing;
using Aspose.Cells.Rendering;
namespace Aspose.Cells.Drawing.Texts
{
    /// <summary>
    /// Represents the font of the text.
    /// </summary>
    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    [Obsolete("Use TextOptions class instead.")]
    public class ShapeFont : TextOptions
    {
        internal ShapeFont(WorksheetCollection e, object g) : base(e, g)
        {
        }
        /// <summary>
        /// Represents the foreground format of font text.
        /// </summary>
        public ShapeFormat FillFormat
        {
            get
            {
                // Delegates to the inherited format rather than to Format, so the two properties
                // may return different objects.
                return GetFormat();
            }
        }
        /// <summary>
        /// Represents the foreground format of font text.
        /// </summary>
        public ShapeFormat Format
        {
            get
            {
                // The format is created lazily once and then reused, so later edits to it persist
                // across reads.
                if (object.ReferenceEquals(this.mFillFormat,null))
                {
                    // Read the current color before creating the format, so the new solid fill
                    // keeps the text's existing color rather than any color the new format starts
                    // with.
                    SmartColor e = _InternalColor;
                    this.mFillFormat = new ShapeFormat(Sheets.GetWorksheetCollection(), this);
                    this.mFillFormat.InnerSetFillType(Aspose.Cells.FillType.Solid);
                    this.mFillFormat.Fill.SolidFill.InnerSmartColor = e;
                }
                return mFillFormat;
            }
        }
    }
}
