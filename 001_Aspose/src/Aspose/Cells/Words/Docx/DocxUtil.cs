/*
 * Maps alignment, boolean and underline enum values to the text values written into the DOCX
 * markup. Each method is a pure switch that the export code calls per cell or run.
 */
using System;
using Aspose.Cells.Drawing;

namespace Aspose.Cells.Words.Docx
{
    
	internal class DocxUtil
	{
		/// <summary>
		/// Only Center, Top and Bottom have their own strings. Every other value, such as Justify,
		/// Distributed or General, falls back to "both".
		/// </summary>
		internal static string GetVAlignString(TextAlignmentType _verticalAlignment)
		{
			switch (_verticalAlignment)
			{
				case TextAlignmentType.Center:
					return "center";
				case TextAlignmentType.Top:
					return "top";
				case TextAlignmentType.Bottom:
					return "bottom";
				default:
					return "both";
			}		
		}

		/// <summary>
		/// Center, Distributed, Left, Right and ThaiDistributed map directly. General, Justify,
		/// Fill, CenterAcrossSelection and any other value fall back to "both".
		/// </summary>
		internal static string GetHAlignString(TextAlignmentType _verticalAlignment)
		{
			switch (_verticalAlignment)
			{
				case TextAlignmentType.Center:
					return "center";
				case TextAlignmentType.Distributed:
					return "distribute";
				case TextAlignmentType.Left:
					return "left";
				case TextAlignmentType.Right:
					return "right";
				case TextAlignmentType.ThaiDistributed:
					return "thaiDistribute";
				default:
					return "both";
			}	
		}

		internal static string GetOnOffString(bool _flag)
		{
			if (_flag)
				return "on";
			return "off";
		}

		/// <summary>
		/// The accounting styles collapse into plain single and double, and Heavy becomes "thick".
		/// Any value without a case throws a CellsException of type InvalidData rather than
		/// returning a default.
		/// </summary>
		internal static string GetUnderlineString(FontUnderlineType _underline)
		{
			switch (_underline)
			{
				case FontUnderlineType.None:
					return "none";
				case FontUnderlineType.Single:
					return "single";
				case FontUnderlineType.Accounting:
					return "single";
				case FontUnderlineType.Double:
					return "double";
				case FontUnderlineType.DoubleAccounting:
					return "double";
				case FontUnderlineType.Heavy:
					return "thick";
				case FontUnderlineType.Dotted:
					return "dotted";
				case FontUnderlineType.DottedHeavy:
					return "dottedHeavy";
				case FontUnderlineType.Dash:
					return "dash";
				case FontUnderlineType.DashedHeavy:
					return "dashedHeavy";
				case FontUnderlineType.DashLong:
					return "dashLong";
				case FontUnderlineType.DashLongHeavy:
					return "dashLongHeavy";
				case FontUnderlineType.DotDash:
					return "dotDash";
				case FontUnderlineType.DashDotHeavy:
					return "dashDotHeavy";
				case FontUnderlineType.DotDotDash:
					return "dotDotDash";
				case FontUnderlineType.DashDotDotHeavy:
					return "dashDotDotHeavy";
				case FontUnderlineType.Wave:
					return "wave";
				case FontUnderlineType.WavyHeavy:
					return "wavyHeavy";
				case FontUnderlineType.WavyDouble:
					return "wavyDouble";
				case FontUnderlineType.Words:
					return "words";
				default:
					throw new CellsException(ExceptionType.InvalidData, "Invalid FontUnderlineType value");
			}
		}
	}
}
