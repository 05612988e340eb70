/*
 * Prepares a format condition for writing. Depending on the condition type, it builds a DXFN
 * record and extension properties from the condition's style and takes its binary formula. The
 * constructor sets `cfIndex` only when the condition can be exported, and `ExportCF` accepts
 * indexes 0 to 2.
 */
using System;

using Aspose.Cells.Record;


namespace Aspose.Cells
{
	/// <summary>
	/// compile data/property before writing
	/// </summary>
	internal class FormatConditionInfo
	{
		internal FormatCondition fc;
		internal int cfIndex = -1;

		internal XFExternsionPropertyCollection xfEx;

		internal DxfnRecord dxfn = null;
		internal int nId;

		internal byte[] formulaData = null;

		internal FormatConditionInfo(int nId, FormatCondition fc, int cfIndex)
		{
			this.nId = nId;
			this.fc = fc;

			switch (fc._type)
			{
				case FormatConditionType.ColorScale:
				case FormatConditionType.DataBar:
				case FormatConditionType.IconSet:
					break;
				case FormatConditionType.CellValue:
				case FormatConditionType.Expression:							
					this.GatherStyle();
					// If the DXFN number format length differs from the style's custom format
					// length, `cfIndex` stays -1 and the condition is not exported.
					if (this.dxfn != null && this.dxfn.numberFormat != null && this.dxfn.numberFormat.Length != fc._style.InnerCustom.Length)
						break;

					this.cfIndex = cfIndex;
					break;
				default:
					this.GatherStyle();
					this.formulaData = fc.BinaryFormula1;
					if (this.formulaData != null)
					{
						this.cfIndex = cfIndex;
					}
					break;
			}

		}


		internal bool ExportCF
		{
			get
			{
				return cfIndex > -1 && cfIndex < 3;
			}
		}

		/// <summary>
		/// Extension properties always require an extension block; without them, Expression and
		/// ColorScale conditions need none.
		/// </summary>
		internal bool HasCFEx
		{
			get
			{
				if (this.xfEx != null) return true;
				switch (this.fc._type)
				{
					case FormatConditionType.Expression:
					case FormatConditionType.ColorScale:
						return false;

				}
				return true;
			}
		}

		/// <summary>
		/// Adds 4 to the DXFN length and to the extension size plus its 8-byte header, e.g. a
		/// 20-byte DXFN alone gives 24. When nothing was added the result is 6.
		/// </summary>
		internal int SizeDxfn12
		{
			get
			{
				int cchdata = 4;
				if (this.dxfn != null)
				{
					cchdata += this.dxfn.Length;
				}

				if (this.xfEx != null)
				{
					cchdata += 8 + XFExtensionRecord.Size(this.xfEx); //rt , cb , sid
				}


				return cchdata > 4 ? cchdata : 6;
			}
		}


		private void GatherStyle()
		{
			if (fc._style == null) return;
			dxfn = new DxfnRecord(fc._style, false);

			xfEx = new XFExternsionPropertyCollection();
			xfEx.FromDxf(fc._style, false);
			// An empty extension collection is discarded, so `xfEx` is null unless the style
			// produced extension properties.
			if (xfEx.Count < 1) xfEx = null;
		}
	}
}
