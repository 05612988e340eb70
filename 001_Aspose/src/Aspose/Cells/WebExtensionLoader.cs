/*
 * Reads one web extension part from a zip package into a new entry of the worksheet collection's
 * WebExtensions. LoadExtension adds the entry and maps its file name to its index. It then walks
 * the root's children and hands each known child to a reader that fills the shared webExtension
 * field. Each child reader skips an empty element outright; otherwise it visits children with
 * AdvanceToStart and skips the ones it does not know. An id read from one child is looked up
 * afterwards in a table built from a second entry, and the matched path's bytes are stored in
 * ciql.
 */
using Aspose.Cells.WebExtensions;
using System;
using System.Collections;
using System.IO;

namespace Aspose.Cells
{
	internal sealed class WebExtensionLoader
	{
		[FieldFlag]
		private WebExtension webExtension;

		[FieldFlag]
		private WorksheetCollection worksheets;

		private WorkbookLoadContext loadContext;

		internal WebExtensionLoader(WorkbookLoadContext context, WorksheetCollection sheets)
		{
			loadContext = context;
			worksheets = sheets;
		}

		internal void LoadExtension(ZipArchive archive, string entryPath, Hashtable indexByFile)
		{
			XmlTokenReader xmlNodeReader;
			string name;
			string value;
			string text;
			// The collection entry and the indexByFile mapping are created before the part is
			// opened, so both exist even when the entry cannot be read. Hashtable.Add throws if
			// the file name is already mapped.
			int index = worksheets.WebExtensions.Add();
			string fileName = Path.GetFileName(entryPath);
			webExtension = worksheets.WebExtensions[index];
			indexByFile.Add(fileName, index);
			string entryName = EnumStringConverter.adbp(entryPath);
			xmlNodeReader = StreamHelper.OpenEntry(archive, entryName, true);
			if (xmlNodeReader == null)
			{
				return;
			}
			PrepareReader(xmlNodeReader);
			value = xmlNodeReader.GetAttributeValue(StringTable.xjd(-301379500), null);
			// The first and last characters are dropped, so a non-empty value needs at least two
			// characters.
			if (!string.IsNullOrEmpty(value))
			{
				webExtension.ciqf = value.Substring(1, value.Length - 2);
			}
			xmlNodeReader.Read();
			text = null;
			while (DocumentHelpers.AdvanceToStart(xmlNodeReader))
			{
				name = xmlNodeReader.GetQualifiedName();
				if (name == StringTable.xjd(-301425515))
				{
					webExtension.ciqh = ReadReference(xmlNodeReader);
				}
				else if (name == StringTable.xjd(-301193089))
				{
					ReadAlterReferences(xmlNodeReader);
				}
				else if (name == StringTable.xjd(-301425600))
				{
					ReadProperties(xmlNodeReader);
				}
				else if (name == StringTable.xjd(-301193115))
				{
					ReadBindings(xmlNodeReader);
				}
				else if (name == StringTable.xjd(-301193130))
				{
					text = xmlNodeReader.GetAttributeValue(StringTable.xjd(-301242147), null);
					xmlNodeReader.SkipElementContent();
				}
				else if (name == StringTable.xjd(-301125070))
				{
					webExtension.ciqn = xmlNodeReader.ToXmlString();
				}
			}
			xmlNodeReader.Close();
			// The second entry is opened only after the main reader is closed. The saved id
			// selects a FilePathInfo, and no bytes are loaded when the id has no match.
			if (!string.IsNullOrEmpty(text))
			{
				string text2 = EnumStringConverter.adbb(entryName);
				xmlNodeReader = StreamHelper.OpenEntry(archive, text2, true);
				Hashtable hashtable = ChartBindingResolver.bajw(xmlNodeReader, loadContext, text2);
				xmlNodeReader.Close();
				FilePathInfo pathInfo = (FilePathInfo)hashtable[text];
				if (pathInfo != null)
				{
					webExtension.ciql = PackageEntryHelper.ReadEntryBytesByName(archive, pathInfo.resolvedPath, true);
				}
			}
		}

		/// <summary>
		/// Each matching child becomes a WebExtensionBinding added through ciqu; all other children
		/// are skipped.
		/// </summary>
		private void ReadBindings(XmlTokenReader reader)
		{
			if (reader.IsEmptyElement())
			{
				reader.SkipElementContent();
				return;
			}
			reader.Read();
			while (DocumentHelpers.AdvanceToStart(reader))
			{
				if (reader.GetQualifiedName() == StringTable.xjd(-301193145))
				{
					webExtension.Bindings.ciqu(ReadBinding(reader));
				}
				else
				{
					reader.SkipElementContent();
				}
			}
		}

		/// <summary>
		/// Copies up to three known attributes; missing ones leave the binding's defaults in place.
		/// ResetToRoot is called after the attribute walk and before SkipElementContent.
		/// </summary>
		private WebExtensionBinding ReadBinding(XmlTokenReader reader)
		{
			WebExtensionBinding webExtensionBinding = new WebExtensionBinding();
			if (reader.HasAttributes())
			{
				while (reader.MoveToNextAttribute())
				{
					string name = reader.GetQualifiedName();
					if (name == StringTable.xjd(-301379500))
					{
						webExtensionBinding.Id = reader.ReadValueString();
					}
					else if (name == StringTable.xjd(-301357884))
					{
						webExtensionBinding.ciqr = reader.ReadValueString();
					}
					else if (name == StringTable.xjd(-301169400))
					{
						webExtensionBinding.ciqs = reader.ReadValueString();
					}
				}
				reader.ResetToRoot();
			}
			reader.SkipElementContent();
			return webExtensionBinding;
		}

		/// <summary>
		/// Each matching child adds a pair of attribute values through ciqz, and either value may
		/// be null. Every child, matched or not, is skipped afterwards.
		/// </summary>
		private void ReadProperties(XmlTokenReader reader)
		{
			if (reader.IsEmptyElement())
			{
				reader.SkipElementContent();
				return;
			}
			reader.Read();
			while (DocumentHelpers.AdvanceToStart(reader))
			{
				if (reader.GetQualifiedName() == StringTable.xjd(-301303380))
				{
					webExtension.Properties.ciqz(reader.GetAttributeValue(StringTable.xjd(-301357850), null), reader.GetAttributeValue(StringTable.xjd(-301358120), null));
				}
				reader.SkipElementContent();
			}
		}

		/// <summary>
		/// Each matching child is read by ReadReference into AlterReferences. The same reader fills
		/// the single main reference in LoadExtension.
		/// </summary>
		private void ReadAlterReferences(XmlTokenReader reader)
		{
			if (reader.IsEmptyElement())
			{
				reader.SkipElementContent();
				return;
			}
			reader.Read();
			while (DocumentHelpers.AdvanceToStart(reader))
			{
				if (reader.GetQualifiedName() == StringTable.xjd(-301425515))
				{
					webExtension.AlterReferences.cirg(ReadReference(reader));
				}
				else
				{
					reader.SkipElementContent();
				}
			}
		}

		/// <summary>
		/// StoreType is read with GetValue and parsed, while the other attributes use
		/// ReadValueString.
		/// </summary>
		private WebExtensionReference ReadReference(XmlTokenReader reader)
		{
			WebExtensionReference webExtensionReference = new WebExtensionReference();
			if (reader.HasAttributes())
			{
				while (reader.MoveToNextAttribute())
				{
					string name = reader.GetQualifiedName();
					if (name == StringTable.xjd(-301379500))
					{
						webExtensionReference.Id = reader.ReadValueString();
					}
					else if (name == StringTable.xjd(-301424990))
					{
						webExtensionReference.Version = reader.ReadValueString();
					}
					else if (name == StringTable.xjd(-301169567))
					{
						webExtensionReference.StoreName = reader.ReadValueString();
					}
					else if (name == StringTable.xjd(-301169571))
					{
						webExtensionReference.StoreType = ParseStoreType(reader.GetValue());
					}
				}
				reader.ResetToRoot();
			}
			reader.SkipElementContent();
			return webExtensionReference;
		}

		/// <summary>
		/// The input is lowercased before comparison, and a null argument throws. An unmatched
		/// value falls back to SPCatalog, the same result as its own match.
		/// </summary>
		private static WebExtensionStoreType ParseStoreType(string storeType)
		{
			string text = storeType.ToLower();
			if (text == StringTable.xjd(-301192783))
			{
				return WebExtensionStoreType.OMEX;
			}
			if (text == StringTable.xjd(-301192786))
			{
				return WebExtensionStoreType.SPCatalog;
			}
			if (text == StringTable.xjd(-301192818))
			{
				return WebExtensionStoreType.SPApp;
			}
			if (text == StringTable.xjd(-301192710))
			{
				return WebExtensionStoreType.Exchange;
			}
			if (text == StringTable.xjd(-301192732))
			{
				return WebExtensionStoreType.FileSystem;
			}
			if (text == StringTable.xjd(-301192725))
			{
				return WebExtensionStoreType.Registry;
			}
			if (text == StringTable.xjd(-301192802))
			{
				return WebExtensionStoreType.ExCatalog;
			}
			return WebExtensionStoreType.SPCatalog;
		}

		/// <summary>
		/// Moves to the first content node so the root element's attribute can be read next.
		/// </summary>
		private void PrepareReader(XmlTokenReader reader)
		{
			reader.MoveToContent();
		}
	}
}
