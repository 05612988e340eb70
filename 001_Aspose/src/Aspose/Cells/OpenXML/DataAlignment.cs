/*
 * Carries cell alignment between a Style and its OOXML form: GetDataAlignment reads a Style into a
 * new instance and SetDataToStyle writes one back. The setters for rotation, wrap, indent, shrink
 * and text direction record a bit in Option, and SetDataToStyle applies only the flagged ones
 * among these. A freshly constructed instance therefore writes nothing beyond its strings, justify
 * flag and relative indent. Negative rotation angles are stored as 90 minus the angle and mapped
 * back when applied.
 */
using System;
using Aspose.Cells.Drawing;
namespace Aspose.Cells.OpenXML
{
	internal class DataAlignment
	{
		private int m_TextRotation;
		private bool m_IsWrapText;
		private int m_Indent;
		private bool m_IsShrinkToFit;
		private TextDirectionType m_TextDirection;


		internal int RelativeIndent;
		internal String Horizontal;
		internal bool JustifyLastLine;
		internal String Vertical;
		internal TextAlignmentType HAlign;
		internal TextAlignmentType VAlign;

		public int TextRotation
		{
			get
			{
				return this.m_TextRotation;
			}
			set
			{
				this.m_TextRotation = value;
				this.SetModifiedFlag(StyleModifyFlag.Rotation);
			}
		}

		public bool IsWrapText
		{
			get
			{
				return this.m_IsWrapText;
			}
			set
			{
				this.m_IsWrapText = value;
				this.SetModifiedFlag(StyleModifyFlag.WrapText);
			}
		}

		public int Indent
		{
			get
			{
				return this.m_Indent;
			}
			set
			{
				this.m_Indent = value;
				this.SetModifiedFlag(StyleModifyFlag.Indent);
			}
		}

		public bool IsShrinkToFit
		{
			get
			{
				return this.m_IsShrinkToFit;
			}
			set
			{
				this.m_IsShrinkToFit = value;
				this.SetModifiedFlag(StyleModifyFlag.ShrinkToFit);
			}
		}

		public TextDirectionType TextDirection
		{
			get
			{
				return this.m_TextDirection;
			}
			set
			{
				this.m_TextDirection = value;
				this.SetModifiedFlag(StyleModifyFlag.TextDirection);
			}
		}
		/// <summary>
		/// Bits: 1 wrap, 2 indent, 4 rotation, 8 shrink-to-fit, 16 text direction. Any other flag
		/// reads as unmodified.
		/// </summary>
		private bool IsModified(StyleModifyFlag flag)
		{
			switch (flag)
			{
			case StyleModifyFlag.WrapText:
				return (this.Option & 1) != 0;
			case StyleModifyFlag.Indent:
				return (this.Option & 2) != 0;
			case StyleModifyFlag.Rotation:
				return (this.Option & 4) != 0;
			case StyleModifyFlag.ShrinkToFit:
				return (this.Option & 8) != 0;
			case StyleModifyFlag.TextDirection:
				return (this.Option & 16) != 0;
			default:
				return false;
			}
		}

		private void SetModifiedFlag(StyleModifyFlag flag)
		{
			switch (flag)
			{
			case StyleModifyFlag.WrapText:
				this.Option |= 1;
				break;
			case StyleModifyFlag.Indent:
				this.Option |= 2;
				break;
			case StyleModifyFlag.Rotation:
				this.Option |= 4;
				break;
			case StyleModifyFlag.ShrinkToFit:
				this.Option |= 8;
				break;
			case StyleModifyFlag.TextDirection:
				this.Option |= 16;
				break;
			}
		}

		
		/// <summary>
		/// Bit set of properties assigned through their setters. The constructor writes the backing
		/// fields directly and leaves it zero.
		/// </summary>
		private byte Option;
		internal DataAlignment()
		{
			this.Horizontal = null;
			this.Vertical = null;
			this.m_TextRotation = 0;
			this.m_IsWrapText = false;
			this.m_Indent = 0;
			this.m_IsShrinkToFit = false;
		}

		/// <summary>
		/// Compares only the alignment strings, wrap, shrink, rotation and direction. Indent,
		/// relative indent, justify-last-line, the enum alignments and Option are ignored.
		/// </summary>
		internal bool IsEqual(DataAlignment align)
		{
			return this.Horizontal == align.Horizontal && this.Vertical == align.Vertical && this.IsWrapText == align.IsWrapText && this.IsShrinkToFit == align.IsShrinkToFit && this.TextRotation == align.TextRotation && this.TextDirection == align.TextDirection;
		}

		internal void SetDataToStyle(Style style, bool isDxf)
		{
			if (this.Horizontal != null) style.HorizontalAlignment = OpenXMLUtil.HorizontalAlignFromString(this.Horizontal);
			if (this.JustifyLastLine) style.IsJustifyDistributed = true;
			if (this.Vertical != null) OpenXMLUtil.VerticalAlignFromString(style, this.Vertical);
			// A zero indent is never applied. For a dxf the value goes through
			// SetInternalIndentLevel unchecked; otherwise only values from 1 to 250 are assigned
			// and anything else is dropped.
			if (IsModified(StyleModifyFlag.Indent) && Indent != 0)
			{
				if (isDxf)
				{
					style.SetInternalIndentLevel(this.Indent);
				}
				else if (Indent >= 0 && !(Indent > 250)) style.IndentLevel = Indent;
			}

            // Relative indent is applied only for a dxf and only when it is nonzero.
            if (this.RelativeIndent != 0&isDxf)
            {
                style.RelativeIndent=this.RelativeIndent;
            }

			if (IsModified(StyleModifyFlag.WrapText))
			{
				style.IsTextWrapped = this.IsWrapText;
			}
			if (IsModified(StyleModifyFlag.ShrinkToFit))
			{
				style.ShrinkToFit = this.IsShrinkToFit;
			}

			if (IsModified(StyleModifyFlag.Rotation))
			{
				// 255 and values up to 90 pass through unchanged. Larger values map to 90 minus
				// the value, so 135 gives 90 - 135 = -45, undoing the encoding used in
				// GetDataAlignment.
				if ((this.TextRotation == 255) || (this.TextRotation <= 90))
					style.RotationAngle = this.TextRotation;

				else style.RotationAngle = 90 - this.TextRotation;
			}

			if (IsModified(StyleModifyFlag.TextDirection))
			{
				style.TextDirection = this.TextDirection;
			}
		}

		internal static DataAlignment GetDataAlignment(Style style)
		{
			bool isAlignmentApplied = style.IsAlignmentApplied;
			// When the style itself has no applied alignment, a parent XF index greater than 0 and
			// below CeilingXF lets the parent's flag decide. If neither has alignment applied,
			// null is returned.
			if (!isAlignmentApplied && style.ParentXFIndex > 0 && style.ParentXFIndex < style.Sheets.StylePool.CeilingXF)
			{
				Style refStyle = style.Sheets.StylePool.GetRefStyle(style.ParentXFIndex);
				isAlignmentApplied = refStyle.IsAlignmentApplied;
			}
			if (isAlignmentApplied)
			{

				DataAlignment alignment = new DataAlignment();
				// The horizontal and vertical strings are filled only when the style marks those
				// alignments as modified. Unset ones stay null and SetDataToStyle skips them.
				if (style.IsModified(StyleModifyFlag.HorizontalAlignment)) alignment.Horizontal = OpenXMLUtil.HorizontalAlignToString(style.HorizontalAlignment);
                if (style.IsJustifyDistributed) alignment.JustifyLastLine = true;
                if (style.IsModified(StyleModifyFlag.VerticalAlignment)) alignment.Vertical = OpenXMLUtil.VerticalAlignToString(style.VerticalAlignment);

				int tmp = style.RotationAngle;
				// Negative angles map above 90, so -45 becomes 90 - (-45) = 135, the inverse of
				// the rule in SetDataToStyle.
				if (tmp < 0) alignment.TextRotation = 90 - tmp;
				else alignment.TextRotation = tmp;

				// These assignments go through the setters, so all five Option bits end up set
				// even when the values are defaults.
				alignment.IsWrapText = style.IsTextWrapped;
				alignment.Indent = style.IndentLevel;
                alignment.RelativeIndent = style.RelativeIndent;
				alignment.IsShrinkToFit = style.ShrinkToFit;
				alignment.TextDirection = style.TextDirection;
				alignment.HAlign = style.HorizontalAlignment;
				alignment.VAlign = style.VerticalAlignment;
				return alignment;
			}
			return null;
		}
	}
	
}
