/*
 * Structure element tied to a worksheet by an index fixed at construction, with a settable flag,
 * false until set, recording whether table structure exists for it.
 */
using Aspose.Cells;
using Aspose.Cells.Drawing;

namespace Aspose.Cells.Internal.Rendering
{
	internal class PdfSheetStructElement : PdfStructElement
	{
		public int SheetIndex
		{
			get
			{
				return _sheetIndex;
			}
		}

		public bool HasTableStruct
		{
			get
			{
				return _hasTableStruct;
			}
			set
			{
				_hasTableStruct = value;
			}
		}
		/// <summary>
		/// -1 is only the field default; the constructor always overwrites it.
		/// </summary>
		private int _sheetIndex = -1;
		private bool _hasTableStruct = false;
		
		public PdfSheetStructElement(PdfContext context, string sheetStructType, int sheetIndex)
			: base(context, sheetStructType)
		{
			_sheetIndex = sheetIndex;
		}
	}
}
