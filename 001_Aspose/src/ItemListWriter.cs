/*
 * Writes an XML part listing cache entries. The part has a declaration, then a root element with
 * three namespace attributes from the export context and one fixed attribute. Inside the root is
 * one wrapper element per entry, in list order. WriteCacheEntry fills each wrapper with a fixed
 * nesting of elements whose attributes hold the entry's id, name, optional label, formula, size
 * and position. The writer is flushed after the root is closed.
 */
using System.Collections.Generic;
using System.Diagnostics;

	internal sealed class ItemListWriter : PartWriterBase
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private List<CacheEntry> caches;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private ExportContext7 context;

		internal ItemListWriter(ExportContext7 context, List<CacheEntry> caches)
		{
			this.context = context;
			this.caches = caches;
		}

		internal override void WriteXml(XmlStreamWriter writer)
		{
			writer.WriteDeclaration();
			writer.WriteSimpleElement(StringTable.GetString(-301178455));
			writer.WriteEscapedAttribute(StringTable.GetString(-301192001), context.Namespaces.GetMainNamespace());
			writer.WriteEscapedAttribute(StringTable.GetString(-301104747), context.Namespaces.GetCompatibilityNamespace());
			writer.WriteEscapedAttribute(StringTable.GetString(-301087034), context.Namespaces.GetExtensionNamespace());
			writer.WriteEscapedAttribute(StringTable.GetString(-301192049), StringTable.GetString(-301178468));
			// Ids are 1-based and follow list order, so the third entry in caches gets id 3; an
			// empty list writes only the root.
			int index = 1;
			foreach (CacheEntry cache in caches)
			{
				writer.WriteSimpleElement(StringTable.GetString(-301178405));
				WriteCacheEntry(writer, cache, index++);
				writer.WriteFullEndElement();
			}
			writer.WriteFullEndElement();
			writer.WriteNewLineIfIndented();
			writer.Flush();
		}

		/// <summary>
		/// Opens nine elements and closes nine, so the wrapper opened by WriteXml is still open on
		/// return and is closed by the caller.
		/// </summary>
		private void WriteCacheEntry(XmlStreamWriter writer, CacheEntry cache, int id)
		{
			writer.WriteSimpleElement(StringTable.GetString(-301178417));
			writer.WriteSimpleElement(StringTable.GetString(-301178567));
			writer.WriteSimpleElement(StringTable.GetString(-301110221));
			writer.WriteEscapedAttribute(StringTable.GetString(-301379500), NumberFormatter.Format(id));
			writer.WriteEscapedAttribute(StringTable.GetString(-301357850), cache.Name);
			// A null label omits the attribute entirely rather than writing it empty.
			if (cache.Label != null)
			{
				writer.WriteEscapedAttribute(StringTable.GetString(-301107073), cache.Label);
			}
			writer.WriteFullEndElement();
			// Raw strings are written as-is between element closings, without the escaping applied
			// to attribute values.
			writer.WriteRawString(StringTable.GetString(-301178577));
			writer.WriteFullEndElement();
			writer.WriteSimpleElement(StringTable.GetString(-301178607));
			writer.WriteSimpleElement(StringTable.GetString(-301112104));
			writer.WriteEscapedAttribute(StringTable.GetString(-301112117), cache.Formula);
			writer.WriteFullEndElement();
			writer.WriteRawString(StringTable.GetString(-301178618));
			writer.WriteFullEndElement();
			writer.WriteSimpleElement(StringTable.GetString(-301178541));
			writer.WriteSimpleElement(StringTable.GetString(-301106568));
			writer.WriteRawString(StringTable.GetString(-301178548));
			writer.WriteSimpleElement(StringTable.GetString(-301136289));
			// Width and height share one element, and left and top share the next; both sit inside
			// the same parent.
			writer.WriteEscapedAttribute(StringTable.GetString(-301208323), NumberFormatter.Format(cache.Width));
			writer.WriteEscapedAttribute(StringTable.GetString(-301255337), NumberFormatter.Format(cache.Height));
			writer.WriteFullEndElement();
			writer.WriteSimpleElement(StringTable.GetString(-301137520));
			writer.WriteEscapedAttribute(StringTable.GetString(-301136309), NumberFormatter.Format(cache.Left));
			writer.WriteEscapedAttribute(StringTable.GetString(-301408356), NumberFormatter.Format(cache.Top));
			writer.WriteFullEndElement();
			writer.WriteFullEndElement();
			writer.WriteRawString(StringTable.GetString(-301177175));
			writer.WriteFullEndElement();
			writer.WriteFullEndElement();
		}
	}
