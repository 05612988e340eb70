/*
 * Writes the document's name dictionary, whose only entry is /Dests. That entry points at a name
 * tree that is created on first access and written straight after the dictionary.
 */
namespace Aspose.Cells.Internal.Rendering
{
	internal class PdfNameDictionary : PdfIndirectObject
	{
		internal PdfNameDictionary(PdfContext context)
			: base(context)
		{
		}

		internal PdfNameTree Dests
		{
			get
			{
				if (_dests == null)
				{
					_dests = new PdfNameTree(mContext);
				}
				return _dests;
			}
			set
			{
				_dests = value;
			}
		}

		/// <summary>
		/// Any read of Dests creates the tree, so this turns false even if no name is ever added.
		/// </summary>
		internal bool IsEmpty
		{
			get
			{
				return _dests == null;
			}
		}

		public override void WriteToPdf(PdfIndirectObjectWriter writer)
		{
			writer.WriteStartIndirect(this);
			writer.WriteDictionaryStart();
			if (_dests != null)
			{
				writer.WriteDictionaryEntry(
					"/Dests",
					_dests.IndirectReference
					);
			}
			writer.WriteDictionaryEnd();
			writer.WriteEndIndirect();
			if (_dests != null)
			{
				_dests.WriteToPdf(writer);
			}
		}

		#region fields
		private PdfNameTree _dests;
		#endregion
	}
}
