/*
 * Walks the shapes of a sheet being saved and turns pictures, OLE objects, comments and form
 * controls into export entries, setting HasImages, HasControls and HasComments as each kind is
 * met. For a chart sheet, the shapes of its first chart are walked first, and chart shapes recurse
 * into their own chart's shapes. Entries go to records in shape order, except members of a group
 * that have no Lookup entry: those attach to one ShapeRecord per group. OLE data is registered
 * with the export context as a part, and an OleObjectSpec is queued on the sheet writer.
 * ExportFill separately registers texture or pattern fill bytes and returns the generated name.
 */
using System;
using System.Collections;
using System.IO;
using Aspose.Cells;
using Aspose.Cells.Charts;
using Aspose.Cells.Drawing;

internal sealed class DrawingData
{
    /// <summary>
    /// Writer supplying Sheet, Lookup, Context and PendingItems; AddRecord, AddOleObject,
    /// AddPicture and ExportFill all dereference it.
    /// </summary>
    [FieldFlag]
    internal SheetSaveWriter SourceSheet;

    internal bool HasImages;

    internal bool HasControls;

    internal bool HasComments;

    /// <summary>
    /// Set to each collection as it is walked; nested calls overwrite it, so the chart case
    /// restores the outer collection.
    /// </summary>
    [FieldFlag]
    internal ShapeCollection shapes;

    /// <summary>
    /// Produces the names for linked-source images and for fill images.
    /// </summary>
    internal EntryCollection5 imageCache = new EntryCollection5();

    internal Hashtable fillImageNames = new Hashtable();

    internal Hashtable imageLookup = new Hashtable();

    /// <summary>
    /// Top-level entries in the order shapes are met; a group's record is inserted where its first
    /// member is met.
    /// </summary>
    internal ArrayList records = new ArrayList();

    /// <summary>
    /// A one-based running count shared by every walked collection, including nested ones, so
    /// Lookup is read at shapeIndex - 1.
    /// </summary>
    private int shapeIndex;

    /// <summary>
    /// One ShapeRecord per GroupShape, searched linearly by GetGroupRecord.
    /// </summary>
    private ArrayList groupRecords = new ArrayList();

    internal DrawingData()
    {
    }

    internal DrawingData(SheetSaveWriter writer)
    {
        SourceSheet = writer;
        // The walk runs at construction, so the flags and records are complete once the
        // constructor returns.
        CollectShapes(SourceSheet, SourceSheet.Sheet.ciys);
    }

    internal bool HasExportables()
    {
        // True when any of the three flags is set.
        if (!HasImages && !HasControls)
        {
            return HasComments;
        }
        return true;
    }

    /// <summary>
    /// Returns true when at least one shape produced an entry, including shapes found by recursion.
    /// </summary>
    private bool CollectShapes(SheetSaveWriter writer, ShapeCollection shapeCollection)
    {
        bool found = false;
        shapes = shapeCollection;
        Chart chart = null;
        Shape shape = null;
        // A null writer marks a nested call, which keeps a chart sheet's chart from being handled
        // again.
        if (writer != null && writer.Sheet.Type == SheetType.Chart)
        {
            chart = writer.Sheet.ciyl[0];
            shape = chart.ChartObject;
            // The chart's own ChartObject shape is remembered so the loop below skips it.
            if (chart.cbwn() != null && chart.cbwn().Count > 0 && CollectShapes(null, chart.cbwn()))
            {
                found = true;
            }
        }
        if (shapeCollection != null)
        {
            foreach (Shape item in shapeCollection)
            {
                // The index advances before the skip test, so a skipped shape still uses up a
                // Lookup slot.
                shapeIndex++;
                // A shape is treated as linked when its Lookup slot is non-null; comments ignore
                // this and always pass false.
                bool isLinkedControl = SourceSheet != null && SourceSheet.Lookup != null && SourceSheet.Lookup[shapeIndex - 1] != null;
                if (item == shape)
                {
                    continue;
                }
                switch (item.MsoDrawingType)
                {
                    case MsoDrawingType.Picture:
                        // A picture counts as found only when AddPicture accepts it.
                        if (AddPicture(shapeIndex, (Picture)item))
                        {
                            found = true;
                        }
                        break;
                    case MsoDrawingType.OleObject:
                        AddOleObject(item, shapeIndex);
                        found = true;
                        break;
                    case MsoDrawingType.Comment:
                        AddRecord(shapeIndex, new DrawingEntry2(item, false));
                        found = true;
                        HasComments = true;
                        break;
                    case MsoDrawingType.Button:
                    case MsoDrawingType.CheckBox:
                    case MsoDrawingType.RadioButton:
                    case MsoDrawingType.Label:
                    case MsoDrawingType.DialogBox:
                    case MsoDrawingType.Spinner:
                    case MsoDrawingType.ScrollBar:
                    case MsoDrawingType.ListBox:
                    case MsoDrawingType.GroupBox:
                        AddRecord(shapeIndex, new DrawingEntry2(item, isLinkedControl));
                        HasControls = true;
                        found = true;
                        break;
                    case MsoDrawingType.ComboBox:
                        // A combo box produces an entry only when cejh() is false.
                        if (!item.cejh())
                        {
                            AddRecord(shapeIndex, new DrawingEntry2(item, isLinkedControl));
                            HasControls = true;
                            found = true;
                        }
                        break;
                    case MsoDrawingType.Chart:
                        {
                            Chart innerChart = ((ChartShape)item).cdim();
                            if (innerChart.cbwn() != null && innerChart.cbwn().Count > 0)
                            {
                                if (CollectShapes(null, innerChart.cbwn()))
                                {
                                    found = true;
                                }
                                // The recursive call replaced shapes, so it is reset to the
                                // collection this call is walking.
                                shapes = shapeCollection;
                            }
                            break;
                        }
                }
            }
        }
        return found;
    }

    private void AddRecord(int index, DrawingEntry2 entry)
    {
        // Only shapes without a Lookup entry are nested under their group; everything else stays
        // top level.
        if (SourceSheet.Lookup[index - 1] == null && entry.azey.IsInGroup)
        {
            GetGroupRecord(entry.azey.Group).aglg.Add(entry);
        }
        else
        {
            records.Add(entry);
        }
    }

    /// <summary>
    /// Returns the existing record for group, or creates one; a new record goes through AddRecord
    /// like any shape, so its position follows its first member.
    /// </summary>
    private ShapeRecord GetGroupRecord(GroupShape group)
    {
        foreach (ShapeRecord item in groupRecords)
        {
            if (item.azey == group)
            {
                return item;
            }
        }
        ShapeRecord record = new ShapeRecord(group);
        groupRecords.Add(record);
        AddRecord(-1, record);
        return record;
    }

    /// <summary>
    /// Always adds an entry, sets HasImages and returns true. A spec is built only for a linked
    /// object or for embedded data that is not null.
    /// </summary>
    private bool AddOleObject(Shape shape, int index)
    {
        FileFormatType format;
        ExportContext7 context = SourceSheet.Context;
        OleObject oleObject = (OleObject)shape;
        PictureEntry entry = new PictureEntry(shape);
        if (oleObject.cebm() != 0)
        {
            // A nonzero cebm() is used as a key into Context.canc; the entry gets a PrimaryText
            // name only when that lookup yields text.
            entry.SecondaryText = (string)SourceSheet.Context.canc[oleObject.cebm()];
            if (entry.SecondaryText != null)
            {
                entry.PrimaryText = imageCache.ahya(SourceSheet.Context.caoq.aevs(), StringTable.xjd(-301432809) + entry.SecondaryText).asvn;
            }
        }
        AddRecord(index, entry);
        HasImages = true;
        bool isLink = oleObject.IsLink;
        byte[] data;
        // A linked object has no embedded bytes, so data stays null for it.
        if (!isLink)
        {
            data = oleObject.cebp();
        }
        else
        {
            data = null;
        }
        if (isLink || data != null)
        {
            OleObjectSpec oleSpec = new OleObjectSpec();
            oleSpec.EmbeddedOle = oleObject;
            oleSpec.afpe = entry.Key;
            if (!string.IsNullOrEmpty(entry.AlternateName))
            {
                // The first two characters are skipped, so "ab7" parses "7".
                oleSpec.IconIndex = NumberFormatter.ParseInt(entry.AlternateName.Substring(2));
            }
            if (!isLink)
            {
                string partFolder = SourceSheet.Context.caoq.aevw();
                string fileName = null;
                string extension = null;
                // The branches below choose an extension, an optional file name and the part
                // folder before the bytes are registered.
                if (oleObject.cebt())
                {
                    extension = StringTable.xjd(-301419340);
                }
                else
                {
                    bool isPackage = oleObject.cebo();
                    // With the cgck option on, a package object is marked as linked, and its bytes
                    // are rewrapped as a single entry in a new container keyed by cecd().
                    if (isPackage && SourceSheet.Context.caoi is OoxmlSaveOptions && ((OoxmlSaveOptions)SourceSheet.Context.caoi).cgck)
                    {
                        oleSpec.IsLinked = true;
                        extension = StringTable.xjd(-301419340);
                        EncryptionContext encryption = new EncryptionContext(oleObject.cecd());
                        MemoryStream input = new MemoryStream(data);
                        encryption.udu().anyf(StringTable.xjd(-301339443), input);
                        MemoryStream output = new MemoryStream();
                        try
                        {
                            encryption.udr(output);
                            output.Flush();
                            // The serialized container replaces data, and the memory stream is
                            // disposed in the finally block even when writing fails.
                            data = output.ToArray();
                        }
                        finally
                        {
                            ((IDisposable)output).Dispose();
                        }
                    }
                    else
                    {
                        fileName = oleObject.ceba;
                        format = oleObject.cebu();
                        bool isPackageItem = false;
                        if (format == Aspose.Cells.FileFormatType.Ppt)
                        {
                            _ = oleObject.cebf;
                            // A Ppt object with the ItemGuid15 class id is handled like a package
                            // item, with no file name and the default extension.
                            if (oleObject.cecd().Equals(PackageKind.ItemGuid15))
                            {
                                extension = StringTable.xjd(-301419340);
                                fileName = null;
                                isPackageItem = true;
                            }
                        }
                        if (!isPackageItem)
                        {
                            // With no file name, the extension comes from the format: Pdf, and Doc
                            // when ceax is set, use the default; other formats are mapped by cfcl
                            // with that default as fallback.
                            if (string.IsNullOrEmpty(fileName))
                            {
                                if (format == Aspose.Cells.FileFormatType.Pdf)
                                {
                                    extension = StringTable.xjd(-301419340);
                                }
                                else if (format == Aspose.Cells.FileFormatType.Doc && oleObject.ceax)
                                {
                                    extension = StringTable.xjd(-301419340);
                                }
                                else
                                {
                                    extension = Aspose.Cells.FileFormatUtil.cfcl(format, StringTable.xjd(-301419340));
                                }
                            }
                            else
                            {
                                // With a file name, its own extension is used; for Pdf, one
                                // extension is replaced in both the name and the extension. The
                                // name is then prefixed and escaped.
                                extension = ExtensionParser.GetExtensionOf(fileName);
                                if (format == Aspose.Cells.FileFormatType.Pdf && extension == StringTable.xjd(-301402857))
                                {
                                    fileName = fileName.Replace(StringTable.xjd(-301402857), StringTable.xjd(-301419340));
                                    extension = StringTable.xjd(-301419340);
                                }
                                fileName = StringTable.xjd(-301100616) + FormulaParser5.EscapePathCharacters(ExtensionParser.GetFileNameOf(fileName));
                            }
                        }
                        if (isPackage)
                        {
                            partFolder = SourceSheet.Context.caoq.aevx();
                        }
                    }
                }
                PackageWriter3 writer = new PackageWriter3(data);
                // capd takes the current caoj and returns its replacement, so each registered part
                // updates the context in turn.
                context.caoj = context.capd(fileName, writer, StringTable.xjd(-301100637), extension, context.caoj);
                oleSpec.ClassName = SourceSheet.AddName(partFolder, StringTable.xjd(-301100659) + writer.tvi()).asvn;
                oleSpec.DisplayName = writer.tvi();
            }
            if (entry.SecondaryText != null)
            {
                oleSpec.SourcePath = SourceSheet.AddName(context.caoq.aevs(), StringTable.xjd(-301432809) + entry.SecondaryText).asvn;
            }
            // The spec is queued on the sheet writer and also registered with the context.
            SourceSheet.PendingItems.Add(oleSpec);
            SourceSheet.Context.capd(oleSpec);
        }
        return true;
    }

    private bool AddPicture(int index, Picture picture)
    {
        // Pictures for which cekd() is false produce no entry and return false.
        if (picture.cekd())
        {
            PictureEntry entry = new PictureEntry(picture);
            if (picture.cedq() != 0)
            {
                entry.SecondaryText = (string)SourceSheet.Context.canc[picture.cedq()];
                if (entry.SecondaryText != null)
                {
                    entry.PrimaryText = imageCache.ahya(SourceSheet.Context.caoq.aevs(), StringTable.xjd(-301432809) + entry.SecondaryText).asvn;
                }
            }
            AddRecord(index, entry);
            // A picture with cehp set is exported as a control: the entry key is written back to
            // it, and ExtraName falls back to a fixed name when cegq or its byav is missing.
            if (picture.cehp != null)
            {
                picture.cehp.awbl = entry.Key;
                if (picture.cegq != null && picture.cegq.byav != null)
                {
                    entry.ExtraName = picture.cegq.byav;
                }
                else
                {
                    entry.ExtraName = StringTable.xjd(-301100560);
                }
                HasControls = true;
            }
            else
            {
                HasImages = true;
            }
            return true;
        }
        return false;
    }

    /// <summary>
    /// Returns a name for texture or pattern fills that carry image bytes, and null for every other
    /// fill type or for empty bytes.
    /// </summary>
    internal string ExportFill(FillFormat fill)
    {
        byte[] data = null;
        ImageType imageType = ImageType.Png;
        switch (fill.FillType)
        {
            case FillType.Texture:
                {
                    TextureFill textureFill = fill.TextureFill;
                    // A texture that refers to a shared image (cevm() not -1) is resolved by that
                    // index plus one, so index 0 is passed as 1, and nothing new is registered.
                    if (textureFill.cevm() != -1)
                    {
                        ExportContext7 context = SourceSheet.Context;
                        return DrawingExporter.ResolveImageUrl(textureFill.cevm() + 1, context.caoq.aevs(), context, fillImageNames, imageCache);
                    }
                    imageType = textureFill.cevp();
                    data = textureFill.ImageData;
                    break;
                }
            case FillType.Pattern:
                // Pattern fills keep the Png image type set above.
                data = fill.PatternFill.cecm;
                break;
            default:
                return null;
        }
        if (data == null || data.Length == 0)
        {
            return null;
        }
        // The bytes are registered with the export context, and the returned relationship item's
        // name is turned into the entry name.
        RelationshipItem relationship = SourceSheet.Context.capd(data, imageType);
        return imageCache.ahyb(SourceSheet.Context.caoq.aevs(), StringTable.xjd(-301432809) + relationship.tvi(), null).asvn;
    }
}
