/*
 * Reads one XML entry of a zip archive whose child elements pair part names or extensions with
 * content types, and separately writes paged drawing output into an archive of package parts.
 * LinkReader's static methods each open the same entry, require a fixed root element through
 * CheckRoot, and scan its children to return a document id or a FileFormatType. ReadRelationships
 * also pushes the matched format, part names and labels into the shared WorkbookLoadContext.
 * ModelTransform applies stored options to points. SheetPageWriter keeps a page counter and
 * per-document caches, expects BeginPage and EndPage around each page's AddShape calls, and
 * expects FinishDocument once at the end.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using Aspose.Cells;

internal sealed class LinkReader
{
	internal LinkReader(WorkbookLoadContext context)
	{
		this.context = context;
		// AddLabel appends to the list instance obtained here, so labels gathered while reading
		// end up wherever the workbook exposes that list.
		this.labels = this.context.SourceWorkbook.ciru.bcjo;
	}

	/// <summary>
	/// Returns null for an empty root or when no element with the matching name carries the
	/// matching second attribute value; the first match wins and later elements are not read.
	/// </summary>
	internal static string GetOfficeDocumentId(ZipArchive archive)
	{
		XmlTokenReader reader = StreamHelper.OpenEntry(archive, StringTable.xjd(-301381422), true);
		try
		{
		LinkReader.CheckRoot(reader);
		if (reader.IsEmptyElement())
		{
			return null;
		}
		reader.Read();
		for (;;)
		{
			// AdvanceToStart returning false ends the scan, which covers both the end of the
			// root's children and the end of the stream.
			bool flag = DocumentHelpers.AdvanceToStart(reader);
			if (!flag)
			{
				break;
			}
			bool flag2 = reader.GetQualifiedName() == StringTable.xjd(-301383643);
			bool flag3 = flag2;
			if (flag3)
			{
				string text = reader.GetAttributeValue(StringTable.xjd(-301383098), null);
				bool flag4 = reader.GetAttributeValue(StringTable.xjd(-301383047), null) == StringTable.xjd(-301098045);
				bool flag5 = flag4;
				if (flag5)
				{
					return text;
				}
			}
			// Reached for non-matching elements and for matching ones with the wrong value;
			// skipping their content keeps the reader positioned at the next sibling.
			reader.SkipElementContent();
		}
		return null;
		}
		finally
		{
			reader.Close();
		}
	}

	/// <summary>
	/// Falls back to Xlsx whenever nothing decides otherwise: an empty root, no qualifying element,
	/// or a qualifying element whose content type is none of the five checked values.
	/// </summary>
	internal static FileFormatType DetectFormat(ZipArchive archive)
	{
		XmlTokenReader reader = StreamHelper.OpenEntry(archive, StringTable.xjd(-301381422), true);
		try
		{
		LinkReader.CheckRoot(reader);
		if (reader.IsEmptyElement())
		{
			return FileFormatType.Xlsx;
		}
		reader.Read();
		while (reader.GetNodeType() != NodeKind2.EndOfFile)
		{
			reader.MoveToContent();
			if (reader.GetNodeType() != NodeKind2.Element)
			{
				reader.SkipElementContent();
			}
			else
			{
				bool flag = reader.GetQualifiedName() == StringTable.xjd(-301383643);
				if (flag)
				{
					string text = reader.GetAttributeValue(StringTable.xjd(-301383098), null);
					string contentType = reader.GetAttributeValue(StringTable.xjd(-301383047), null);
					// The part name is lower-cased before comparing, so the match ignores case,
					// while content types are compared exactly.
					bool flag2 = text != null && text.ToLower().Equals(StringTable.xjd(-301079998));
					if (flag2)
					{
						// A qualifying element with an unrecognised content type does not end the
						// scan; a later qualifying element can still decide the format.
						if (!(contentType == StringTable.xjd(-301403293)))
						{
							if (contentType == StringTable.xjd(-301404014))
							{
								return FileFormatType.Xltx;
							}
							if (contentType == StringTable.xjd(-301403962))
							{
								return FileFormatType.Xlsm;
							}
							if (contentType == StringTable.xjd(-301404088))
							{
								return FileFormatType.Xltm;
							}
							if (contentType == StringTable.xjd(-301404157))
							{
								return FileFormatType.Xlam;
							}
						}
						else
						{
							return FileFormatType.Xlsx;
						}
					}
				}
				reader.SkipElementContent();
			}
		}
		// Only reached after the loop hits end of file, so the default result is returned after
		// the whole entry has been read.
		reader.SkipNode();
		return FileFormatType.Xlsx;
		}
		finally
		{
			reader.Close();
		}
	}

	/// <summary>
	/// Returns true if any element set a format on the workbook. Two element kinds are handled; a
	/// missing part name, content type or extension marks the context as reading and returns
	/// whatever was found so far, without reading the remaining elements.
	/// </summary>
	internal bool ReadRelationships(XmlTokenReader reader)
	{
		LinkReader.CheckRoot(reader);
		bool flag = reader.IsEmptyElement();
		bool result;
		if (flag)
		{
			result = false;
		}
		else
		{
			reader.Read();
			bool found = false;
			while (DocumentHelpers.AdvanceToStart(reader))
			{
				if (reader.GetQualifiedName() == StringTable.xjd(-301383643))
				{
					string partName = reader.GetAttributeValue(StringTable.xjd(-301383098), null);
					string contentType = reader.GetAttributeValue(StringTable.xjd(-301383047), null);
					reader.SkipElementContent();
					// The element's content is already skipped above, so an early return here
					// leaves the reader after the offending element.
					if (partName == null || contentType == null || partName.Length == 0 || contentType.Length == 0)
					{
						this.context.IsReading = true;
						return found;
					}
					if (this.ProcessOverride(partName, contentType))
					{
						found = true;
					}
				}
				else if (reader.GetQualifiedName() == StringTable.xjd(-301383558))
				{
					string extension = reader.GetAttributeValue(StringTable.xjd(-301383564), null);
					// Unlike the branch above, this returns before SkipElementContent, so the
					// reader stays on the element that lacks the extension.
					if (extension == null)
					{
						this.context.IsReading = true;
						return found;
					}
					extension = extension.ToLower();
					string contentType = reader.GetAttributeValue(StringTable.xjd(-301383047), null);
					reader.SkipElementContent();
					if (contentType != null)
					{
						// These two content types are passed over without setting a format or
						// adding a label.
						if (contentType == StringTable.xjd(-301381390) || contentType == StringTable.xjd(-301380796))
						{
							continue;
						}
						if (contentType == StringTable.xjd(-301403766))
						{
							// Only this format also turns off on-demand parsing in the context.
							this.context.SourceWorkbook.cisq(FileFormatType.Xlsb, false, false);
							this.context.ParseOnDemand = false;
							found = true;
							continue;
						}
						if (contentType == StringTable.xjd(-301404157))
						{
							this.context.SourceWorkbook.cisq(FileFormatType.Xlam, false, false);
							found = true;
							continue;
						}
						if (contentType == StringTable.xjd(-301403293))
						{
							this.context.SourceWorkbook.cisq(FileFormatType.Xlsx, false, false);
							found = true;
							continue;
						}
						if (contentType == StringTable.xjd(-301404014))
						{
							this.context.SourceWorkbook.cisq(FileFormatType.Xltx, false, false);
							found = true;
							continue;
						}
						if (contentType == StringTable.xjd(-301403962))
						{
							this.context.SourceWorkbook.cisq(FileFormatType.Xlsm, false, false);
							found = true;
							continue;
						}
						if (contentType == StringTable.xjd(-301404088))
						{
							this.context.SourceWorkbook.cisq(FileFormatType.Xltm, false, false);
							found = true;
							continue;
						}
						// Any of these six content types counts as the Xlsx format here;
						// ProcessOverride additionally records Pptx for the same set.
						if (contentType == StringTable.xjd(-301402588) || contentType == StringTable.xjd(-301402557) || contentType == StringTable.xjd(-301402236) || contentType == StringTable.xjd(-301402321) || contentType == StringTable.xjd(-301402976) || contentType == StringTable.xjd(-301402260))
						{
							this.context.SourceWorkbook.cisq(FileFormatType.Xlsx, false, false);
							found = true;
							continue;
						}
					}
					// This is reached only when the content type matched none of the format checks
					// above; AddLabel still filters it, and a null content type is not passed
					// into AddLabel.
					if (contentType != null)
					{
						this.AddLabel(true, null, contentType, extension);
					}
				}
				else
				{
					reader.SkipElementContent();
				}
			}
			result = found;
		}
		return result;
	}

	/// <summary>
	/// Every call labels the part first, then maps its content type: six types set a workbook
	/// format and return true, the rest only store the part name on the context or set a setting
	/// and return false. Later parts overwrite single-valued slots such as FileName, so the last
	/// one read wins.
	/// </summary>
	private bool ProcessOverride(string partName, string contentType)
	{
		this.AddLabel(false, partName, contentType, null);
		bool result = false;
		if (contentType != null)
		{
			if (contentType == StringTable.xjd(-301403766))
			{
				this.context.SourceWorkbook.cisq(FileFormatType.Xlsb, false, false);
				result = true;
			}
			else if (contentType == StringTable.xjd(-301404157))
			{
				this.context.SourceWorkbook.cisq(FileFormatType.Xlam, false, false);
				result = true;
			}
			else if (contentType == StringTable.xjd(-301403293))
			{
				this.context.SourceWorkbook.cisq(FileFormatType.Xlsx, false, false);
				result = true;
			}
			else if (contentType == StringTable.xjd(-301404014))
			{
				this.context.SourceWorkbook.cisq(FileFormatType.Xltx, false, false);
				result = true;
			}
			else if (contentType == StringTable.xjd(-301403962))
			{
				this.context.SourceWorkbook.cisq(FileFormatType.Xlsm, false, false);
				result = true;
			}
			else if (contentType == StringTable.xjd(-301404088))
			{
				this.context.SourceWorkbook.cisq(FileFormatType.Xltm, false, false);
				result = true;
			}
			else if (contentType == StringTable.xjd(-301381852))
			{
				// Sets a workbook setting flag without counting as a found format.
				this.context.SourceWorkbook.Settings.ciuy = true;
			}
			else if (contentType == StringTable.xjd(-301073533) || contentType == StringTable.xjd(-301073484))
			{
				this.context.FileName = partName;
			}
			else if (contentType == StringTable.xjd(-301073918) || contentType == StringTable.xjd(-301073871))
			{
				this.context.ContentType = partName;
			}
			else if (contentType == StringTable.xjd(-301080290))
			{
				this.context.Prefix = partName;
			}
			else if (contentType == StringTable.xjd(-301077265))
			{
				this.context.Suffix = partName;
			}
			else if (contentType == StringTable.xjd(-301076625))
			{
				// Relations and Names are created on first use, so they stay null when the entry
				// lists no such part; duplicates are appended as they come.
				if (this.context.Relations == null)
				{
					this.context.Relations = new ArrayList();
				}
				this.context.Relations.Add(partName);
			}
			else if (contentType == StringTable.xjd(-301076579))
			{
				this.context.MainPart = partName;
			}
			else if (contentType == StringTable.xjd(-301073656) || contentType == StringTable.xjd(-301073613))
			{
				if (this.context.Names == null)
				{
					this.context.Names = new List<string>();
				}
				this.context.Names.Add(partName);
			}
			else if (contentType == StringTable.xjd(-301402588) || contentType == StringTable.xjd(-301402557) || contentType == StringTable.xjd(-301402236) || contentType == StringTable.xjd(-301402321) || contentType == StringTable.xjd(-301402976) || contentType == StringTable.xjd(-301402260))
			{
				// Sets the workbook format to Xlsx while also recording Pptx in a separate
				// workbook field.
				this.context.SourceWorkbook.cisq(FileFormatType.Xlsx, false, false);
				this.context.SourceWorkbook.cise = FileFormatType.Pptx;
				result = true;
			}
		}
		return result;
	}

	/// <summary>
	/// StartsWith runs before IsKnownContentType's null check, so callers must pass a non-null
	/// content type; both callers here do. Only content types with the fixed prefix or in the known
	/// list are stored.
	/// </summary>
	private void AddLabel(bool isEnabled, string category, string contentType, string tooltip)
	{
		if (!contentType.StartsWith(StringTable.xjd(-301265033)) && !this.IsKnownContentType(contentType))
		{
			return;
		}
		this.labels.Add(new LabelData
		{
			IsEnabled = isEnabled,
			Category = category,
			Tooltip = tooltip,
			Label = contentType
		});
	}

	/// <summary>
	/// Exact, case-sensitive comparison against a fixed set of nine values; null yields false.
	/// </summary>
	private bool IsKnownContentType(string contentType)
	{
		return contentType != null && (contentType == StringTable.xjd(-301151289)
			|| contentType == StringTable.xjd(-301381648)
			|| contentType == StringTable.xjd(-301381852)
			|| contentType == StringTable.xjd(-301151442)
			|| contentType == StringTable.xjd(-301377693)
			|| contentType == StringTable.xjd(-301151362)
			|| contentType == StringTable.xjd(-301151418)
			|| contentType == StringTable.xjd(-301152121)
			|| contentType == StringTable.xjd(-301152212));
	}

	/// <summary>
	/// Throws CellsException with InvalidData unless the first content node is an element with the
	/// expected qualified name; the reader is left on that root element.
	/// </summary>
	private static void CheckRoot(XmlTokenReader reader)
	{
		reader.MoveToContent();
		if (reader.GetNodeType() != NodeKind2.Element || reader.GetQualifiedName() != StringTable.xjd(-301252185))
		{
			throw new CellsException(ExceptionType.InvalidData, StringTable.xjd(-301152236));
		}
	}

	private WorkbookLoadContext context;

	private ArrayList labels;
}

/// <summary>
/// Merge hands the stored options to the point and returns whatever point.acdl produces, so the
/// transform holds no other state.
/// </summary>
internal sealed class ModelTransform : BaseVisitor
{
	public ModelTransform(FieldElement2 options)
	{
		this.options = options;
	}

	public IPoint Merge(IPoint point)
	{
		return point.acdl(this.options);
	}

	protected readonly FieldElement2 options;
}

/// <summary>
/// Output is built as pages: a root part opened in the constructor, one named part per page, and
/// supporting parts added by FinishDocument.
/// </summary>
internal sealed class SheetPageWriter
{
	public SheetPageWriter(ArchiveSource archive, SvgFormatter formatter)
	{
		this.archive = archive;
		this.formatter = formatter;
		this.Initialize();
	}

	public void FinishDocument()
	{
		PackagePart2 part = this.archive.GetRoot()[StringTable.xjd(-301295045)];
		// Adds a relationship from the root part for each character map whose check reports true,
		// keyed by its table key.
		foreach (object key in this.partWriter.ated().Keys)
		{
			bool flag = ((CharacterMap)this.partWriter.ated()[key]).baan().awve();
			if (flag)
			{
				part.GetArchive().arwv(StringTable.xjd(-301295075), (string)key, false);
			}
		}
		// Placement and fields parts are added to the archive root before WriteAllParts, the
		// export and the manifest run, so those later steps see them.
		this.writer.mux();
		this.WritePlacementPart();
		this.WriteFieldsPart();
		this.partWriter.WriteAllParts();
		ReportExporter.ExportAll((PartResolver)this.archive, false);
		ManifestWriter.WriteArchive(this.archive, false);
	}

	/// <summary>
	/// Must precede AddShape and EndPage for each page, since it creates the SheetWriter they use;
	/// GetWriter returns null before the first call.
	/// </summary>
	public void BeginPage(float width, float height)
	{
		this.writer.mux(StringTable.xjd(-301295010));
		// The attribute value embeds the current pageIndex, which starts at 1 and only EndPage
		// advances.
		this.writer.muy(StringTable.xjd(-301263587), StringTable.xjd(-301295028) + NumberFormatter.aped(this.pageIndex) + StringTable.xjd(-301300413));
		this.partWriter.CreateNamedPart(this.pageIndex);
		this.sheetWriter = new SheetWriter(this.partWriter, new ContentWriter(this.partWriter.GetCurrentPart().GetBuffer(), true), this.formatter, true);
		this.sheetWriter.WriteBeginFigure(this.pageIndex, width, height);
	}

	public void EndPage()
	{
		// Queued links are written in a nested element; each parameterless muy() call matches an
		// earlier mux(...) call, the last one the element opened in BeginPage.
		bool flag = this.pendingLinks != null && this.pendingLinks.Count > 0;
		if (flag)
		{
			this.writer.mux(StringTable.xjd(-301294657));
			foreach (string link in this.pendingLinks)
			{
				this.writer.mux(StringTable.xjd(-301294695));
				this.writer.muy(StringTable.xjd(-301357869), link);
				this.writer.muy();
			}
			// Clearing per page keeps links from one page out of the next, while addedTexts is
			// never cleared.
			this.pendingLinks.Clear();
			this.writer.muy();
		}
		this.writer.muy();
		this.sheetWriter.EndGroup();
		this.partWriter.AddCurrentPart();
		this.pageIndex++;
	}

	/// <summary>
	/// Deduplicates by text across the whole document: a shape whose text appeared on page 1 is
	/// skipped on page 3 too.
	/// </summary>
	public void AddShape(TextAtPoint shape)
	{
		bool flag = !this.addedTexts.Contains(shape.GetText());
		if (flag)
		{
			string content = this.partWriter.atea(shape.GetText());
			this.sheetWriter.WriteOutline(shape);
			this.pendingLinks.Add(content);
			this.addedTexts.Add(shape.GetText());
		}
	}

	/// <summary>
	/// Image parts are shared per size: a 100x50 size first seen on page 2 creates a part named
	/// with index 2, and a later page with the same size reuses that name; each call still adds a
	/// relationship from the current page part.
	/// </summary>
	public void WriteImageSize(SizeF size)
	{
		// Only sizes passed on page 1 are kept; if none are, firstImageSize stays at its default
		// and WriteMultiImagePart uses that.
		bool flag = this.pageIndex == 1;
		if (flag)
		{
			this.firstImageSize = size;
		}
		string key = size.Width.ToString() + "x" + size.Height.ToString();
		string text = (string)this.imageNames[key];
		bool flag2 = text == null;
		if (flag2)
		{
			text = StringTable.xjd(-301294712) + NumberFormatter.aped(this.pageIndex) + StringTable.xjd(-301294609);
			this.imageNames[key] = text;
			PackagePart2 part = new PackagePart2(text, StringTable.xjd(-301294631));
			ChartWriter4.WriteAll(new ContentWriter(part.GetBuffer(), true), size, true);
			this.archive.GetRoot().bawr(part);
		}
		this.partWriter.GetCurrentPart().GetArchive().arwv(StringTable.xjd(-301294801), text, false);
	}

	private void WriteMissingImagePart(PackagePart2 owner)
	{
		PackagePart2 part = new PackagePart2(StringTable.xjd(-301294732), StringTable.xjd(-301294631));
		ChartWriter4.WriteDefault(new ContentWriter(part.GetBuffer(), true));
		owner.GetArchive().arwv(StringTable.xjd(-301294801), part.GetPath(), false);
		this.archive.GetRoot().bawr(part);
	}

	private void WriteMultiImagePart(PackagePart2 owner)
	{
		PackagePart2 part = new PackagePart2(StringTable.xjd(-301294774), StringTable.xjd(-301294631));
		ChartWriter4.WriteAll(new ContentWriter(part.GetBuffer(), true), this.firstImageSize, false);
		owner.GetArchive().arwv(StringTable.xjd(-301294801), part.GetPath(), false);
		this.archive.GetRoot().bawr(part);
	}

	/// <summary>
	/// Creates the root part and its writer and starts its element; FinishDocument later adds
	/// relationships to this same part via its path.
	/// </summary>
	private void Initialize()
	{
		this.partWriter = new ImagePartWriter(this.archive);
		PackagePart2 part = new PackagePart2(StringTable.xjd(-301295045), StringTable.xjd(-301295433));
		this.writer = new ContentWriter(part.GetBuffer(), false);
		this.writer.muw(StringTable.xjd(-301295368));
		this.writer.muy(StringTable.xjd(-301380479), StringTable.xjd(-301295380));
		this.WriteMissingImagePart(part);
		this.archive.GetRoot().baws(part);
	}

	/// <summary>
	/// Writes a small fixed part, registers it in the archive's namespace table, and attaches the
	/// multi-image part to it using firstImageSize.
	/// </summary>
	private void WritePlacementPart()
	{
		PackagePart2 part = new PackagePart2(StringTable.xjd(-301295555), StringTable.xjd(-301403110));
		ContentWriter placementWriter = new ContentWriter(part.GetBuffer(), false);
		placementWriter.muw(StringTable.xjd(-301295598));
		placementWriter.muy(StringTable.xjd(-301380479), StringTable.xjd(-301295380));
		placementWriter.mux(StringTable.xjd(-301295490));
		placementWriter.muy(StringTable.xjd(-301263587), StringTable.xjd(-301295514));
		placementWriter.muy();
		placementWriter.mux();
		this.archive.GetNamespaceTable().arwv(StringTable.xjd(-301295175), StringTable.xjd(-301295555), false);
		this.WriteMultiImagePart(part);
		this.archive.GetRoot().bawr(part);
	}

	/// <summary>
	/// Every value written here comes from the page settings held by partWriter, so SetSettings
	/// must be called before FinishDocument for changes to show.
	/// </summary>
	private void WriteFieldsPart()
	{
		PackagePart2 part = new PackagePart2(StringTable.xjd(-301295106), StringTable.xjd(-301295131));
		ReportFieldWriter.WriteRecord(new ContentWriter(part.GetBuffer(), false), this.partWriter.atec().bgwj(), this.partWriter.atec().bgwl(), this.partWriter.atec().bgwm(), this.partWriter.atec().bgwn(), this.partWriter.atec().bgwo(), this.partWriter.atec().bgwp(), this.partWriter.atec().bgwq(), this.partWriter.atec().bgws(), this.partWriter.atec().bgwt(), this.partWriter.atec().bgwu(), this.partWriter.atec().bgwr());
		this.archive.GetNamespaceTable().arwv(StringTable.xjd(-301295324), StringTable.xjd(-301295106), false);
		this.archive.GetRoot().bawr(part);
	}

	public SheetWriter GetWriter()
	{
		return this.sheetWriter;
	}

	public PageSettings GetSettings()
	{
		return this.partWriter.atec();
	}

	public void SetSettings(PageSettings settings)
	{
		this.partWriter.atea(settings);
	}

	private readonly ArchiveSource archive;

	private int pageIndex = 1;

	private ContentWriter writer;

	private readonly ArrayList pendingLinks = new ArrayList();

	/// <summary>
	/// Holds the raw shape texts checked by AddShape; ArrayList.Contains compares strings by value.
	/// </summary>
	private readonly ArrayList addedTexts = new ArrayList();

	/// <summary>
	/// Maps a "WxH" size key to the image part name created for it.
	/// </summary>
	private readonly Hashtable imageNames = new Hashtable();

	private SheetWriter sheetWriter;

	private ImagePartWriter partWriter;

	private SvgFormatter formatter;

	private SizeF firstImageSize;
}
