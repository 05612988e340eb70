/*
 * Writes one node of a PDF name tree: either a /Kids array of child nodes or a /Names array of key
 * and reference pairs, and a node holding both is rejected. After closing its own dictionary, the
 * node writes every child and every named object. One WriteToPdf call on the root therefore emits
 * the whole tree.
 */
using System;
using System.Collections;
using System.Text;

namespace Aspose.Cells.Internal.Rendering
{
	internal class PdfNameTree : PdfIndirectObject
	{
		internal PdfNameTree(PdfContext context)
			: base(context)
		{
			_kids = new ArrayList();
			_names = new SortedStringList();
		}

		internal void AddKid(PdfNameTree kid)
		{
			_kids.Add(kid);
		}

		/// <summary>
		/// Keys must be non-empty and unique within this node; a repeated key throws instead of
		/// replacing the earlier object.
		/// </summary>
		internal void AddName(String name, PdfIndirectObject pdfObj)
		{
			if (String.IsNullOrEmpty(name))
			{
				throw new ArgumentException("Name is null or empty");
			}

			if (_names.ContainsKey(name))
				throw new ArgumentException("Name[" + name + "] is already exist.");

			_names.Add(name, pdfObj);
		}

		public override void WriteToPdf(PdfIndirectObjectWriter writer)
		{
			if (_kids.Count > 0 && _names.Count > 0)
			{
				throw new ArgumentException("Invalid pdf name tree.");
			}
			writer.WriteStartIndirect(this);
			writer.WriteDictionaryStart();
			if (_kids.Count > 0)
			{
				StringBuilder builder = new StringBuilder();
				builder.Append("[ ");
				foreach (PdfNameTree item in _kids)
				{
					builder.Append(item.IndirectReference);
					builder.Append(" ");
				}
				builder.Append("]");
				writer.WriteDictionaryEntry("/Kids", builder.ToString());
			}
			if (_names.Count > 0)
			{
				StringBuilder builder = new StringBuilder();
				builder.Append("[ ");
				foreach (string name in _names.Keys)
				{
					// Backslashes are escaped first so the backslashes added for parentheses are
					// not doubled; e.g. a(b\c becomes (a\(b\\c).
					builder.Append("(" + name.Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)") + ")");
					builder.Append(" ");
					builder.Append(((PdfIndirectObject)_names[name]).IndirectReference);
					builder.Append(" ");
				}
				builder.Append("]");
				writer.WriteDictionaryEntry("/Names", builder.ToString());
			}
			writer.WriteDictionaryEnd();
			writer.WriteEndIndirect();
			// Children and named objects follow the closed dictionary, since one indirect object
			// cannot be written inside another.
			foreach (PdfNameTree item in _kids)
			{
				item.WriteToPdf(writer);
			}
			foreach (PdfIndirectObject obj in _names.Values)
			{
				obj.WriteToPdf(writer);
			}
		}

		#region fields

		private ArrayList _kids;
		private SortedStringList _names;
		#endregion
	}
}
