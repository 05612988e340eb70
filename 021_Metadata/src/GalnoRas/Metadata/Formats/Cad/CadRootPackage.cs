/*
 * Connects a CAD drawing opened from a stream to a CadPackage: the constructor wraps the stream in
 * a DocumentHandle and registers ReadMetadata under a tag name from StringTable, which the
 * CadPackage getter reads back. ReadMetadata copies size, version, summary info and custom
 * properties out of the drawing header, while Load pushes edited values back through WriteMetadata
 * and then saves the drawing. The document handle is returned by GetPackageResources, and
 * subclasses supply the access levels that shape the package.
 */
using System;
using System.Collections.Generic;
using System.IO;
using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Options;
using ZenviNor.FileFormats.Cad.CadObjects;
namespace GalnoRas.Metadata.Formats.Cad
{
	// <summary>
	// Represents root package of Computer-Aided Design (CAD) file format metadata.
	// </summary>
	public abstract partial class CadRootPackage : RootMetadataPackage
	{
		private readonly DocumentHandle document;

		/// @cond
		private static readonly DateTime minDateTime = DateTime.MinValue;

		/// @endcond
		internal abstract PropertyAccessLevels GetAccessLevels();
		internal CadRootPackage(Stream stream)
			: base(stream)
		{
			document = new DocumentHandle(stream);
			// This tag name must match the one used by the CadPackage getter and by Load, since
			// all three refer to the same registered property.
			RegisterProperty(StringTable.GetTagName(-510287469), ReadMetadata, true);
		}
		#region Properties
		public CadPackage CadPackage
		{
			get { return GetValue(StringTable.GetTagName(-510287469)).ToClass<CadPackage>(); }
		}
		#endregion

		/// @cond
		internal override PagePreviewer CreatePreview(PreviewOptions options)
		{
			return new CadPreviewGenerator(options, document.GetDocument());
		}
		internal override ReadOnlyList<PageInfo> GetPagesInfo()
		{
			ReadOnlyList<PageInfo> pages = new ReadOnlyList<PageInfo>();
			// The drawing is reported as a single page sized by its width and height.
			pages.AddItem(new PageInfo(document.GetDocument().Width, document.GetDocument().Height, 1));
			return pages;
		}
		internal override IEnumerable<IDisposable> GetPackageResources()
		{
			yield return document;
		}
		internal override void Load(Stream stream)
		{
			// Header values are rewritten only when the property map reports changes under the
			// package's tag; otherwise the drawing is saved with its loaded header.
			if (GetPropertyMap().ContainsChanges(StringTable.GetTagName(-510287469)))
			{
				WriteMetadata(CadPackage);
			}
			// For the stream the package was opened from, Save is called without arguments; any
			// other stream is passed to Save.
			if (stream == GetContentStream())
			{
				document.GetDocument().Save();
			}
			else
			{
				document.GetDocument().Save(stream);
			}
		}
		private void WriteMetadata(CadPackage pgkg)
		{
			// A drawing without a header gets a new one so the summary info and custom properties
			// below have a target.
			if (document.GetDocument().Header == null)
			{
				document.GetDocument().Header = new CadHeader();
			}
			var header = document.GetDocument().Header;
			// sets drawing summary info
			var info = header.PropertiesSummaryInfoWrapper;
			info.Author = pgkg.Author;
			info.Comments = pgkg.Comments;
			info.HyperlinkBase = pgkg.HyperlinkBase;
			info.Keywords = pgkg.Keywords;
			info.LastSavedBy = pgkg.LastSavedBy;
			info.RevisionNumber = pgkg.RevisionNumber;
			info.Subject = pgkg.Subject;
			info.Title = pgkg.Title;
			// Unset dates are written as DateTime.MinValue, since the summary info fields take a
			// non-null DateTime.
			info.CreateDateTime = pgkg.CreatedDateTime ?? minDateTime;
			info.ModifiedDateTime = pgkg.ModifiedDateTime ?? minDateTime;
			// remove original custom properties
			header.CustomProperties.Clear();
			// sets custom properties
			foreach (var item in pgkg.CustomProperties)
			{
				// Only string-typed custom properties are written back; because the header's list
				// was cleared just before, properties of any other type are dropped from the
				// drawing.
				if (item.Value.Type == MetadataPropertyType.String)
				{
					header.CustomProperties.Add(item.Name, (string)item.Value.RawValue);
				}
			}
		}
		private CadPackage ReadMetadata()
		{
			CadPackage pkg = new CadPackage(GetAccessLevels());
			// Width and height are set even when the drawing has no header; AcadVersion and the
			// text fields then keep their getter defaults.
			pkg.SetWidth(document.GetDocument().Width);
			pkg.SetHeight(document.GetDocument().Height);
			if (document.GetDocument().Header != null)
			{
				var header = document.GetDocument().Header;
				pkg.SetAcadVersion(header.AcadVersion);
				// gets drawing summary info
				if (header.PropertiesSummaryInfoWrapper != null)
				{
					pkg.SetAuthor(header.PropertiesSummaryInfoWrapper.Author);
					pkg.SetComments(header.PropertiesSummaryInfoWrapper.Comments);
					pkg.SetHyperlinkBase(header.PropertiesSummaryInfoWrapper.HyperlinkBase);
					pkg.SetKeywords(header.PropertiesSummaryInfoWrapper.Keywords);
					pkg.SetLastSavedBy(header.PropertiesSummaryInfoWrapper.LastSavedBy);
					pkg.SetRevisionNumber(header.PropertiesSummaryInfoWrapper.RevisionNumber);
					pkg.SetSubject(header.PropertiesSummaryInfoWrapper.Subject);
					pkg.SetTitle(header.PropertiesSummaryInfoWrapper.Title);
					// gets custom properties
					if (header.CustomProperties != null)
					{
						foreach (string key in header.CustomProperties.Keys)
						{
							// A key already present in the package is not overwritten.
							if (!pkg.CustomProperties.Contains(key))
							{
								pkg.CustomProperties.SetValue(key, (object)header.CustomProperties[key]);
							}
						}
					}
					// Any exception while reading the dates is caught and ignored: if
					// CreateDateTime throws, neither date is stored; if only ModifiedDateTime
					// throws, the created date stays set.
					try
					{
						pkg.SetCreatedDateTime(header.PropertiesSummaryInfoWrapper.CreateDateTime);
						pkg.SetModifiedDateTime(header.PropertiesSummaryInfoWrapper.ModifiedDateTime);
					}
					catch
					{
					}
				}
			}
			return pkg;
		}
		/// @endcond
	}
}
