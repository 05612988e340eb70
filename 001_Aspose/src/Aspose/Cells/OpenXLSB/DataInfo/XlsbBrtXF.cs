/*
 * Plain data holder for one cell-format entry: alignment, text rotation and indent, wrap and
 * shrink options, protection flags, six 16-bit ids, and flags telling which groups apply. The
 * constructor fixes the starting values, so code that fills an instance only needs to set what
 * differs from them.
 */
using Aspose.Cells.OpenXLSB.Record;
using Aspose.Cells.OpenXML;
using System;

namespace Aspose.Cells.OpenXLSB.DataInfo
{
    internal class XlsbBrtXF
    {
        /// <summary>
        /// Set to -1 by the constructor, as is OriginId; every other id starts at 0.
        /// </summary>
        internal int Index;
        internal bool IsCellStyle;

        internal TextAlignmentType Horizontal;
        internal TextAlignmentType Vertical;
        internal int TextRotation;
        internal bool IsWrapText;
        internal int Indent;
        internal bool IsShrinkToFit;
        internal bool IsLocked;
        internal bool IsHidden;
        internal bool IsSxButton;
        internal bool Is123Prefix;

        internal Int16 NumFmtId;
        internal Int16 FontId;
        internal Int16 FillId;
        internal Int16 BorderId;
        internal Int16 XfId;
        internal Int16 OriginId;


        internal TextDirectionType TextDirection;


        /// <summary>
        /// All six apply flags start false here and are cleared again in the constructor.
        /// </summary>
        internal bool IsApplyNumberFormat = false;
        internal bool IsApplyFont = false;
        internal bool IsApplyFill = false;
        internal bool IsApplyBorder = false;
        internal bool IsApplyAlignment = false;
        internal bool IsApplyProtection = false;


        /// <summary>
        /// Defaults are horizontal General, vertical Center, cells locked, and everything else zero
        /// or false; TextDirection, IsSxButton and Is123Prefix are not touched and keep the default
        /// value of their types.
        /// </summary>
        internal XlsbBrtXF()
        {
            Index = -1;
            IsCellStyle = false;
            NumFmtId = 0;
            FontId = 0;
            FillId = 0;
            BorderId = 0;
            XfId = 0;
            OriginId = -1;
            IsApplyNumberFormat = false;
            IsApplyFont = false;
            IsApplyFill = false;
            IsApplyBorder = false;
            IsApplyAlignment = false;
            IsApplyProtection = false;
            Horizontal = TextAlignmentType.General;
            Vertical = TextAlignmentType.Center;
            TextRotation = 0;
            IsWrapText = false;
            Indent = 0;
            IsShrinkToFit = false;
            IsLocked = true;
            IsHidden = false;
        }
    }
}
