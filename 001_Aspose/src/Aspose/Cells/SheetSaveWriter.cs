/*
 * Collects the package parts and relationships for one worksheet while a workbook is saved, and
 * separately defines a curve type whose field elements are 192-bit values held as six 32-bit
 * limbs. The four-argument SheetSaveWriter constructor does all of the sheet work. It runs a fixed
 * sequence of Write steps, and each step registers parts, content types and overrides on the
 * shared ExportContext7. Each step also adds entries to the sheet's own NameTable through AddName
 * or AddTargetName. Counters kept on the context continue numbering from one sheet to the next.
 * Dispose releases the sheet's cell buffers and clears every reference, so the writer cannot be
 * used afterwards.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using Aspose.Cells.Drawing;
using Aspose.Cells.Drawing.ActiveXControls;
using Aspose.Cells.Pivot;
using Aspose.Cells.Charts;
using Aspose.Cells.Timelines;
using Aspose.Cells.Slicers;
using Aspose.Cells.Tables;
using Aspose.Cells.Properties;
using Org.BouncyCastle.Math;

namespace Aspose.Cells
{
  internal sealed class SheetSaveWriter : IDisposable
  {
    /// <summary>
    /// The worksheet whose parts are written. Dispose sets it to null, so no method can run after
    /// disposal.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [FieldFlag]
    internal Worksheet Sheet;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [FieldFlag]
    internal Workbook Book;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal int SheetIndex;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal int SlotIndex;
    /// <summary>
    /// The shared save context. Part numbering, content-type registration and cross-sheet counters
    /// all go through it.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [FieldFlag]
    internal ExportContext7 Context;
    /// <summary>
    /// Stays null unless WriteHyperlinks finds at least one link. It then holds one HyperlinkEntry
    /// per link, in the sheet's order.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal ArrayList Hyperlinks;
    /// <summary>
    /// The sheet's relationship collection. Only the four-argument constructor creates it, and
    /// AddName and AddTargetName rely on it being set.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal EntryCollection5 NameTable;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal string LegacyName;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal DrawingExporter FormControls;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal DrawingData ObjectPackage;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal string BackgroundImageRef;
    /// <summary>
    /// Set by WritePrinterSettings to the relationship id of the sheet-level printer settings, that
    /// is, the call with no autofilter entry.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal string DefaultImageRef;
    /// <summary>
    /// Captured once at construction time. Dispose uses it to decide whether to release shape
    /// references and the row cache.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal bool HasDrawings;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal List<ThreadedComment> ThreadedComments;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal string PictureMapRef;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal string ActiveXRef;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal Hashtable SlicerCache;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal Hashtable TimelineCache;
    /// <summary>
    /// WritePictureMap replaces this initial instance. It ends up as null when no header or footer
    /// image relation is added.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal DrawingData ImageMap = new DrawingData();
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal ArrayList PendingItems = new ArrayList();
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal List<ControlItem> ControlItems = new List<ControlItem>();
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal List<CustomPropertyEntry> CustomProps = new List<CustomPropertyEntry>();
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal ArrayList TableEntries = new ArrayList();
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal Hashtable Lookup = new Hashtable();
    /// <summary>
    /// Starts at 1 for each writer. WriteQueryTables passes it to AddNumberedPart and stores the
    /// returned value, so it is not shared between sheets.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal int QueryCounter = 1;

    /// <summary>
    /// Light constructor that only binds the context, workbook and sheet. It leaves NameTable null
    /// and runs none of the Write steps.
    /// </summary>
    internal SheetSaveWriter(ExportContext7 context, Worksheet sheet)
    {
      Context = context;
      Book = context.Workbook;
      Sheet = sheet;
    }

    /// <summary>
    /// Runs every per-sheet export step in a fixed order. Each step adds its relationships to
    /// NameTable as it goes, so this call order is also the order in which the entries are added.
    /// </summary>
    internal SheetSaveWriter(ExportContext7 context, Worksheet sheet, int sheetIndex, int slotIndex)
    {
      // Read before any other step, so Dispose later acts on the drawing state the sheet had when
      // the writer was created.
      HasDrawings = sheet.HasDrawingObjects();
      Context = context;
      Book = context.Workbook;
      Sheet = sheet;
      // The binary flag is true only when the context's part extension equals this string-table
      // entry. It selects the table content type and the printer-settings content-type handling.
      bool isBinary = Context.PartExtension == StringTable.Get(-301419340);
      SheetIndex = sheetIndex;
      SlotIndex = slotIndex;
      NameTable = new EntryCollection5();
      WriteHyperlinks();
      WriteComments();
      WriteControls();
      WriteQueryTables(Sheet.QueryTableList);
      WriteListObjects(isBinary);
      WriteValidations();
      // Form-control drawings are skipped for VB, BIFF4Macro, InternationalMacro and Dialog
      // sheets. Every other sheet type gets a DrawingExporter.
      switch (Sheet.Type)
      {
        case SheetType.VB:
        case SheetType.BIFF4Macro:
        case SheetType.InternationalMacro:
        case SheetType.Dialog:
          break;
        default:
          WriteFormControls();
          break;
      }

      WriteObjectPackage();
      WritePictureMap();
      WriteBackgroundImage();
      WriteAllPrinterSettings(isBinary);
      // Only sheets of type Worksheet export custom properties.
      if (Sheet.Type == SheetType.Worksheet)
      {
        WriteCustomProperties();
      }

      WritePivotTables();
      WriteSlicers();
      WriteTimelines();
    }

    /// <summary>
    /// Releases the sheet's cell buffers. When the sheet had drawings at construction time, it also
    /// drops shape references and resets the row cache. All reference fields are then nulled, so
    /// any later call on this writer fails on a null Sheet or Context.
    /// </summary>
    public void Dispose()
    {
      Sheet.Cells.ReleaseBuffers();
      if (HasDrawings)
      {
        Sheet.Cells.ReleaseShapeRefs();
        Sheet.Cells.Rows.ResetCache();
      }

      Lookup = null;
      CustomProps = null;
      Context = null;
      Hyperlinks = null;
      NameTable = null;
      SlicerCache = null;
      TimelineCache = null;
      TableEntries = null;
      Book = null;
      Sheet = null;
      FormControls = null;
      ImageMap = null;
      ObjectPackage = null;
      ControlItems = null;
      PendingItems = null;
      GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Writes one part per query table that is not owned by a ListObject. It picks the XML or
    /// record writer by format, then registers the part override and a relationship from the sheet.
    /// </summary>
    internal void WriteQueryTables(QueryTableCollection queryTables)
    {
      // The context can switch off query-table output for the whole save.
      if (Context.IsQueryTablesSkipped())
      {
        return;
      }

      if (queryTables == null || queryTables.Count == 0)
      {
        return;
      }

      for (int i = 0; i < queryTables.Count; i++)
      {
        QueryTable queryTable = queryTables[i];
        // Query tables owned by a table are skipped here. WriteListObjects reaches them through
        // AddQueryTableEntries on the owning table.
        if (queryTable.Owner != null && queryTable.Owner is ListObject)
        {
          continue;
        }

        RelationshipItem writer;
        if (Context.UseXmlFormat)
        {
          writer = new QueryTablePartWriter(Context, queryTable);
        }
        else
        {
          writer = new QueryTableRecordWriter(queryTable);
        }

        // AddNumberedPart returns the counter to use next, so the following query table in this
        // sheet gets the next number.
        QueryCounter = Context.AddNumberedPart(StringTable.Get(-301072595), Context.PartExtension, QueryCounter, writer);
        Context.AddOverride(writer.GetPartName(), Context.UseXmlFormat ? StringTable.Get(-301072549) : StringTable.Get(-301072627));
        AddName(Context.RelationTypes.QueryTableRelation(), StringTable.Get(-301073270) + writer.GetFileName());
      }
    }

    /// <summary>
    /// Writes a part for each table on the sheet that has no ExistingPart. Each such table also
    /// gets a sheet relationship, a content-type override and a TableBinding, plus its own rels
    /// part when it has relationships.
    /// </summary>
    internal void WriteListObjects(bool isBinary)
    {
      if (!Sheet.HasListObjects())
      {
        return;
      }

      string contentType = isBinary ? StringTable.Get(-301073322) : StringTable.Get(-301073382);
      foreach (ListObject table in Sheet.ListObjectList)
      {
        // A table with a non-empty ExistingPart gets no new part, relationship or TableBinding
        // here.
        if (table.ExistingPart != null && table.ExistingPart.Length != 0)
        {
          continue;
        }

        // The table number comes from the context, so table part names stay unique across every
        // sheet of the workbook.
        string name = StringTable.Get(-301072983) + NumberFormatter.Format(Context.NextTableId()) + Context.PartExtension;
        FilePathInfo relation = AddName(Context.RelationTypes.TableRelation(), StringTable.Get(-301426468) + name);
        Context.AddOverride(StringTable.Get(-301072995) + name, contentType);
        // Pairs the table with its relationship so the sheet output can refer to it later through
        // TableEntries.
        TableEntries.Add(new TableBinding(table, relation));
        if (Context.UseXmlFormat)
        {
          Context.AddPart(StringTable.Get(-301090152) + name, new TableWriter(this, table, Context.Settings));
        }
        else
        {
          Context.AddPart(StringTable.Get(-301090152) + name, new TablePartWriter(table));
        }

        // Collects the table's relationships: any stored RelationEntries plus, for a query-backed
        // table with a QueryTable, the entries the context adds for that query.
        EntryCollection5 relations = new EntryCollection5();
        if (table.RelationEntries != null)
        {
          relations.AddRange(table.RelationEntries);
        }

        if (table.DataSourceType == TableDataSourceType.QueryTable)
        {
          QueryTable queryTable = table.QueryTable;
          if (queryTable != null)
          {
            Context.AddQueryTableEntries(queryTable, relations);
          }
        }

        // The rels part is written only when the collection is non-empty. For example, a plain
        // table with no stored entries that is not query-backed gets no rels part.
        if (relations.GetCount() > 0)
        {
          string relsPath = StringTable.Get(-301090489) + ExtensionParser.Normalize(name) + StringTable.Get(-301383580);
          Context.AddPart(relsPath, new EntryListWriter(relations));
        }
      }
    }

    /// <summary>
    /// Writes one validation part for the sheet when it has any validations. It continues the
    /// workbook-wide numbering kept on the context.
    /// </summary>
    internal void WriteValidations()
    {
      if (Sheet.GetValidationList().Count <= 0)
      {
        return;
      }

      int index = Context.ValidationIndex();
      RelationshipItem writer;
      if (Context.UseXmlFormat)
      {
        writer = new ValidationPartWriter(this);
      }
      else
      {
        writer = new ValidationRecordWriter(Sheet.GetValidationList());
      }

      // The counter is read from the context, advanced by AddNumberedPart and stored back with
      // SetValidationIndex, so the next sheet continues the sequence.
      index = Context.AddNumberedPart(StringTable.Get(-301073013), Context.PartExtension, index, writer);
      string contentType = Context.UseXmlFormat ? StringTable.Get(-301073094) : StringTable.Get(-301072918);
      Context.AddOverride(writer.GetPartName(), contentType);
      AddName(Context.RelationTypes.ValidationRelation(), StringTable.Get(-301073053) + writer.GetFileName());
      Context.SetValidationIndex(index);
    }

    /// <summary>
    /// Registers the sheet's shapes, and the shapes of each chart that has a shape list, with the
    /// workbook's ShapeRegistry. It does nothing when there is no registry or the sheet has no
    /// drawing objects. The constructor does not call it.
    /// </summary>
    internal void ApplyChartCaches()
    {
      if (Book.ShapeRegistry == null)
      {
        return;
      }

      if (!Sheet.HasDrawingObjects())
      {
        return;
      }

      Book.ShapeRegistry.RegisterAll(Sheet.ShapeList.InnerList);
      for (int i = 0; i < Sheet.ChartList.Count; i++)
      {
        Chart chart = Sheet.ChartList[i];
        if (chart.GetShapeList() != null)
        {
          Book.ShapeRegistry.RegisterAll(chart.GetShapeList().InnerList);
        }
      }
    }

    /// <summary>
    /// Writes each custom property as its own part holding the property's raw data. Each property
    /// gets a fresh context-wide id, a sheet relationship, a CustomPropertyEntry in CustomProps and
    /// a label added to Context.Labels.
    /// </summary>
    [BoolFlag(true)]
    private void WriteCustomProperties()
    {
      if (!Sheet.HasCustomProperties())
      {
        return;
      }

      int count = Sheet.CustomPropertyList.Count;
      for (int i = 0; i < count; i++)
      {
        CustomProperty property = Sheet.CustomProperties[i];
        CustomPropertyEntry entry = new CustomPropertyEntry();
        entry.Name = property.Name;
        string name = StringTable.Get(-301073070) + NumberFormatter.Format(Context.NextCustomPropertyId()) + StringTable.Get(-301419340);
        // The relationship id is kept on the entry so the sheet output can point at this
        // property's part.
        entry.RelationId = AddName(StringTable.Get(-301073083), StringTable.Get(-301352266) + name).rootPath;
        CustomProps.Add(entry);
        Context.AddPart(StringTable.Get(-301383600) + name, new PackageWriter3(property.RawData));
        LabelData label = new LabelData();
        label.Label = StringTable.Get(-301075732);
        label.Category = StringTable.Get(-301099727) + name;
        Context.Labels.Add(label);
      }
    }

    /// <summary>
    /// Adds the sheet background image as an image part and stores its relationship id in
    /// BackgroundImageRef. It does nothing when the sheet has no background image.
    /// </summary>
    private void WriteBackgroundImage()
    {
      byte[] data = Sheet.BackgroundImage;
      if (data == null)
      {
        return;
      }

      ImageType type = ImageLoader.DetectImageType(data);
      // A BMP is re-encoded as PNG through System.Drawing before it is stored.
      if (type == ImageType.Bmp)
      {
        try
        {
          MemoryStream input = new MemoryStream(data);
          using (System.Drawing.Image image = System.Drawing.Image.FromStream(input))
          {
            MemoryStream output = new MemoryStream();
            image.Save(output, System.Drawing.Imaging.ImageFormat.Png);
            data = output.ToArray();
            output.Close();
          }

          // The type changes to PNG only after the new bytes are in hand. If decoding or saving
          // throws, the empty catch keeps the original BMP bytes and type.
          type = ImageType.Png;
          input.Close();
        }
        catch
        {
        }
      }

      RelationshipItem imagePart = Context.AddImage(data, type);
      BackgroundImageRef = AddName(Context.RelationTypes.ImageRelation(), StringTable.Get(-301432809) + imagePart.GetFileName()).rootPath;
    }

    /// <summary>
    /// Stores one printer-settings blob as a numbered part and records its relationship id. The id
    /// goes on the autofilter entry when one is given, otherwise into DefaultImageRef. Null or
    /// empty data writes nothing and uses no number.
    /// </summary>
    private void WritePrinterSettings(byte[] data, AutoFilterEntry entry, bool isBinary)
    {
      if (data == null || data.Length == 0)
      {
        return;
      }

      string prefix = StringTable.Get(-301075949);
      // The counter lives on the context, so printer-settings part names are unique across all
      // sheets.
      int index = Context.PrinterSettingsCounter;
      Context.PrinterSettingsCounter = index + 1;
      string name = prefix + NumberFormatter.Format(index) + StringTable.Get(-301419340);
      string relationId = AddName(Context.RelationTypes.PrinterSettingsRelation(), StringTable.Get(-301426468) + name).rootPath;
      if (entry != null)
      {
        entry.PrinterSettingsId = relationId;
      }
      else
      {
        DefaultImageRef = relationId;
      }

      Context.AddPart(StringTable.Get(-301090152) + name, new PackageWriter3(data));
      // In binary output each printer-settings part always gets its own content-type override.
      if (isBinary)
      {
        Context.AddContentType(false, StringTable.Get(-301072995) + name, StringTable.Get(-301075852));
        return;
      }

      // The first caller in the save registers a default content type for the extension, and the
      // context keeps its label in BinContentType. Later parts only need a per-part override when
      // that stored default differs from the printer-settings type. For example, if
      // WriteActiveXControl registered the default first with its own type, every printer-settings
      // part here gets an override.
      if (Context.BinContentType == null)
      {
        LabelData label = Context.AddContentType(true, StringTable.Get(-301454393), StringTable.Get(-301075852));
        Context.BinContentType = label.Label;
      }

      if (Context.BinContentType != StringTable.Get(-301075852))
      {
        Context.AddContentType(false, StringTable.Get(-301072995) + name, StringTable.Get(-301075852));
      }
    }

    /// <summary>
    /// A chart sheet takes its printer settings from its first chart's page setup. Every other
    /// sheet uses its own page setup. After that, each autofilter entry's printer settings are
    /// written against that entry.
    /// </summary>
    private void WriteAllPrinterSettings(bool isBinary)
    {
      byte[] settings = Sheet.Type == SheetType.Chart
        ? Sheet.ChartList[0].PageSetup.PrinterSettings
        : Sheet.GetPageSetup().PrinterSettings;
      WritePrinterSettings(settings, null, isBinary);
      if (Sheet.AutoFilterEntries == null || Sheet.AutoFilterEntries.Count == 0)
      {
        return;
      }

      for (int i = 0; i < Sheet.AutoFilterEntries.Count; i++)
      {
        settings = Sheet.AutoFilterEntries[i].GetPageSetup().PrinterSettings;
        WritePrinterSettings(settings, Sheet.AutoFilterEntries[i], isBinary);
      }
    }

    /// <summary>
    /// Writes the comments part and, when any comment has threaded replies, a separate
    /// threaded-comments part. Both part names are numbered by SheetIndex, so each sheet has at
    /// most one of each.
    /// </summary>
    private void WriteComments()
    {
      if (!HasComments())
      {
        return;
      }

      string name = StringTable.Get(-301075558) + EnumStringConverter.FormatNumber(SheetIndex) + Context.PartExtension;
      AddName(Context.RelationTypes.CommentsRelation(), StringTable.Get(-301352266) + name);
      Context.AddOverride(StringTable.Get(-301099727) + name, Context.UseXmlFormat ? StringTable.Get(-301075485) : StringTable.Get(-301075573));
      RelationshipItem writer;
      if (Context.UseXmlFormat)
      {
        writer = new CommentsPartWriter(this);
      }
      else
      {
        writer = new CommentsWriter(this);
      }

      Context.AddPart(StringTable.Get(-301383600) + name, writer);
      CommentCollection comments = Sheet.CommentList;
      for (int i = 0; i < comments.Count; i++)
      {
        Comment comment = comments[i];
        if (comment.ThreadedItems == null || comment.ThreadedItems.Count == 0)
        {
          continue;
        }

        // ThreadedComments is created on first use and gathers the threaded items of every
        // comment, in comment order.
        for (int j = 0; j < comment.ThreadedItems.Count; j++)
        {
          if (ThreadedComments == null)
          {
            ThreadedComments = new List<ThreadedComment>();
          }

          ThreadedComments.Add(comment.ThreadedItems[j]);
        }
      }

      if (ThreadedComments != null && ThreadedComments.Count > 0)
      {
        string threadedName = StringTable.Get(-301075684) + EnumStringConverter.FormatNumber(SheetIndex) + StringTable.Get(-301373174);
        AddName(StringTable.Get(-301102418), StringTable.Get(-301352266) + threadedName);
        Context.AddOverride(StringTable.Get(-301099727) + threadedName, StringTable.Get(-301075596));
        Context.AddPart(StringTable.Get(-301383600) + threadedName, new ThreadedCommentsWriter(Context, ThreadedComments));
      }
    }

    /// <summary>
    /// Builds the relationship set for header and footer pictures and writes it as a drawing part.
    /// PictureMapRef gets that drawing's relationship id. The method returns early when the context
    /// has no header image names or the page setup has no header or footer shapes.
    /// </summary>
    private void WritePictureMap()
    {
      if (Context.HeaderImageNames == null || Context.HeaderImageNames.Count == 0)
      {
        return;
      }

      ImageMap = new DrawingData();
      ShapeCollection shapes = Sheet.GetPageSetup().GetHeaderFooterShapes();
      if (shapes == null || shapes.Count == 0)
      {
        return;
      }

      foreach (Picture picture in shapes)
      {
        object key = picture.GetImageKey();
        // Only images the context has named are linked. Each image key is linked once, even when
        // several pictures share it.
        if (Context.HeaderImageNames.ContainsKey(key) && !ImageMap.ImageIds.ContainsKey(key))
        {
          string target = StringTable.Get(-301432809) + (string)Context.HeaderImageNames[key];
          string relationId = ImageMap.Relations.AddTarget(Context.RelationTypes.ImageRelation(), target, null).rootPath;
          ImageMap.ImageIds.Add(key, relationId);
        }
      }

      // When no relation was added, ImageMap is set to null and no drawing part is written.
      if (ImageMap.Relations.GetCount() == 0)
      {
        ImageMap = null;
        return;
      }

      PictureMapRef = WriteDrawing(ImageMap, true);
    }

    /// <summary>
    /// Adds a numbered drawing part and its rels part built from drawing.Relations, then returns
    /// the id of the sheet relationship to it. A picture map uses PictureMapWriter and anything
    /// else uses DrawingControlWriter.
    /// </summary>
    private string WriteDrawing(DrawingData drawing, bool isPictureMap)
    {
      string name = StringTable.Get(-301076296) + EnumStringConverter.FormatNumber(Context.NextDrawingId()) + StringTable.Get(-301076305);
      string partName = StringTable.Get(-301098279) + name;
      RelationshipItem writer;
      if (isPictureMap)
      {
        writer = new PictureMapWriter(this);
      }
      else
      {
        writer = new DrawingControlWriter(this);
      }

      Context.AddPart(partName, writer);
      string relsPath = StringTable.Get(-301101971) + name + StringTable.Get(-301383580);
      EntryListWriter relations = new EntryListWriter(drawing.Relations);
      Context.AddPart(relsPath, relations);
      // The default extension mapping is registered once per save, and the context flag stops
      // later drawings from adding it again.
      if (!Context.HasVmlDefault)
      {
        Context.AddDefaultExtension(StringTable.Get(-301076316), StringTable.Get(-301076334));
        Context.HasVmlDefault = true;
      }

      partName = StringTable.Get(-301103313) + name;
      return AddName(Context.RelationTypes.VmlDrawingRelation(), partName).rootPath;
    }

    /// <summary>
    /// Builds the DrawingData for the sheet's objects. When there are no drawing objects or no
    /// content, ObjectPackage is null and no drawing part or ActiveXRef is produced.
    /// </summary>
    private void WriteObjectPackage()
    {
      if (!Sheet.HasDrawingObjects())
      {
        ObjectPackage = null;
        return;
      }

      ObjectPackage = new DrawingData(this);
      if (!ObjectPackage.HasContent())
      {
        ObjectPackage = null;
        return;
      }

      ActiveXRef = WriteDrawing(ObjectPackage, false);
    }

    /// <summary>
    /// Walks every shape, prepares its control data and adds a ControlItem for form controls and
    /// ActiveX controls. Shapes without ControlInfo are skipped.
    /// </summary>
    internal void WriteControls()
    {
      if (!Sheet.HasDrawingObjects())
      {
        return;
      }

      for (int shapeIndex = 0; shapeIndex < Sheet.ShapeList.Count; shapeIndex++)
      {
        Shape shape = Sheet.ShapeList[shapeIndex];
        // PrepareControl runs before ControlInfo is read, for every shape.
        shape.PrepareControl();
        ControlShapeInfo info = shape.ControlInfo;
        if (info == null)
        {
          continue;
        }

        // Several shapes can share one ControlShapeInfo instance. Matching is by reference against
        // items already added, so shared control data is written only once.
        bool alreadyAdded = false;
        foreach (ControlItem existing in ControlItems)
        {
          if ((object)existing.Info == (object)info)
          {
            alreadyAdded = true;
            break;
          }
        }

        ControlItem item = new ControlItem(info, shape);
        if (info.IsFormControl())
        {
          // Form controls get a control-properties part only in XML output and only the first time
          // their info is seen. Their number comes from the context-wide ControlCounter.
          if (!alreadyAdded && Context.UseXmlFormat)
          {
            int controlIndex = Context.ControlCounter;
            string name = StringTable.Get(-301076269) + NumberFormatter.Format(controlIndex) + StringTable.Get(-301373174);
            Context.AddContentType(false, StringTable.Get(-301072995) + name, StringTable.Get(-301076421));
            string target = StringTable.Get(-301426468) + name;
            item.RelationId = AddName(StringTable.Get(-301076466), target).rootPath;
            Context.ControlCounter++;
            ControlItems.Add(item);
            Context.AddPart(StringTable.Get(-301090152) + name, new ControlPropertiesWriter(item, this));
          }

          continue;
        }

        // A picture shape always gets an image relationship on its item, even when its control
        // info was already written. That item is then not added to ControlItems.
        if (shape.MsoDrawingType == MsoDrawingType.Picture)
        {
          Picture picture = (Picture)shape;
          string imageTarget = StringTable.Get(-301432809) + (string)Context.ImageNames[picture.GetImageKey()];
          item.ImageRelationId = AddTargetName(Context.RelationTypes.ImageRelation(), imageTarget, null);
        }

        if (alreadyAdded)
        {
          continue;
        }

        // When the control has not been read yet, it is resolved from storage. Shapes whose
        // control is still missing afterwards are skipped.
        if (info.Control == null)
        {
          ActiveXControlReader.ResolveControlStorage(info, shape, Context.Workbook);
        }

        if (info.Control == null)
        {
          continue;
        }

        WriteActiveXControl(info, item);
      }
    }

    /// <summary>
    /// Adds the item to ControlItems and writes the parts for one ActiveX control. The control's
    /// first stream number is taken from the context-wide ActiveXCounter, and the counter advances
    /// by the number of streams used.
    /// </summary>
    private void WriteActiveXControl(ControlShapeInfo info, ControlItem item)
    {
      bool singleStream = true;
      ActiveXPersistenceType persistence = ActiveXPersistenceType.StreamInit;
      Hashtable storages = null;
      int streamCount = 0;
      ControlItems.Add(item);
      bool isBarCode = false;
      // An unknown control keeps its own persistence type. It counts as single-stream only for
      // StreamInit or Storage persistence, and its stream count is the number of stored storages.
      if (info.Control.Type == ControlType.Unknown)
      {
        UnknownControl unknown = (UnknownControl)info.Control;
        persistence = unknown.PersistenceType;
        singleStream = unknown.PersistenceType == ActiveXPersistenceType.StreamInit || unknown.PersistenceType == ActiveXPersistenceType.Storage;
        storages = unknown.Storages;
        if (unknown.Storages != null)
        {
          streamCount = unknown.Storages.Count;
        }
      }
      else if (info.Control.Type == ControlType.BarCode)
      {
        isBarCode = true;
        persistence = ActiveXPersistenceType.PropertyBag;
        singleStream = false;
      }

      // A single-stream control always uses exactly one stream number. For example, a StreamInit
      // control with ActiveXCounter at 4 gets StreamIndex 4, and the counter becomes 5.
      if (singleStream)
      {
        streamCount = 1;
      }

      item.StreamIndex = Context.ActiveXCounter;
      Context.AddContentType(false, StringTable.Get(-301076045) + NumberFormatter.Format(item.StreamIndex) + StringTable.Get(-301373174), StringTable.Get(-301076071));
      string path = StringTable.Get(-301075979) + NumberFormatter.Format(item.StreamIndex) + StringTable.Get(-301373174);
      item.RelationId = AddName(StringTable.Get(-301076004), path).rootPath;
      // Uses the same default-content-type rule as WritePrinterSettings. Per-stream overrides,
      // from StreamIndex up to StreamIndex plus count minus one, are added only when the
      // registered default differs from this control's binary type.
      if (streamCount > 0)
      {
        if (Context.BinContentType == null)
        {
          LabelData label = Context.AddContentType(true, StringTable.Get(-301454393), StringTable.Get(-301076222));
          Context.BinContentType = label.Label;
        }

        if (Context.BinContentType != StringTable.Get(-301076222))
        {
          for (int i = 0; i < streamCount; i++)
          {
            path = StringTable.Get(-301076045) + (item.StreamIndex + i).ToString() + StringTable.Get(-301419340);
            Context.AddContentType(false, path, StringTable.Get(-301076222));
          }
        }
      }

      // A control with no streams still uses one number. For example, a bar code at counter 7
      // leaves it at 8.
      Context.ActiveXCounter += streamCount == 0 ? 1 : streamCount;
      byte[] data = info.Control.Data;
      string classId = info.Control.ClassId;
      // When there is no data and the control is not a bar code, only the relationship and content
      // type exist and no control parts are written.
      if (data == null && !isBarCode)
      {
        return;
      }

      string part;
      // Single-stream output has three parts: the binary data, a control part written from the
      // class id, data and persistence, and a rels part linking the control to its binary stream.
      if (singleStream)
      {
        part = StringTable.Get(-301076134) + NumberFormatter.Format(item.StreamIndex) + StringTable.Get(-301419340);
        Context.AddPart(part, new PackageWriter3(data));
        part = StringTable.Get(-301076134) + NumberFormatter.Format(item.StreamIndex) + StringTable.Get(-301373174);
        Context.AddPart(part, new ActiveXControlWriter2(classId, data, persistence));
        string relsPath = StringTable.Get(-301076159) + NumberFormatter.Format(item.StreamIndex) + StringTable.Get(-301098843);
        EntryCollection5 relations = new EntryCollection5();
        FilePathInfo binRelation = new FilePathInfo(StringTable.Get(-301380632), StringTable.Get(-301074782), StringTable.Get(-301074736) + item.StreamIndex.ToString() + StringTable.Get(-301419340), null);
        relations.AddEntry(binRelation);
        Context.AddPart(relsPath, new EntryListWriter(relations));
      }
      else if (isBarCode)
      {
        part = StringTable.Get(-301076134) + NumberFormatter.Format(item.StreamIndex) + StringTable.Get(-301373174);
        Context.AddPart(part, new ActiveXControlWriter2(classId, info.Control, persistence));
      }
      else
      {
        // For multi-stream unknown controls, the raw data is written under the control's own part
        // name. Each stored storage then goes into a numbered part starting at StreamIndex, with a
        // relationship named after the storage key.
        part = StringTable.Get(-301076134) + NumberFormatter.Format(item.StreamIndex) + StringTable.Get(-301373174);
        Context.AddPart(part, new PackageWriter3(data));
        if (storages == null)
        {
          return;
        }

        int offset = 0;
        EntryCollection5 relations = new EntryCollection5();
        // Hashtable key order is not defined, so which storage gets which number depends on
        // enumeration order. The relationship entry and the part built in the same pass always
        // carry the same number.
        foreach (string storageName in storages.Keys)
        {
          int streamIndex = item.StreamIndex + offset;
          part = StringTable.Get(-301076134) + NumberFormatter.Format(streamIndex) + StringTable.Get(-301419340);
          data = (byte[])storages[storageName];
          Context.AddPart(part, new PackageWriter3(data));
          FilePathInfo entry = new FilePathInfo(storageName, StringTable.Get(-301074782), StringTable.Get(-301074736) + streamIndex.ToString() + StringTable.Get(-301419340), null);
          relations.AddEntry(entry);
          offset++;
        }

        string relsPath = StringTable.Get(-301076159) + NumberFormatter.Format(item.StreamIndex) + StringTable.Get(-301098843);
        Context.AddPart(relsPath, new EntryListWriter(relations));
      }
    }

    /// <summary>
    /// Writes a part for each pivot table whose cache the context can find. Each part gets a rels
    /// part pointing at that cache's definition, plus a sheet relationship and an override. The
    /// counter is read from the context and written back at the end.
    /// </summary>
    private void WritePivotTables()
    {
      if (!Sheet.HasPivotTables())
      {
        return;
      }

      int counter = Context.PivotTableCounter;
      for (int i = 0; i < Sheet.PivotTableList.Count; i++)
      {
        PivotTable pivotTable = Sheet.PivotTableList[i];
        PivotCacheBuilder cache = Context.FindPivotCache(pivotTable.CacheRef);
        // A pivot table whose cache is not found is skipped without using a part number.
        if (cache == null)
        {
          continue;
        }

        string prefix = StringTable.Get(-301074750);
        RelationshipItem writer;
        if (Context.UseXmlFormat)
        {
          writer = new PivotTableWriter3(Context, pivotTable, EnumStringConverter.FormatNumber(pivotTable.CacheRef.Index));
        }
        else
        {
          writer = new PivotTableSerializer(pivotTable, pivotTable.CacheRef.Index);
        }

        counter = Context.AddNumberedPart(prefix, Context.PartExtension, counter, writer);
        string fileName = writer.GetFileName();
        string target = StringTable.Get(-301074910) + ExtensionParser.Normalize(cache.CacheId);
        EntryCollection5 relations = EntryCollection5.CreateSingle(Context.RelationTypes.PivotCacheDefinitionRelation(), target, null);
        Context.AddPart(StringTable.Get(-301074923) + fileName + StringTable.Get(-301383580), new EntryListWriter(relations));
        target = StringTable.Get(-301074831) + fileName;
        AddName(Context.RelationTypes.PivotTableRelation(), target);
        Context.AddOverride(writer.GetPartName(), Context.UseXmlFormat ? StringTable.Get(-301080389) : StringTable.Get(-301074853));
      }

      Context.PivotTableCounter = counter;
    }

    /// <summary>
    /// Writes one slicer part per distinct cache key. SlicerCache maps each key to its
    /// relationship. For example, three slicers on two cache keys produce two parts, and each
    /// writer receives the whole slicer list plus its key.
    /// </summary>
    private void WriteSlicers()
    {
      if (!Sheet.HasSlicers())
      {
        return;
      }

      SlicerCache = new Hashtable();
      int counter = Context.SlicerCounter;
      foreach (Slicer slicer in Sheet.SlicerList)
      {
        if (SlicerCache[slicer.CacheKey] != null)
        {
          continue;
        }

        string prefix = StringTable.Get(-301074511);
        RelationshipItem writer;
        if (Context.UseXmlFormat)
        {
          writer = new SlicerPartWriter(Sheet.SlicerList, slicer.CacheKey);
        }
        else
        {
          writer = new SlicerRecordWriter(Sheet.SlicerList, slicer.CacheKey);
        }

        counter = Context.AddNumberedPart(prefix, Context.PartExtension, counter, writer);
        FilePathInfo relation = AddName(StringTable.Get(-301074535), StringTable.Get(-301074467) + writer.GetFileName());
        SlicerCache.Add(slicer.CacheKey, relation);
        Context.AddOverride(writer.GetPartName(), Context.UseXmlFormat ? StringTable.Get(-301074651) : StringTable.Get(-301074493));
      }

      Context.SlicerCounter = counter;
    }

    /// <summary>
    /// Uses the same one-part-per-cache-key scheme as WriteSlicers. Here the writer type is the
    /// same in every format, and the part extension is a fixed string-table entry rather than the
    /// context's PartExtension.
    /// </summary>
    private void WriteTimelines()
    {
      if (!Sheet.HasTimelines())
      {
        return;
      }

      TimelineCache = new Hashtable();
      int counter = Context.TimelineCounter;
      foreach (Timeline timeline in Sheet.TimelineList)
      {
        if (TimelineCache[timeline.CacheKey] != null)
        {
          continue;
        }

        string prefix = StringTable.Get(-301074573);
        RelationshipItem writer = new TimelineSerializer(Sheet.TimelineList, timeline.CacheKey);
        counter = Context.AddNumberedPart(prefix, StringTable.Get(-301373174), counter, writer);
        FilePathInfo relation = AddName(StringTable.Get(-301089845), StringTable.Get(-301074593) + writer.GetFileName());
        TimelineCache.Add(timeline.CacheKey, relation);
        Context.AddOverride(writer.GetPartName(), StringTable.Get(-301074621));
      }

      Context.TimelineCounter = counter;
    }

    /// <summary>
    /// Creates the form-control DrawingExporter. A drawing relationship is added only when the
    /// exporter produced an id prefix, and partName is then replaced by that relationship's id.
    /// </summary>
    private void WriteFormControls()
    {
      FormControls = new DrawingExporter(this, true);
      if (FormControls.idPrefix != null)
      {
        FormControls.partName = AddName(Context.RelationTypes.DrawingRelation(), StringTable.Get(-301103313) + FormControls.idPrefix).rootPath;
      }
    }

    internal bool HasComments()
    {
      return Sheet.CommentList != null && Sheet.CommentList.Count > 0;
    }

    /// <summary>
    /// Builds a HyperlinkEntry for each hyperlink and resolves its kind against the workbook's
    /// worksheets. Kinds 0 and 1 become external relationships after escaping. Kind 2 is split into
    /// a relationship target and a remaining address. Any other kind is stored without a
    /// relationship.
    /// </summary>
    private void WriteHyperlinks()
    {
      if (Sheet.HyperlinkList == null || Sheet.HyperlinkList.Count < 1)
      {
        return;
      }

      int count = Sheet.HyperlinkList.Count;
      Hyperlinks = new ArrayList(count);
      for (int i = 0; i < count; i++)
      {
        Hyperlink link = Sheet.HyperlinkList[i];
        HyperlinkEntry entry = new HyperlinkEntry();
        entry.Link = link;
        entry.Address = link.Address;
        entry.Kind = link.GetLinkKind(Book.Worksheets);
        if (entry.Kind == 0 || entry.Kind == 1)
        {
          string address = entry.Address;
          string fragment = null;
          int hashIndex = address.IndexOf('#');
          // A trailing sheet reference is split off only when '#' is followed by a quote and a '!'
          // exists. For example, "book.xlsx#'Sheet 1'!A1" becomes "book.xlsx" plus the fragment,
          // so only the file path is escaped and the fragment is appended unchanged.
          if (hashIndex != -1 && hashIndex + 1 < address.Length && address[hashIndex + 1] == '\'' && address.LastIndexOf('!') != -1)
          {
            fragment = address.Substring(hashIndex);
            address = address.Substring(0, hashIndex);
          }

          address = FormulaParser5.EscapePath(address);
          if (fragment != null)
          {
            address += fragment;
          }

          // Addresses starting with this string-table entry get a prefix. In the else branch that
          // test is already false, so a kind 1 address is prefixed only when its colon is at index
          // 0 or 1, as in "C:\x".
          if (address.StartsWith(StringTable.Get(-301254002)))
          {
            address = StringTable.Get(-301439085) + address;
          }
          else
          {
            int colonIndex = address.IndexOf(':');
            if (entry.Kind == 1 && colonIndex <= 1)
            {
              if (colonIndex != -1 || address.StartsWith(StringTable.Get(-301254002)))
              {
                address = StringTable.Get(-301439085) + address;
              }
            }
          }

          entry.TargetId = AddTargetName(Context.RelationTypes.HyperlinkRelation(), address, StringTable.Get(-301383537));
        }
        else if (entry.Kind == 2)
        {
          // The part before the separator becomes the external target and Address keeps the rest.
          // When no separator is found, the entry has no TargetId and keeps its full address.
          int separator = NameFormatter2.FindSeparator(entry.Address, '#');
          if (separator != -1)
          {
            string path = entry.Address.Substring(0, separator);
            entry.TargetId = AddTargetName(Context.RelationTypes.HyperlinkRelation(), path, StringTable.Get(-301383537));
            entry.Address = entry.Address.Substring(separator + 1);
          }
        }

        Hyperlinks.Add(entry);
      }
    }

    /// <summary>
    /// Adds a relationship to this sheet's NameTable and returns the whole FilePathInfo. Callers
    /// read rootPath when they only need the id.
    /// </summary>
    internal FilePathInfo AddName(string relationType, string target)
    {
      return NameTable.Add(relationType, target);
    }

    /// <summary>
    /// Same as AddName but passes a target mode and returns only the relationship id.
    /// </summary>
    private string AddTargetName(string relationType, string target, string targetMode)
    {
      return NameTable.AddTarget(relationType, target, targetMode).rootPath;
    }
  }

  /// <summary>
  /// A Curve subclass over the modulus defined by P192FieldElement. Its points carry
  /// P192FieldElement coordinates, and CoordinateSystem is fixed at 2.
  /// </summary>
  internal sealed class Curve192 : PrimeFieldBase
  {
    public static readonly BigInteger Prime = P192FieldElement.Modulus;
    /// <summary>
    /// A single element of value one, shared by every point that CreatePoint makes.
    /// </summary>
    private static readonly FieldElement2[] AffineZs = new FieldElement2[] { new P192FieldElement(BigInteger.One) };
    /// <summary>
    /// A point with null coordinates, created in the constructor and returned by GetInfinity.
    /// </summary>
    protected readonly CurvePoint2 Multiplier;

    public Curve192() : base(Prime, true)
    {
      Multiplier = new CurvePoint2(this, null, null);
      A = CreateFieldElement(BigInteger.Two);
      B = CreateFieldElement(BigInteger.Five);
      // The order is built as a non-negative BigInteger (sign 1) from bytes decoded from a
      // string-table entry.
      Order = new BigInteger(1, ByteEncoder.Decode(StringTable.Get(-301749715)));
      Cofactor = BigInteger.One;
      CoordinateSystem = 2;
    }

    protected override Curve CreateCurve()
    {
      return new Curve192();
    }

    /// <summary>
    /// Only coordinate system 2, the value the constructor sets, is accepted.
    /// </summary>
    public override bool IsSupportedDimension(int coordinateSystem)
    {
      if (coordinateSystem == 2)
      {
        return true;
      }

      return false;
    }

    public BigInteger GetPrime()
    {
      return Prime;
    }

    public override IPoint GetInfinity()
    {
      return Multiplier;
    }

    public override int SecurityBits()
    {
      return 24;
    }

    public override int OrderBits()
    {
      return 192;
    }

    public override FieldElement2 CreateFieldElement(BigInteger value)
    {
      return new P192FieldElement(value);
    }

    protected internal override IPoint CreatePoint(FieldElement2 x, FieldElement2 y)
    {
      return new CurvePoint2(this, x, y, AffineZs);
    }

    protected internal override IPoint CreatePrecomputedPoint(FieldElement2 x, FieldElement2 y, FieldElement2[] zs)
    {
      return new CurvePoint2(this, x, y, zs);
    }

    /// <summary>
    /// Packs the coordinates of count points, starting at points[offset], into one flat array with
    /// twelve uints per point: six limbs of x, then six of y. For example, count 2 gives 24 uints,
    /// with the second point's x at 12–17 and its y at 18–23. Each coordinate must be a
    /// P192FieldElement, or the cast throws.
    /// </summary>
    public override ICurveMultiplier CreateBatchTable(IPoint[] points, int offset, int count)
    {
      uint[] table = new uint[count * 6 * 2];
      int position = 0;
      for (int i = 0; i < count; i++)
      {
        IPoint point = points[offset + i];
        Nat192.Copy(((P192FieldElement)point.GetRawX()).Limbs, 0, table, position);
        position += 6;
        Nat192.Copy(((P192FieldElement)point.GetRawY()).Limbs, 0, table, position);
        position += 6;
      }

      return new BatchTable(this, table, count);
    }

    /// <summary>
    /// Returns a field element, not a point. A fresh Nat192 buffer is filled by Field192.Random and
    /// wrapped.
    /// </summary>
    public override FieldElement2 RandomPoint(RandomSource3 random)
    {
      uint[] value = Nat192.Create();
      Field192.Random(random, value);
      return new P192FieldElement(value);
    }

    /// <summary>
    /// Same as RandomPoint but fills the buffer through Field192.RandomMult.
    /// </summary>
    public override FieldElement2 RandomCheckedPoint(RandomSource3 random)
    {
      uint[] value = Nat192.Create();
      Field192.RandomMult(random, value);
      return new P192FieldElement(value);
    }

    /// <summary>
    /// Holds the curve, the flat limb table from CreateBatchTable and the number of points packed
    /// into it.
    /// </summary>
    private sealed class BatchTable : IPointTable
    {
      private readonly Curve192 outer;
      private readonly uint[] table;
      private readonly int size;

      internal BatchTable(Curve192 curve, uint[] values, int count)
      {
        outer = curve;
        table = values;
        size = count;
      }
    }
  }
}
