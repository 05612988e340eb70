/*
 * Reads a DrawingML drawing part, for a worksheet or for a chart, and turns its anchored elements
 * into shapes in a ShapeCollection. ReadDrawingRecords walks the top-level nodes and passes each
 * element to LoadShape, which calls ReadShapeInfo (ParseShapeElement fills a ShapeInfo from the
 * XML, then CreateShape builds the shape) and then a type-specific reader for pictures, text,
 * groups, 3D models and similar content. Charts, OLE objects and custom XML shapes are only queued
 * while parsing. ResolvePendingShapes loads their package parts afterwards and rewrites connector
 * shape ids into collection indexes. A chart part that names its own drawing is read by a second
 * DrawingLoader built in LoadChartDrawing, and the reader, relationship table, pending queue and
 * connector list are instance fields shared by all these methods.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Aspose.Cells;
using Aspose.Cells.Charts;
using Aspose.Cells.Drawing;
using Aspose.Cells.Slicers;
using Aspose.Cells.Timelines;

/// <summary>
/// Built with a token reader over one drawing part and its relationship table. The caller then runs
/// ReadDrawingRecords, or CreateGroup when a group is rebuilt from the same reader; both finish by
/// resolving the deferred shapes.
/// </summary>
internal sealed class DrawingLoader
{
    /// <summary>
    /// Token reader over the drawing XML. ReadDrawingRecords and CreateGroup consume it, and
    /// LoadChartDrawing reassigns this field to the readers it opens over a chart's drawing part
    /// and its relationships.
    /// </summary>
    private XmlTokenReader reader;
    /// <summary>
    /// Maps relationship ids to FilePathInfo targets for this part. It may be null, and most
    /// lookups below check that before indexing it.
    /// </summary>
    private Hashtable relationships;
    /// <summary>
    /// True when the shapes belong to a chart. It selects the chart's own shape collection in the
    /// constructor, the way CreateShape makes nested charts, and the alternate-content test in
    /// CreateShape.
    /// </summary>
    private bool isInChart;
    /// <summary>
    /// Relationship targets whose ids occur in the serialized XML of slicer, timeline and
    /// unrecognised shapes. CollectRelationships adds each target once, and LoadChartDrawing hands
    /// a nested loader's list to the chart.
    /// </summary>
    private ArrayList collectedItems;
    /// <summary>
    /// Read once from UnitConverter3 and used for every EMU-to-pixel conversion in ReadOffset,
    /// ReadExtents and ReadAnchor.
    /// </summary>
    private int dpi;
    private SheetContext3 context;
    private Chart chart;
    private ZipArchive archive;
    private Workbook workbook;
    /// <summary>
    /// Collection that receives the created shapes: the chart's Shapes when a chart is given,
    /// otherwise the sheet's collection from context.mac.cjaw().
    /// </summary>
    internal ShapeCollection shapes;
    /// <summary>
    /// Folder against which relationship targets are resolved with EnumStringConverter.adaz. Nested
    /// chart drawings get their own folder.
    /// </summary>
    private string basePath;
    /// <summary>
    /// Set only by CreateGroup. While it is non-null, LoadShape applies a named shape style to each
    /// shape whose body element carries a style name.
    /// </summary>
    private ShapeTemplateLoader templateLoader;
    /// <summary>
    /// ShapeInfo entries whose package data can only be read after the whole part has been parsed:
    /// charts, custom XML shapes, and OLE objects when context.mao.bxki is set.
    /// </summary>
    private ArrayList pendingShapes = new ArrayList();
    /// <summary>
    /// Connection records created by ReadConnection, one per connected shape. Their stored shape
    /// ids are rewritten into collection indexes by ResolvePendingShapes.
    /// </summary>
    internal ArrayList connectors = new ArrayList();

    /// <summary>
    /// The reader may be null; ReadDrawingRecords then returns at once. With a chart, shapes and
    /// workbook come from the chart; otherwise both come from the worksheet in context.mac.
    /// </summary>
    internal DrawingLoader(SheetContext3 context, Chart chart, Hashtable relationships, ZipArchive archive, string basePath, XmlTokenReader reader)
    {
        this.context = context;
        this.relationships = relationships;
        if (chart != null)
        {
            isInChart = true;
            this.chart = chart;
            shapes = this.chart.Shapes;
            workbook = chart.cbwl().cjet();
        }
        else
        {
            isInChart = false;
            shapes = this.context.mac.cjaw();
            workbook = context.mac.cizr();
        }
        this.archive = archive;
        // The DPI is captured here and reused, so all pixel conversions in this loader use the
        // same value.
        dpi = UnitConverter3.GetDpi();
        collectedItems = new ArrayList();
        this.reader = reader;
        this.basePath = basePath;
    }

    /// <summary>
    /// Reads each top-level node of the part in document order, loads element nodes as shapes, then
    /// closes the reader and resolves the deferred work. The nested flag is passed to every
    /// LoadShape call and marks the shapes as group members or as chart-level shapes.
    /// </summary>
    internal void ReadDrawingRecords(bool nested)
    {
        // No reader means no part to read, so nothing is created and nothing is resolved.
        if (reader == null)
        {
            return;
        }
        int index = 0;
        // MoveToContent skips the prolog and Read steps into the root. A root with no following
        // node closes the reader without creating any shape.
        reader.MoveToContent();
        if (!reader.Read())
        {
            reader.Close();
            return;
        }
        NodeFilter filter = new DefaultReaderOptions();
        // Index counts every node built, not only elements, so the value passed to LoadShape
        // (stored as the shape's CopyInfo.Index) is the node's position among the root's children.
        while (DocumentHelpers.AdvanceToStart(reader))
        {
            Node node = reader.BuildTree(filter, false);
            if (node.bcpe == NodeKind2.Element)
            {
                LoadShape((NamedValueNode)node, index, nested);
            }
            index++;
            node.Dispose();
            // Caps the work on very large parts: once more than 16384 nodes have been read from a
            // source longer than 200,000,000, the remaining nodes are left unread and only the
            // shapes loaded so far are kept.
            if (index > 16384 && reader.GetSourceLength() > 200000000L)
            {
                break;
            }
        }
        reader.Close();
        // Must run after the loop: chart, OLE and custom XML parts are loaded only now, and
        // connector ids can be mapped to indexes only once every shape in the part exists.
        ResolvePendingShapes();
    }

    /// <summary>
    /// Fills the OleObject linked to a DataSourceEntry: image bytes, embedded object bytes, file
    /// name, link or source, ProgID and load flags. It is called from ResolvePendingShapes after
    /// CreateShape has linked the entry to the new OleObject through acwf.
    /// </summary>
    private void LoadOleObjectData(DataSourceEntry entry, string imagePath)
    {
        OleObject oleObject = entry.acwf;
        if (imagePath != null)
        {
            // The relative path loses its first two characters and gets a fixed prefix, giving the
            // package entry name. Storing the name in context.mao.bxkk with an empty value records
            // the entry as read, as is done for each part read in this file.
            string path = StringTable.xjd(-301090152) + imagePath.Substring(2);
            context.mao.bxkk[path] = string.Empty;
            byte[] data = PackageEntryHelper.ReadEntryBytesByName(archive, path, false);
            // aivl registers the image bytes with the workbook's image store and returns a
            // position; the OLE object keeps that value plus one.
            int imageIndex = workbook.Worksheets.cjfz().aivl(data, (string)null) + 1;
            oleObject.cebh(imageIndex);
        }
        if (entry.MimeType != null)
        {
            string embedPath = entry.MimeType;
            embedPath = StringTable.xjd(-301090152) + embedPath.Substring(2);
            context.mao.bxkk[embedPath] = string.Empty;
            byte[] objectData = PackageEntryHelper.ReadEntryBytesByName(archive, embedPath, false);
            // The embedded bytes are set before the name checks, since cebs and cebu are queried
            // right after and the format test depends on the loaded data.
            oleObject.cebh(objectData);
            // A file name is derived only when cebs reports false. It is skipped when the entry
            // has one particular extension and cfcm accepts the detected format. A PDF gets its
            // base name plus a fixed suffix, and any other format takes the entry's own file name.
            if (!oleObject.cebs())
            {
                if (!(Path.GetExtension(embedPath) == StringTable.xjd(-301419340)) || !FileFormatUtil.cfcm(oleObject.cebu()))
                {
                    if (oleObject.cebu() == FileFormatType.Pdf)
                    {
                        string fileName = Path.GetFileNameWithoutExtension(embedPath) + StringTable.xjd(-301402857);
                        oleObject.cebk(fileName);
                    }
                    else
                    {
                        oleObject.cebk(Path.GetFileName(embedPath));
                    }
                }
            }
        }
        // acvz and acwe are exclusive here: when acvz is present it wins with its AutoUpdate flag,
        // and acwe is used only when acvz is null.
        if (entry.acvz != null)
        {
            oleObject.cebo(entry.acvz);
            oleObject.AutoUpdate = entry.acwa;
        }
        else if (entry.acwe != null)
        {
            oleObject.cebj(entry.acwe);
        }
        if (entry.acvy != null)
        {
            oleObject.ProgID = entry.acvy;
        }
        oleObject.cebk(entry.acwb);
        oleObject.AutoLoad = entry.acwc;
    }

    /// <summary>
    /// Loads the data part of a custom XML shape through its relationship id and keeps the bytes
    /// and relationship type on the shape. Without an id or a relationship table nothing is read.
    /// </summary>
    private void LoadCustomXmlData(ShapeInfo info)
    {
        if (info.bocq == null || relationships == null)
        {
            return;
        }
        FilePathInfo target = (FilePathInfo)relationships[info.bocq];
        // adaz resolves the target against basePath. Element 0 of the result is the package entry
        // name used for reading.
        string[] paths = EnumStringConverter.adaz(basePath, target.resolvedPath, false);
        CustomXmlShape customXmlShape = (CustomXmlShape)info.bocw;
        context.mao.bxkk[paths[0]] = string.Empty;
        customXmlShape.cdjt = PackageEntryHelper.ReadEntryBytesByName(archive, paths[0], false);
        customXmlShape.cdju = target.asvo;
        // When the workbook holds a list in ciru.bcjo, the first entry whose Category equals this
        // prefixed part name is removed and the search stops. Later matches with the same category
        // stay in the list.
        string partName = StringTable.xjd(-301357307) + paths[0];
        if (workbook.ciru != null)
        {
            for (int i = 0; i < workbook.ciru.bcjo.Count; i++)
            {
                if (((LabelData)workbook.ciru.bcjo[i]).Category == partName)
                {
                    workbook.ciru.bcjo.RemoveAt(i);
                    return;
                }
            }
        }
    }

    /// <summary>
    /// Runs in two phases. First each pending entry loads its package data by drawing type: a chart
    /// part, OLE data or custom XML bytes. Then, if any connection records exist, their shape ids
    /// are replaced by collection indexes.
    /// </summary>
    private void ResolvePendingShapes()
    {
        for (int i = 0; i < pendingShapes.Count; i++)
        {
            ShapeInfo info = (ShapeInfo)pendingShapes[i];
            // A pending entry whose shape was not created or was dropped as a duplicate is
            // skipped.
            if (info.bocw != null)
            {
                if (info.bocw.MsoDrawingType == MsoDrawingType.Chart)
                {
                    FilePathInfo target = (FilePathInfo)relationships[info.bocq];
                    LoadChartPart(((ChartShape)info.bocw).cdim(), info.bobd, target.resolvedPath, target.asvo);
                }
                else if (info.bocw.MsoDrawingType == MsoDrawingType.OleObject)
                {
                    // The DataSourceEntry created by CreateShape is in bobv; its Extension value
                    // is passed as the image path.
                    LoadOleObjectData((DataSourceEntry)info.bobv, ((DataSourceEntry)info.bobv).Extension);
                }
                else if (info.bocw.MsoDrawingType == MsoDrawingType.CustomXml)
                {
                    LoadCustomXmlData(info);
                }
            }
        }
        if (connectors.Count > 0)
        {
            // Map from shape id (ceiz) to position in the collection. When two shapes share an id,
            // the later index overwrites the earlier one.
            Hashtable indexById = new Hashtable();
            for (int i = 0; i < shapes.Count; i++)
            {
                indexById[shapes[i].ceiz()] = i;
            }
            // -1 means no connection and is left alone. Example: shapes with ids 5 and 9 at
            // indexes 0 and 1; a record holding 9 becomes 1, and one holding 7, which no shape
            // has, becomes -1.
            foreach (BoundingBox connector in connectors)
            {
                if (connector.aizz != -1)
                {
                    object startIndex = indexById[connector.aizz];
                    if (startIndex == null)
                    {
                        connector.aizz = -1;
                    }
                    else
                    {
                        connector.aizz = (int)startIndex;
                    }
                }
                if (connector.ajab != -1)
                {
                    object endIndex = indexById[connector.ajab];
                    if (endIndex == null)
                    {
                        connector.ajab = -1;
                    }
                    else
                    {
                        connector.ajab = (int)endIndex;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Sets a flag on every member's cejb().rum() first and only then adds the members to the group
    /// with cdsv, so each member is flagged before the first one joins the group.
    /// </summary>
    internal void AddShapesToGroup(GroupShape group, Shape[] members)
    {
        for (int i = 0; i < members.Length; i++)
        {
            members[i].cejb().rum().bzjf(true);
        }
        for (int j = 0; j < members.Length; j++)
        {
            group.cdsv(members[j]);
        }
    }

    /// <summary>
    /// Builds a group shape whose geometry comes from an existing shape and whose children are read
    /// from the current reader. Returns null when the collection does not create a group, for
    /// example when the load filter in context.mao.bxjx excludes it.
    /// </summary>
    internal Shape CreateGroup(Shape source, ShapeTemplateLoader loader)
    {
        GroupShape groupShape = (GroupShape)shapes.ceku(MsoDrawingType.Group, AutoShapeType.Unknown, context.mao.bxjx);
        if (groupShape == null)
        {
            return null;
        }
        // Storing the loader here makes LoadShape apply named styles to the children read below.
        templateLoader = loader;
        groupShape.cegz = new ShapeFormat2(groupShape);
        groupShape.cejb().rud(source.cejb().rul());
        // cdsv() holds the group's coordinate box in EMU. A shape already inside a group gets an
        // origin of 0,0; otherwise the origin is its own corner. Example for a size: 96 pixels at
        // 96 DPI is one inch, 72 points, then multiplied by EmuPerPoint.
        if (source.IsInGroup)
        {
            groupShape.ceia(source.ceir());
            groupShape.cdsv().afhw = 0d;
            groupShape.cdsv().afhy = 0d;
            groupShape.cdsv().afhx = (int)((double)source.Width / (double)UnitConverter3.GetDpi() * 72d * UnitConverter3.EmuPerPoint);
            groupShape.cdsv().afhz = (int)((double)source.Height / (double)UnitConverter3.GetDpi() * 72d * UnitConverter3.EmuPerPoint);
        }
        else
        {
            groupShape.cdsv().afhw = (int)((double)source.LeftToCorner / (double)UnitConverter3.GetDpi() * 72d * UnitConverter3.EmuPerPoint);
            groupShape.cdsv().afhy = (int)((double)source.TopToCorner / (double)UnitConverter3.GetDpi() * 72d * UnitConverter3.EmuPerPoint);
            groupShape.cdsv().afhx = (int)((double)source.Width / (double)UnitConverter3.GetDpi() * 72d * UnitConverter3.EmuPerPoint);
            groupShape.cdsv().afhz = (int)((double)source.Height / (double)UnitConverter3.GetDpi() * 72d * UnitConverter3.EmuPerPoint);
        }
        ArrayList children = new ArrayList();
        int index = 0;
        // MoveToContent and two Read calls advance past the opening content. The loop then
        // consumes sibling nodes until the reader stands on an end element.
        reader.MoveToContent();
        NodeFilter filter = new DefaultReaderOptions();
        reader.Read();
        reader.Read();
        while (reader.GetNodeType() != NodeKind2.EndElement)
        {
            if (reader.GetNodeType() != NodeKind2.Element)
            {
                // Non-element nodes are skipped so that only elements are built into trees.
                reader.SkipElementContent();
            }
            else
            {
                Node node = reader.BuildTree(filter, false);
                NamedValueNode element = (NamedValueNode)node;
                string name = element.bcpg;
                // This name is one that ParseShapeElement sends to ReadNonVisualProperties; its
                // tree is dropped without creating a shape.
                if (name == StringTable.xjd(-301150689))
                {
                    node.Dispose();
                }
                else if (name == StringTable.xjd(-301150705))
                {
                    node.Dispose();
                }
                else
                {
                    // Index advances only for elements loaded as shapes. A child whose shape was
                    // not created, because of the load filter or the duplicate check, is not added
                    // to the group.
                    ShapeInfo info = LoadShape(element, index++, true);
                    node.Dispose();
                    if (info.bocw != null)
                    {
                        children.Add(info.bocw);
                    }
                }
            }
        }
        int count = children.Count;
        if (count > 0)
        {
            Shape[] array = new Shape[count];
            int position = 0;
            foreach (object child in children)
            {
                array[position++] = (Shape)child;
            }
            // ceku with a group and an array attaches all children in one call. With no children
            // the group stays empty.
            shapes.ceku(groupShape, array);
        }
        // Outside a group the source's position and size are copied onto the group after the
        // children are attached.
        if (!source.IsInGroup)
        {
            groupShape.LeftToCorner = source.LeftToCorner;
            groupShape.TopToCorner = source.TopToCorner;
            groupShape.Width = source.Width;
            groupShape.Height = source.Height;
        }
        // Deferred charts, OLE objects and custom XML parts of the children are loaded before the
        // group is returned.
        ResolvePendingShapes();
        return groupShape;
    }

    /// <summary>
    /// Reads text body properties: a rotation attribute into TextAlignment.cers, and the transform
    /// bounds into TextBody.ceqn.
    /// </summary>
    private void ReadTextBodyProperties(NamedValueNode element, ShapeInfo info)
    {
        string rotation = DocumentHelpers.GetAttributeValue(element, StringTable.xjd(-301128985));
        if (!string.IsNullOrEmpty(rotation))
        {
            info.bocw.TextBody.TextAlignment.cers = (int)EnumStringConverter.adbd(rotation);
        }
        // A throwaway ShapeInfo receives the transform, so the shape's own position is not
        // changed. Because readPosition is info.bocs, a shape outside a group never reads offsets
        // or extents here: boco and bocp stay 0 and ceqn is left unset.
        ShapeInfo bounds = new ShapeInfo();
        ReadTransform(element, bounds, info.bocs);
        // Both extents must be non-zero. An extent of 0 in either direction leaves ceqn as it was.
        if (bounds.boco != 0d && bounds.bocp != 0d)
        {
            info.bocw.TextBody.ceqn = new double[] { bounds.bocm, bounds.bocn, bounds.boco, bounds.bocp };
        }
    }

    /// <summary>
    /// Fills the shape's ShapeFormat2 from the four style reference children. Each stores its index
    /// attribute in bpzt and its color in bpzu. The format object is created on first use, and
    /// ReadShapeBody drops it again when no style element was present.
    /// </summary>
    private void ReadStyleReferences(NamedValueNode element, ShapeInfo info)
    {
        if (info.bocw.cegz == null)
        {
            info.bocw.cegz = new ShapeFormat2(info.bocw);
        }
        ShapeFormat2 shapeFormat = info.bocw.cegz;
        for (Node node = element.bcpq(); node != null; node = node.bcps())
        {
            if (node is NamedValueNode)
            {
                NamedValueNode child = (NamedValueNode)node;
                string name = child.bcpg;
                if (name == StringTable.xjd(-301151705))
                {
                    // For the first reference kind the color is read even from an empty element.
                    // The other three read a color only when the element has content.
                    XmlTokenReader lineReader = CreateReader(child);
                    shapeFormat.blad.bpzt = lineReader.GetAttributeValue(StringTable.xjd(-301083618), (string)null);
                    CellColor2 lineColor = BulletIdReader.bktl(lineReader);
                    shapeFormat.blad.bpzu = lineColor;
                }
                else if (name == StringTable.xjd(-301151725))
                {
                    XmlTokenReader fillReader = CreateReader(child);
                    shapeFormat.blag.bpzt = fillReader.GetAttributeValue(StringTable.xjd(-301083618), (string)null);
                    if (!fillReader.IsEmptyElement())
                    {
                        CellColor2 fillColor = BulletIdReader.bktl(fillReader);
                        shapeFormat.blag.bpzu = fillColor;
                    }
                }
                else if (name == StringTable.xjd(-301151731))
                {
                    XmlTokenReader effectReader = CreateReader(child);
                    string effectIndex = effectReader.GetAttributeValue(StringTable.xjd(-301083618), (string)null);
                    shapeFormat.blae.bpzt = effectIndex;
                    if (!effectReader.IsEmptyElement())
                    {
                        CellColor2 effectColor = BulletIdReader.bktl(effectReader);
                        shapeFormat.blae.bpzu = effectColor;
                    }
                }
                else if (name == StringTable.xjd(-301151617))
                {
                    XmlTokenReader fontReader = CreateReader(child);
                    shapeFormat.blah.bpzt = fontReader.GetAttributeValue(StringTable.xjd(-301083618), (string)null);
                    if (!fontReader.IsEmptyElement())
                    {
                        shapeFormat.blah.bpzu = BulletIdReader.bktl(fontReader);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Loads a chart part into targetChart. It reads the chart's relationships, applies any theme,
    /// style and color parts, parses the chart XML with one of two loaders, and finally loads the
    /// chart's own drawing when the chart XML names one.
    /// </summary>
    internal void LoadChartPart(Chart targetChart, string graphicUri, string partPath, string relationType)
    {
        XmlTokenReader partReader;
        Hashtable chartRelationships;
        // With true, adaz returns three paths: [0] the chart part, [1] its relationships part and
        // [2] the folder used to resolve the chart's own targets.
        string[] paths = EnumStringConverter.adaz(basePath, partPath, true);
        partReader = null;
        string chartPath = paths[0];
        string chartFolder = paths[2];
        // A fresh ChartSettings is set before anything is read, so the settings never carry over
        // from a chart loaded earlier.
        targetChart.cbsu = new ChartSettings();
        chartRelationships = null;
        string relsPath = paths[1];
        // Without a relationships part, chartRelationships stays null and the chart is read with
        // no theme, style or color part.
        if (archive.EntryExists(relsPath, true) != -1)
        {
            context.mao.bxkk[relsPath] = string.Empty;
            XmlTokenReader relsReader = StreamHelper.OpenEntry(archive, relsPath, true);
            if (relsReader != null)
            {
                chartRelationships = ChartBindingResolver.bajv(relsReader, context.mao, workbook, archive, chartFolder, relsPath);
                relsReader.Close();
                foreach (string key in chartRelationships.Keys)
                {
                    FilePathInfo target = (FilePathInfo)chartRelationships[key];
                    string type = target.asvo;
                    // Either of two relationship types is loaded as a theme: a new ColorTheme is
                    // set on the chart and then filled from the part's bytes by
                    // DrawingFormatReader.
                    if (type == StringTable.xjd(-301086905) || type == StringTable.xjd(-301150599))
                    {
                        string[] themePaths = EnumStringConverter.adaz(paths[2], target.resolvedPath, false);
                        byte[] themeData = PackageEntryHelper.ReadEntryBytesByName(archive, themePaths[0], false);
                        if (themeData == null)
                        {
                            // A theme target with no bytes in the package is skipped and is not
                            // recorded in bxkk.
                            continue;
                        }
                        context.mao.bxkk[themePaths[0]] = string.Empty;
                        targetChart.cbvu(new ColorTheme(context.mao.bxjk, false));
                        DrawingFormatReader themeReader = new DrawingFormatReader(targetChart.cbxl(), context.mao.bxjk);
                        themeReader.Load(themeData, true, (Hashtable)null);
                    }
                    else if (type == StringTable.xjd(-301103991))
                    {
                        string[] stylePaths = EnumStringConverter.adaz(chartFolder, target.resolvedPath, false);
                        context.mao.bxkk[stylePaths[0]] = string.Empty;
                        // The style bytes are kept on the chart in cbsw even when they are not
                        // parsed. Null or empty bytes skip parsing and leave cbsw as read.
                        targetChart.cbsw = PackageEntryHelper.ReadEntryBytesByName(archive, stylePaths[0], false);
                        if (targetChart.cbsw == null || targetChart.cbsw.Length == 0)
                        {
                            continue;
                        }
                        using (MemoryStream memoryStream = new MemoryStream(targetChart.cbsw))
                        {
                            // The style part is parsed into a tree and ChartTextStyler applies its
                            // text settings using the chart's relationships.
                            ChartSheetTree tree = DocumentHelpers.ParseStream(memoryStream, (NodeFilter)null, false);
                            ChartTextStyler styler = new ChartTextStyler(targetChart, context, chartRelationships);
                            styler.ApplyTextSource(tree, true);
                        }
                    }
                    else if (type == StringTable.xjd(-301104019))
                    {
                        string[] colorPaths = EnumStringConverter.adaz(chartFolder, target.resolvedPath, false);
                        context.mao.bxkk[colorPaths[0]] = string.Empty;
                        // Color bytes go to cbsx and are parsed with ChartTextLoader only when
                        // present and non-empty.
                        targetChart.cbsx = PackageEntryHelper.ReadEntryBytesByName(archive, colorPaths[0], false);
                        if (targetChart.cbsx != null && targetChart.cbsx.Length != 0)
                        {
                            using (MemoryStream memoryStream2 = new MemoryStream(targetChart.cbsx))
                            {
                                ChartSheetTree tree2 = DocumentHelpers.ParseStream(memoryStream2, (NodeFilter)null, false);
                                ChartTextLoader textLoader = new ChartTextLoader(targetChart);
                                textLoader.bbxt(tree2, true);
                            }
                        }
                    }
                }
            }
        }
        context.mao.bxkk[chartPath] = string.Empty;
        string userShapesId = null;
        // When the relationship type or graphic URI matches, ChartDeserializer reads the part in
        // one pass; otherwise ChartPartLoader reads it in two. In both branches the returned
        // string names the chart's user shapes relationship.
        if (relationType == StringTable.xjd(-301104323) || graphicUri == StringTable.xjd(-301129724))
        {
            ChartDeserializer deserializer = new ChartDeserializer(context.mao, context, targetChart, chartRelationships);
            partReader = StreamHelper.OpenEntry(archive, chartPath, true);
            if (partReader != null)
            {
                userShapesId = deserializer.ReadChart(partReader);
                partReader.Close();
            }
            else
            {
                // A chart part missing from the package removes the chart's shape from the
                // collection, so no empty chart object is left behind.
                shapes.Remove(targetChart.ChartObject);
            }
            // If the style or color part was missing or empty, cbvu is called with fixed values so
            // the chart still has these settings.
            if (targetChart.cbsw == null || targetChart.cbsx == null)
            {
                targetChart.cbvu(NumberFormatter.aped(395) + StringTable.xjd(-301373174), StringTable.xjd(-301373177));
            }
            targetChart.cbsz = graphicUri;
        }
        else
        {
            ChartPartLoader partLoader = new ChartPartLoader(context.mao, context, targetChart, chartRelationships);
            partReader = StreamHelper.OpenEntry(archive, chartPath, true);
            if (partReader != null)
            {
                partLoader.nmt(partReader);
                partReader.Close();
                // The first pass (nmt) closes its reader, so the part is opened a second time for
                // nmu, which returns the user shapes id.
                partReader = StreamHelper.OpenEntry(archive, chartPath, true);
                userShapesId = partLoader.nmu(partReader);
                partReader.Close();
            }
            else
            {
                shapes.Remove(targetChart.ChartObject);
            }
        }
        // A null or empty id means the chart has no drawing of its own.
        if (!string.IsNullOrEmpty(userShapesId))
        {
            LoadChartDrawing(targetChart, chartFolder, chartRelationships, userShapesId);
        }
    }

    /// <summary>
    /// Loads the drawing that a chart part links to through relationId, using a nested
    /// DrawingLoader that targets the chart. Nothing happens when the chart has no relationships or
    /// none with that id.
    /// </summary>
    private void LoadChartDrawing(Chart targetChart, string chartFolder, Hashtable chartRelationships, string relationId)
    {
        if (chartRelationships == null || chartRelationships.Count == 0)
        {
            return;
        }
        if (!chartRelationships.ContainsKey(relationId))
        {
            return;
        }
        FilePathInfo target = (FilePathInfo)chartRelationships[relationId];
        // Same three-path layout as in LoadChartPart: the drawing part, its relationships part and
        // its folder.
        string[] paths = EnumStringConverter.adaz(chartFolder, target.resolvedPath, true);
        string drawingPath = paths[0];
        string relsPath = paths[1];
        string drawingFolder = paths[2];
        Hashtable drawingRelationships = null;
        if (archive.EntryExists(relsPath, true) != -1)
        {
            context.mao.bxkk[relsPath] = string.Empty;
            // This reassigns the loader's own reader field; after this method it refers to the
            // chart drawing reader closed below.
            reader = StreamHelper.OpenEntry(archive, relsPath, true);
            drawingRelationships = ChartBindingResolver.bajv(reader, context.mao, workbook, archive, drawingFolder, relsPath);
            reader.Close();
        }
        context.mao.bxkk[drawingPath] = string.Empty;
        reader = StreamHelper.OpenEntry(archive, drawingPath, true);
        // Passing targetChart makes the nested loader add its shapes to the chart's Shapes and set
        // isInChart, and drawingFolder becomes its basePath.
        DrawingLoader loader = new DrawingLoader(context, targetChart, drawingRelationships, archive, drawingFolder, reader);
        try
        {
            // false marks the chart's shapes as not nested. The finally block closes the reader
            // even when reading throws.
            loader.ReadDrawingRecords(false);
        }
        finally
        {
            if (reader != null)
            {
                reader.Close();
            }
        }
        // Relationship targets found in the nested drawing's XML are handed to the chart only when
        // any were collected.
        if (loader.collectedItems.Count > 0)
        {
            targetChart.cbwn().cekt = loader.collectedItems;
        }
    }

    /// <summary>
    /// Reads a picture fill: source cropping, effects on the image, and whether the image is
    /// stretched. Stretch defaults to true, and one child name clears it.
    /// </summary>
    private void ReadBlipFill(NamedValueNode element, ShapeInfo info)
    {
        bool stretch = true;
        for (Node node = element.bcpq(); node != null; node = node.bcps())
        {
            if (node.bcpe == NodeKind2.Element)
            {
                NamedValueNode child = (NamedValueNode)node;
                string name = child.bcpg;
                if (name == StringTable.xjd(-301150297))
                {
                    ReadSourceRect(child, info);
                }
                else if (name == StringTable.xjd(-301116848))
                {
                    ReadBlipEffects(child, info);
                }
                else if (name == StringTable.xjd(-301321023))
                {
                    stretch = false;
                }
            }
        }
        // ceif is called only with true, so a fill containing the stretch-clearing child leaves
        // the shape's setting as it was.
        if (stretch)
        {
            info.bocw.ceif(stretch);
        }
    }

    /// <summary>
    /// Copies the four crop attributes onto the picture format. An element with no attributes
    /// changes nothing, and attributes with other names are ignored.
    /// </summary>
    private void ReadSourceRect(NamedValueNode element, ShapeInfo info)
    {
        if (!element.HasAttributes())
        {
            return;
        }
        MsoFormatPicture formatPicture = info.bocw.FormatPicture;
        foreach (TextAttribute attribute in element.Attributes())
        {
            string value = attribute.bcph;
            string name = attribute.bcpg;
            if (name == StringTable.xjd(-301432565))
            {
                formatPicture.LeftCrop = EnumStringConverter.adbf(value);
            }
            else if (name == StringTable.xjd(-301371544))
            {
                formatPicture.BottomCrop = EnumStringConverter.adbf(value);
            }
            else if (name == StringTable.xjd(-301432573))
            {
                formatPicture.RightCrop = EnumStringConverter.adbf(value);
            }
            else if (name == StringTable.xjd(-301371552))
            {
                formatPicture.TopCrop = EnumStringConverter.adbf(value);
            }
        }
    }

    /// <summary>
    /// Applies image effects to the picture format. Each known effect sets its own property; any
    /// other element is serialized to XML and appended to cdyz, created on first use, so it is kept
    /// as text.
    /// </summary>
    private void ReadBlipEffects(NamedValueNode element, ShapeInfo info)
    {
        for (Node node = element.bcpq(); node != null; node = node.bcps())
        {
            if (node.bcpe != NodeKind2.Element)
            {
                continue;
            }
            NamedValueNode child = (NamedValueNode)node;
            string name = child.bcpg;
            if (name == StringTable.xjd(-301150319))
            {
                string amount = child.GetAttributeValue(StringTable.xjd(-301112284));
                if (!string.IsNullOrEmpty(amount))
                {
                    info.bocw.FormatPicture.cdyx = EnumStringConverter.adbk(amount);
                }
            }
            else if (name == StringTable.xjd(-301150329))
            {
                ReadColorChange(child, info);
            }
            else if (name == StringTable.xjd(-301160213))
            {
                // Brightness and contrast are parsed by adbf and multiplied by 100: if adbf yields
                // 0.25, 25 is stored. A missing or empty attribute leaves that value unchanged.
                string value = child.GetAttributeValue(StringTable.xjd(-301112306));
                if (!string.IsNullOrEmpty(value))
                {
                    info.bocw.FormatPicture.cdzi(EnumStringConverter.adbf(value) * 100d);
                }
                value = child.GetAttributeValue(StringTable.xjd(-301112199));
                if (!string.IsNullOrEmpty(value))
                {
                    info.bocw.FormatPicture.Contrast = EnumStringConverter.adbf(value) * 100d;
                }
            }
            else if (name == StringTable.xjd(-301150217))
            {
                info.bocw.FormatPicture.IsGray = true;
            }
            else if (name == StringTable.xjd(-301150239))
            {
                // The threshold effect takes effect only with a non-empty threshold value, and
                // then sets both gray and bi-level before storing the threshold.
                string threshold = child.GetAttributeValue(StringTable.xjd(-301150259));
                if (!string.IsNullOrEmpty(threshold))
                {
                    info.bocw.FormatPicture.IsGray = true;
                    info.bocw.FormatPicture.IsBiLevel = true;
                    info.bocw.FormatPicture.cdzj(EnumStringConverter.adbk(threshold));
                }
            }
            else if (name == StringTable.xjd(-301125070))
            {
                ReadBlipExtensions(child, info);
            }
            else if (name == StringTable.xjd(-301150253))
            {
                ReadDuotone(child, info);
            }
            else
            {
                if (info.bocw.FormatPicture.cdyz == null)
                {
                    info.bocw.FormatPicture.cdyz = new ArrayList();
                }
                string xml = DocumentHelpers.SerializeWithFlag(child, true);
                info.bocw.FormatPicture.cdyz.Add(xml);
            }
        }
    }

    /// <summary>
    /// Reads the picture extensions found in the blip's extension list. Only extension elements are
    /// searched, and each of three known items sets a different part of FormatPicture.
    /// </summary>
    private void ReadBlipExtensions(NamedValueNode element, ShapeInfo info)
    {
        for (Node extension = element.bcpq(); extension != null; extension = extension.bcps())
        {
            if (extension.bcpe != NodeKind2.Element || extension.bcpg != StringTable.xjd(-301125075))
            {
                continue;
            }
            for (Node item = extension.bcpq(); item != null; item = item.bcps())
            {
                string name = item.bcpg;
                if (name == StringTable.xjd(-301150408))
                {
                    // The first item kind stores one attribute's text in cdza and is skipped when
                    // that attribute is missing.
                    TextAttribute attribute = item.Attributes().attm(StringTable.xjd(-301377566), null);
                    if (attribute == null)
                    {
                        continue;
                    }
                    info.bocw.FormatPicture.cdza = attribute.bcph;
                }
                else if (name == StringTable.xjd(-301150418))
                {
                    string embedId = null;
                    TextAttribute attribute = item.Attributes().attm(StringTable.xjd(-301242147), null);
                    if (attribute != null)
                    {
                        embedId = attribute.bcph;
                    }
                    // An embed id is tried first and a link id only when there is no embed id. An id
                    // missing from the relationships is skipped.
                    if (!string.IsNullOrEmpty(embedId))
                    {
                        if (relationships == null)
                        {
                            continue;
                        }
                        FilePathInfo embedded = (FilePathInfo)relationships[embedId];
                        if (embedded != null)
                        {
                            // Acquire returns a value from the relationship target; it is stored
                            // as is, without the plus one applied by ReadPicture and ReadModel3D.
                            info.bocw.FormatPicture.cdzb = embedded.Acquire(true);
                        }
                        continue;
                    }
                    attribute = item.Attributes().attm(StringTable.xjd(-301241856), null);
                    string linkId = null;
                    if (attribute != null)
                    {
                        linkId = attribute.bcph;
                    }
                    if (string.IsNullOrEmpty(linkId) || relationships == null)
                    {
                        continue;
                    }
                    FilePathInfo linked = (FilePathInfo)relationships[linkId];
                    if (linked != null)
                    {
                        info.bocw.FormatPicture.cdzc = linked.resolvedPath;
                    }
                }
                else if (name == StringTable.xjd(-301150440))
                {
                    // Each matching layer creates a new ColorEffectInfo and assigns it to cdzd, so
                    // with several layers only the last one remains.
                    for (Node layer = item.bcpq(); layer != null; layer = layer.bcps())
                    {
                        if (layer.bcpg != StringTable.xjd(-301150455))
                        {
                            continue;
                        }
                        ColorEffectInfo effect = info.bocw.FormatPicture.cdzd = new ColorEffectInfo();
                        TextAttribute attribute = layer.Attributes().attm(StringTable.xjd(-301242147), null);
                        if (attribute != null)
                        {
                            string layerId = attribute.bcph;
                            FilePathInfo layerTarget = (FilePathInfo)relationships[layerId];
                            if (layerTarget != null)
                            {
                                effect.aeqx = layerTarget.Acquire(true);
                            }
                        }
                        // Two effect kinds store an integer amount both on the layer effect and on
                        // FormatPicture, and skip when the attribute is missing. The brightness
                        // and contrast kind stores its values only on the layer effect.
                        for (Node effects = layer.bcpq(); effects != null; effects = effects.bcps())
                        {
                            if (effects.bcpg != StringTable.xjd(-301150342))
                            {
                                continue;
                            }
                            for (Node effectNode = effects.bcpq(); effectNode != null; effectNode = effectNode.bcps())
                            {
                                string effectName = effectNode.bcpg;
                                if (effectName == StringTable.xjd(-301150358))
                                {
                                    attribute = effectNode.Attributes().attm(StringTable.xjd(-301106644), null);
                                    if (attribute == null)
                                    {
                                        continue;
                                    }
                                    int amount = EnumStringConverter.adbk(attribute.bcph);
                                    effect.aerb = amount;
                                    info.bocw.FormatPicture.cdzk(amount);
                                }
                                else if (effectName == StringTable.xjd(-301150381))
                                {
                                    attribute = effectNode.Attributes().attm(StringTable.xjd(-301106450), null);
                                    if (attribute == null)
                                    {
                                        continue;
                                    }
                                    int amount = EnumStringConverter.adbk(attribute.bcph);
                                    effect.aeqy = amount;
                                    info.bocw.FormatPicture.cdzm(amount);
                                }
                                else if (effectName == StringTable.xjd(-301150398))
                                {
                                    attribute = effectNode.Attributes().attm(StringTable.xjd(-301112306), null);
                                    if (attribute != null)
                                    {
                                        int brightness = EnumStringConverter.adbk(attribute.bcph);
                                        effect.aeqz = brightness;
                                    }
                                    attribute = effectNode.Attributes().attm(StringTable.xjd(-301112199), null);
                                    if (attribute == null)
                                    {
                                        continue;
                                    }
                                    int contrast = EnumStringConverter.adbk(attribute.bcph);
                                    effect.aera = contrast;
                                }
                                else
                                {
                                    // Effects of any other name add a label string to aerc, which
                                    // is created on first use.
                                    if (effect.aerc == null)
                                    {
                                        effect.aerc = new List<string>();
                                    }
                                    effect.aerc.Add(effects.GetLabel());
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Reads at most two colors from the child elements in order and stops after the second. With
    /// one child the array holds that color and a null; with none both slots are null.
    /// </summary>
    private void ReadDuotone(NamedValueNode element, ShapeInfo info)
    {
        CellColor2[] colors = new CellColor2[2];
        int count = 0;
        for (Node node = element.bcpq(); node != null; node = node.bcps())
        {
            if (node.bcpe == NodeKind2.Element)
            {
                CellColor2 color = new CellColor2(true);
                BulletIdReader.bktl(CreateReader((NamedValueNode)node), color);
                colors[count++] = color;
                if (count >= 2)
                {
                    break;
                }
            }
        }
        info.bocw.FormatPicture.cdze = colors;
    }

    /// <summary>
    /// Reads the from and to colors of a color change. It is stored only when both were found, so a
    /// half-specified change leaves cdyy as it was.
    /// </summary>
    private void ReadColorChange(NamedValueNode element, ShapeInfo info)
    {
        PairedRangeData colorChange = new PairedRangeData();
        for (Node node = element.bcpq(); node != null; node = node.bcps())
        {
            if (node.bcpe == NodeKind2.Element)
            {
                NamedValueNode child = (NamedValueNode)node;
                string name = child.bcpg;
                if (name == StringTable.xjd(-301151063))
                {
                    XmlTokenReader fromReader = CreateReader(child);
                    colorChange.PrimaryFormat = BulletIdReader.bktl(fromReader);
                }
                else if (name == StringTable.xjd(-301151077))
                {
                    XmlTokenReader toReader = CreateReader(child);
                    colorChange.SecondaryFormat = BulletIdReader.bktl(toReader);
                }
            }
        }
        if (colorChange.PrimaryFormat != null && colorChange.SecondaryFormat != null)
        {
            info.bocw.FormatPicture.cdyy = colorChange;
        }
    }

    /// <summary>
    /// Line settings are parsed from a fresh reader over the serialized element into the shape's
    /// line format.
    /// </summary>
    private void ReadLine(NamedValueNode element, ShapeInfo info)
    {
        LineFormat lineFormat = info.bocw.ceih().bhng();
        ShapeXmlReader.ReadLineFormat(CreateReader(element), lineFormat);
    }

    /// <summary>
    /// Fetches the shape's fill format through ceia with a false flag. Every fill case below goes
    /// through this call rather than caching the result.
    /// </summary>
    private FillFormat GetFill(ShapeInfo info)
    {
        return info.bocw.ceia(ShapeFormatQuery.Fill, false);
    }

    /// <summary>
    /// Reads the shape properties element: a mode attribute into cehs, then transform, geometry,
    /// fills, line, and raw XML for four other kinds. The fill kinds set FillType in document
    /// order, so a later fill element overrides an earlier one.
    /// </summary>
    private void ReadShapeProperties(NamedValueNode element, ShapeInfo info)
    {
        bool hasFill = false;
        info.bocw.cehs = element.GetAttributeValue(StringTable.xjd(-301106346));
        for (Node node = element.bcpq(); node != null; node = node.bcps())
        {
            if (node.bcpe != NodeKind2.Element)
            {
                continue;
            }
            NamedValueNode child = (NamedValueNode)node;
            string name = child.bcpg;
            if (name == StringTable.xjd(-301151081))
            {
                // The transform reads offsets and extents only for nested shapes, since info.bocs
                // decides that inside ReadTransform.
                ReadTransform(child, info, info.bocs);
            }
            else if (name == StringTable.xjd(-301150983))
            {
                ReadCustomGeometry(child, info);
            }
            else if (name == StringTable.xjd(-301141127))
            {
                ReadPresetGeometry(child, info);
            }
            else if (name == StringTable.xjd(-301141953))
            {
                GetFill(info).FillType = FillType.None;
                hasFill = true;
            }
            else if (name == StringTable.xjd(-301129522))
            {
                // A solid fill element for which HasNoParent reports true is skipped and does not
                // count as a fill.
                if (child.HasNoParent())
                {
                    continue;
                }
                FillFormat solidFill = GetFill(info);
                CellColor2 color = BulletIdReader.bktl(CreateReader(child));
                solidFill.FillType = FillType.Solid;
                solidFill.SolidFill.ceom = color;
                hasFill = true;
            }
            else if (name == StringTable.xjd(-301151013))
            {
                FillFormat gradientFillFormat = GetFill(info);
                gradientFillFormat.FillType = FillType.Gradient;
                GradientFill gradientFill = gradientFillFormat.GradientFill;
                // Gradient, pattern and picture fills are parsed by a ChartFormatReader that gets
                // this loader's context and relationships, each reading from a fresh reader over
                // the element.
                ChartFormatReader gradientReader = new ChartFormatReader(context, relationships);
                gradientReader.ReadGradientFill(CreateReader(child), gradientFill);
                hasFill = true;
            }
            else if (name == StringTable.xjd(-301150998))
            {
                FillFormat patternFill = GetFill(info);
                ChartFormatReader patternReader = new ChartFormatReader(context, relationships);
                patternReader.ReadPatternFill(CreateReader(child), patternFill);
                hasFill = true;
            }
            else if (name == StringTable.xjd(-301151020))
            {
                FillFormat pictureFill = GetFill(info);
                ChartFormatReader pictureReader = new ChartFormatReader(context, relationships);
                pictureReader.ReadFillFormat(CreateReader(child), pictureFill);
                hasFill = true;
            }
            else if (name == StringTable.xjd(-301151195))
            {
                GetFill(info).FillType = FillType.Group;
                hasFill = true;
            }
            else if (name == StringTable.xjd(-301151209))
            {
                // Four elements are not interpreted here; their XML is stored on parts of the
                // format from ceih().
                info.bocw.ceih().bhni().cewj = DocumentHelpers.SerializeWithFlag(child, true);
            }
            else if (name == StringTable.xjd(-301151035))
            {
                info.bocw.ceih().bhmy = DocumentHelpers.SerializeWithFlag(child, true);
            }
            else if (name == StringTable.xjd(-301151179))
            {
                info.bocw.ceih().bhnm().buei = DocumentHelpers.SerializeWithFlag(child, true);
            }
            else if (name == StringTable.xjd(-301151092))
            {
                info.bocw.ceih().bhni().cevu = DocumentHelpers.SerializeWithFlag(child, true);
            }
            else if (name == StringTable.xjd(-301418279))
            {
                ReadLine(child, info);
            }
            else if (name == StringTable.xjd(-301125070))
            {
                // The effect list is both stored as raw XML and parsed into shape effects.
                info.bocw.ceih().bhnb = DocumentHelpers.SerializeWithFlag(child, true);
                ShapeXmlReader.ReadShapeEffects(CreateReader(child), info.bocw);
            }
        }
        // When any fill was seen, bhnc is told once about the final fill format after all children
        // have been read.
        if (hasFill)
        {
            FillFormat fillFormat = GetFill(info);
            fillFormat.cdqq.bhnc(FormatChange.Fill, fillFormat);
        }
    }

    /// <summary>
    /// Adds one guide per element child, whatever its name, using its name and formula attributes.
    /// ReadShapeAdjustValues, by contrast, only accepts guides of one element name.
    /// </summary>
    private void ReadAdjustValues(NamedValueNode element, CustomGeometry geometry)
    {
        for (Node node = element.bcpq(); node != null; node = node.bcps())
        {
            if (node is NamedValueNode)
            {
                NamedValueNode guide = (NamedValueNode)node;
                string name = guide.GetAttributeValue(StringTable.xjd(-301357850));
                string formula = guide.GetAttributeValue(StringTable.xjd(-301127376));
                geometry.cdjr().celm(new ShapeGuide(name, formula));
            }
        }
    }

    /// <summary>
    /// Only path children are read; other elements of the path list are ignored.
    /// </summary>
    private void ReadPathList(NamedValueNode element, CustomGeometry geometry, ShapeInfo info)
    {
        for (Node node = element.bcpq(); node != null; node = node.bcps())
        {
            if (node is NamedValueNode)
            {
                NamedValueNode child = (NamedValueNode)node;
                if (child.bcpg == StringTable.xjd(-301288942))
                {
                    ReadPath(child, geometry, info);
                }
            }
        }
    }

    /// <summary>
    /// Builds one ShapePath from a path element and appends it to the geometry. Width and height
    /// default to the shape's extents, truncated to long, and the path's own attributes override
    /// them.
    /// </summary>
    private void ReadPath(NamedValueNode element, CustomGeometry geometry, ShapeInfo info)
    {
        ShapeSegmentPath segment;
        ShapePath shapePath = new ShapePath();
        shapePath.celr = (long)info.bocp;
        shapePath.cels = (long)info.boco;
        foreach (TextAttribute attribute in element.Attributes())
        {
            string name = attribute.bcpg;
            if (name == StringTable.xjd(-301106376))
            {
                shapePath.celo = attribute.bcph == StringTable.xjd(-301362082);
            }
            else if (name == StringTable.xjd(-301252996))
            {
                shapePath.celp = AlignmentCode.lev(attribute.bcph);
            }
            else if (name == StringTable.xjd(-301286145))
            {
                shapePath.celq = attribute.bcph != StringTable.xjd(-301355666);
            }
            else if (name == StringTable.xjd(-301377944))
            {
                // long.Parse with the invariant culture accepts only integer text; any other value
                // throws, and nothing in this method catches it.
                shapePath.celr = long.Parse(attribute.bcph, CultureInfo.InvariantCulture);
            }
            else if (name == StringTable.xjd(-301377936))
            {
                shapePath.cels = long.Parse(attribute.bcph, CultureInfo.InvariantCulture);
            }
        }
        ShapePathCollection paths = geometry.Paths;
        // currentPoint is the pen position. Line and curve segments start at it, and move, line
        // and curve commands advance it.
        ShapePathPoint currentPoint = new ShapePathPoint();
        for (Node node = element.bcpq(); node != null; node = node.bcps())
        {
            if (node is NamedValueNode)
            {
                NamedValueNode command = (NamedValueNode)node;
                if (command.bcpg == StringTable.xjd(-301151231))
                {
                    // A move is recorded only with exactly one child point, a cubic curve only
                    // with exactly three, and a line only with exactly one; other counts are
                    // ignored. Example: a move to (0,0) then a line to (10,0) gives MoveTo[(0,0)]
                    // and LineTo[(0,0),(10,0)].
                    if (command.bcpp().aiop() == 1)
                    {
                        segment = new ShapeSegmentPath(ShapePathType.MoveTo);
                        currentPoint = ReadPathPoint((NamedValueNode)command.bcpp()[0], StringTable.xjd(-301208323), StringTable.xjd(-301255337));
                        segment.Points.cemm(currentPoint);
                        shapePath.celv(segment);
                    }
                }
                else if (command.bcpg == StringTable.xjd(-301151108))
                {
                    if (command.bcpp().aiop() == 3)
                    {
                        segment = new ShapeSegmentPath(ShapePathType.CubicBezierCurveTo);
                        segment.Points.cemm(currentPoint);
                        segment.Points.cemm(ReadPathPoint((NamedValueNode)command.bcpp()[0], StringTable.xjd(-301208323), StringTable.xjd(-301255337)));
                        segment.Points.cemm(ReadPathPoint((NamedValueNode)command.bcpp()[1], StringTable.xjd(-301208323), StringTable.xjd(-301255337)));
                        currentPoint = ReadPathPoint((NamedValueNode)command.bcpp()[2], StringTable.xjd(-301208323), StringTable.xjd(-301255337));
                        segment.Points.cemm(currentPoint);
                        shapePath.celv(segment);
                    }
                }
                else if (command.bcpg == StringTable.xjd(-301151133))
                {
                    // The arc starts at the shape's offset (bocm, bocn), not at the pen position.
                    // Its second point holds two radii and its third holds two angles, marked as
                    // angle values, and the pen position is not updated.
                    segment = new ShapeSegmentPath(ShapePathType.ArcTo);
                    segment.Points.cemm(new ShapePathPoint((long)info.bocm, (long)info.bocn));
                    segment.Points.cemm(ReadPathPoint(command, StringTable.xjd(-301106263), StringTable.xjd(-301106272)));
                    ShapePathPoint anglePoint = ReadPathPoint(command, StringTable.xjd(-301106273), StringTable.xjd(-301106293));
                    anglePoint.cemg = ShapePathPointValueType.Angle;
                    segment.Points.cemm(anglePoint);
                    shapePath.celv(segment);
                }
                else if (command.bcpg == StringTable.xjd(-301151137))
                {
                    if (command.bcpp().aiop() == 1)
                    {
                        segment = new ShapeSegmentPath(ShapePathType.LineTo);
                        segment.Points.cemm(currentPoint);
                        currentPoint = ReadPathPoint((NamedValueNode)command.bcpp()[0], StringTable.xjd(-301208323), StringTable.xjd(-301255337));
                        segment.Points.cemm(currentPoint);
                        shapePath.celv(segment);
                    }
                }
                else if (command.bcpg == StringTable.xjd(-301378159))
                {
                    segment = new ShapeSegmentPath(ShapePathType.Close);
                    shapePath.celv(segment);
                }
            }
        }
        // Every path ends with an End segment, even one with no commands, before it is added to
        // the geometry's collection.
        segment = new ShapeSegmentPath(ShapePathType.End);
        shapePath.celv(segment);
        paths.cemc(shapePath);
    }

    /// <summary>
    /// Installs a new CustomGeometry on the shape and fills it from the child elements: two guide
    /// lists, a label-valued element through cdjo, and the path list.
    /// </summary>
    private void ReadCustomGeometry(NamedValueNode element, ShapeInfo info)
    {
        CustomGeometry customGeometry = new CustomGeometry(info.bocw);
        info.bocw.ceia((Geometry)customGeometry);
        for (Node node = element.bcpq(); node != null; node = node.bcps())
        {
            if (node is NamedValueNode)
            {
                if (node.bcpg == StringTable.xjd(-301151148))
                {
                    ReadAdjustValues((NamedValueNode)node, customGeometry);
                }
                else if (node.bcpg == StringTable.xjd(-301141142))
                {
                    ReadShapeAdjustValues((NamedValueNode)node, customGeometry);
                }
                else if (node.bcpg == StringTable.xjd(-301286114))
                {
                    customGeometry.cdjo(node.GetLabel());
                }
                else if (node.bcpg == StringTable.xjd(-301151168))
                {
                    ReadPathList((NamedValueNode)node, customGeometry, info);
                }
            }
        }
    }

    /// <summary>
    /// Coordinates stay as strings, so guide names as well as numbers can be passed to
    /// ShapePathPoint. A missing attribute passes whatever GetAttributeValue returns for it.
    /// </summary>
    private ShapePathPoint ReadPathPoint(NamedValueNode element, string xName, string yName)
    {
        string x = DocumentHelpers.GetAttributeValue(element, xName);
        string y = DocumentHelpers.GetAttributeValue(element, yName);
        return new ShapePathPoint(x, y);
    }

    /// <summary>
    /// With a preset attribute, the preset shape type is stored through cejb().rum().bzje as a
    /// short and read back to configure a new PrimitiveGeometry. Without one the existing geometry
    /// is kept.
    /// </summary>
    private void ReadPresetGeometry(NamedValueNode element, ShapeInfo info)
    {
        string preset = DocumentHelpers.GetAttributeValue(element, StringTable.xjd(-301127190));
        PrimitiveGeometry geometry;
        if (preset != null)
        {
            geometry = new PrimitiveGeometry();
            info.bocw.cejb().rum().bzje((short)(int)EnumStringConverter.ParseAutoShapeType(preset));
            geometry.ShapeType((AutoShapeType)info.bocw.cejb().rum().bzje());
            info.bocw.ceia((Geometry)geometry);
        }
        // The adjust list is applied to whatever geometry the shape has now, the new preset one or
        // an earlier geometry.
        NamedValueNode adjustList = DocumentHelpers.FindElement(element, StringTable.xjd(-301141142));
        if (adjustList != null)
        {
            ReadShapeAdjustValues(adjustList, info.bocw.Geometry);
        }
    }

    /// <summary>
    /// Adds a ShapeGuide for each child with the guide element name; other children are skipped,
    /// and a null element does nothing.
    /// </summary>
    private void ReadShapeAdjustValues(NamedValueNode element, Geometry geometry)
    {
        if (element == null)
        {
            return;
        }
        for (Node node = element.bcpq(); node != null; node = node.bcps())
        {
            if (node is NamedValueNode)
            {
                NamedValueNode guide = (NamedValueNode)node;
                if (guide.bcpg == StringTable.xjd(-301453801))
                {
                    string name = guide.GetAttributeValue(StringTable.xjd(-301357850));
                    string formula = guide.GetAttributeValue(StringTable.xjd(-301127376));
                    ShapeGuide shapeGuide = new ShapeGuide(name, formula);
                    geometry.ShapeAdjustValues.celm(shapeGuide);
                }
            }
        }
    }

    /// <summary>
    /// Serializes the element and opens a new reader over that text, already advanced to the first
    /// node, so stream-based parsers can read a node taken from a built tree. Each call serializes
    /// again.
    /// </summary>
    private XmlTokenReader CreateReader(NamedValueNode element)
    {
        XmlTokenReader elementReader = StreamHelper.OpenFile(DocumentHelpers.SerializeWithFlag(element, true), false);
        elementReader.SetTextMode(ReaderFlag.None);
        elementReader.Read();
        return elementReader;
    }

    /// <summary>
    /// Adds the target of each relationship whose key occurs anywhere in the XML text, skipping
    /// targets already collected. Matching is a plain substring search, and nothing is done without
    /// a relationship table.
    /// </summary>
    private void CollectRelationships(string xml)
    {
        if (relationships != null)
        {
            IDictionaryEnumerator enumerator = relationships.GetEnumerator();
            while (enumerator.MoveNext())
            {
                string key = (string)enumerator.Key;
                if (xml.IndexOf(key) != -1 && !collectedItems.Contains(enumerator.Value))
                {
                    collectedItems.Add(enumerator.Value);
                }
            }
        }
    }

    /// <summary>
    /// True only for a non-null id present in a non-null relationship table.
    /// </summary>
    private bool HasRelationship(string relationId)
    {
        return relationId != null && relationships != null && relationships.ContainsKey(relationId);
    }

    internal ArrayList GetCollectedItems()
    {
        return collectedItems;
    }

    /// <summary>
    /// Builds the ShapeInfo and shape for one element, then runs the reader that matches the
    /// drawing type. It may return with info.bocw null when the filter, the XML or the duplicate
    /// check below prevented or removed the shape.
    /// </summary>
    private ShapeInfo LoadShape(NamedValueNode element, int index, bool nested)
    {
        ShapeInfo info = ReadShapeInfo(element, index, nested, true);
        Shape shape = info.bocw;
        if (shape == null)
        {
            return info;
        }
        switch (info.bocz())
        {
            case MsoDrawingType.Picture:
                ReadPicture(info.bobn, info);
                break;
            case MsoDrawingType.Chart:
                // Chart parts are loaded later in ResolvePendingShapes, once every shape of the
                // drawing exists.
                pendingShapes.Add(info);
                break;
            case MsoDrawingType.TextBox:
                ReadShapeBody(info.bobn, info);
                // The shape's serialized XML becomes its CopyInfo.Label only when it contains one
                // fixed marker text.
                if (info.bobm.IndexOf(StringTable.xjd(-301150798)) != -1)
                {
                    shape.cegq.Label = info.bobm;
                }
                break;
            case MsoDrawingType.Line:
                ReadShapeBody(info.bobn, info);
                break;
            case MsoDrawingType.Group:
                ReadGroupChildren(info.bobn, info);
                // A fresh ShapeFormat2 is assigned after the children are read, replacing any
                // format created while reading them.
                shape.cegz = new ShapeFormat2(shape);
                break;
            case MsoDrawingType.Slicer:
                // Slicers and timelines are not parsed here: their serialized XML is kept as the
                // label, and the relationships it mentions are collected.
                CollectRelationships(info.bobm);
                shape.cegq.Label = info.bobm;
                break;
            case MsoDrawingType.Timeline:
                CollectRelationships(info.bobm);
                shape.cegq.Label = info.bobm;
                break;
            case MsoDrawingType.WebExtension:
                WebExtensionShape webExtensionShape = (WebExtensionShape)shape;
                // When the workbook has a list in ciru, the fallback branch of the element is read
                // as a picture and its image index is given to the web extension.
                if (workbook.ciru != null)
                {
                    ShapeInfo fallback = LoadFallbackPicture(element, index, nested);
                    if (fallback.bocw != null && fallback.bocw.MsoDrawingType == MsoDrawingType.Picture)
                    {
                        Picture picture = (Picture)fallback.bocw;
                        webExtensionShape.cexq(picture.cedq());
                    }
                }
                // If no image index was set and the web extension carries ciql data, a Picture
                // built on the collection takes that data and its index is used instead.
                if (webExtensionShape.cexq() == 0 && webExtensionShape.WebExtension != null && webExtensionShape.WebExtension.ciql != null)
                {
                    Picture preview = new Picture(shapes);
                    preview.ceds(webExtensionShape.WebExtension.ciql);
                    webExtensionShape.cexq(preview.cedq());
                }
                break;
            case MsoDrawingType.CustomXml:
                // Queued first so the custom XML part is read later, then a fallback picture
                // supplies an image index when one is found.
                pendingShapes.Add(info);
                if (workbook.ciru != null)
                {
                    ShapeInfo fallback2 = LoadFallbackPicture(element, index, nested);
                    if (fallback2.bocw != null && fallback2.bocw.MsoDrawingType == MsoDrawingType.Picture)
                    {
                        CustomXmlShape customXmlShape = (CustomXmlShape)shape;
                        Picture picture2 = (Picture)fallback2.bocw;
                        customXmlShape.cdkb(picture2.cedq());
                    }
                }
                break;
            case MsoDrawingType.Model3D:
                ReadModel3D(info.bobn, info);
                if (workbook.ciru != null)
                {
                    // The shape count is noted so that any shapes added while reading the fallback
                    // are cut off again with cekz, leaving only the 3D model in the collection.
                    int count = shapes.Count;
                    NamedValueNode fallbackElement = null;
                    NamedValueNode alternate = DocumentHelpers.FindElement(element, StringTable.xjd(-301139616));
                    if (alternate != null)
                    {
                        // The fallback is searched only inside the alternate content element found
                        // in this element; without either, no picture is attached.
                        fallbackElement = DocumentHelpers.FindElement(alternate, StringTable.xjd(-301139644));
                    }
                    if (fallbackElement != null)
                    {
                        ShapeInfo fallback3 = LoadFallbackPicture(fallbackElement, index, nested);
                        if (fallback3.bocw != null && fallback3.bocw.MsoDrawingType == MsoDrawingType.Picture)
                        {
                            Picture picture3 = (Picture)fallback3.bocw;
                            ((Model3DShape)shape).alha(picture3.cedq());
                            ((Model3DShape)shape).algu = picture3;
                        }
                    }
                    if (shapes.Count > count)
                    {
                        shapes.cekz(count);
                    }
                }
                break;
            default:
                if (info.bobn != null)
                {
                    ReadShapeBody(info.bobn, info);
                }
                else
                {
                    CollectRelationships(info.bobm);
                    shape.cegq.Label = info.bobm;
                }
                break;
        }
        // Only shapes with a body element can carry a style name, and only while a template loader
        // is set by CreateGroup.
        if (templateLoader != null && info.bobn != null)
        {
            string styleName = info.bobn.GetAttributeValue(StringTable.xjd(-301137836));
            if (styleName != null)
            {
                templateLoader.ApplyShapeStyle(styleName, info.bocw);
            }
        }
        // Duplicate check, active only when the option flag cftv is set and the sheet already has
        // more than 1024 shapes. A new shape that is last in the sheet's list is compared with
        // every earlier shape through ceia.
        if (context.mao.bxjw != null && context.mao.bxjw.cftv && context.mac.ciys.Count > 1024)
        {
            Worksheet sheet = context.mac;
            int last = sheet.ciys.Count - 1;
            if (last >= 0 && (object)shape == (object)sheet.ciys[sheet.ciys.Count - 1])
            {
                bool duplicate = false;
                for (int i = last - 1; i >= 0; i--)
                {
                    if (shape.ceia(sheet.ciys[i]))
                    {
                        duplicate = true;
                        break;
                    }
                }
                // A duplicate is removed from the sheet's list and info.bocw is cleared, so
                // callers such as ReadGroupChildren do not add it to a group.
                if (duplicate)
                {
                    sheet.ciys.RemoveAt(last);
                    info.bocw = null;
                }
            }
        }
        return info;
    }

    /// <summary>
    /// Reads the fallback branch (useChoice false) as a separate shape to obtain its picture data.
    /// Any shapes this adds to the collection are removed again, so only the returned ShapeInfo
    /// keeps the picture.
    /// </summary>
    private ShapeInfo LoadFallbackPicture(NamedValueNode element, int index, bool nested)
    {
        int count = shapes.Count;
        ShapeInfo info = ReadShapeInfo(element, index, nested, false);
        if (info.bocw != null && info.bocw.MsoDrawingType == MsoDrawingType.Picture)
        {
            ReadPicture(info.bobn, info);
        }
        if (shapes.Count > count)
        {
            shapes.cekz(count);
        }
        return info;
    }

    /// <summary>
    /// Reads a group's children. One element name supplies the group's own shape properties, and
    /// six element names are loaded as child shapes. The created children are then attached to the
    /// group shape.
    /// </summary>
    private void ReadGroupChildren(NamedValueNode element, ShapeInfo info)
    {
        ArrayList children = new ArrayList();
        int index = 0;
        for (Node node = element.bcpq(); node != null; node = node.bcps())
        {
            if (node is NamedValueNode)
            {
                NamedValueNode child = (NamedValueNode)node;
                string name = child.bcpg;
                if (name == StringTable.xjd(-301150705))
                {
                    ReadShapeProperties(child, info);
                }
                else if (name == StringTable.xjd(-301150813) || name == StringTable.xjd(-301150817) || name == StringTable.xjd(-301150837) || name == StringTable.xjd(-301150728) || name == StringTable.xjd(-301159545) || name == StringTable.xjd(-301139616))
                {
                    // Index counts only the loaded children, so each child's CopyInfo.Index is its
                    // position among the shape elements of the group.
                    ShapeInfo childInfo = LoadShape(child, index++, true);
                    if (childInfo.bocw != null)
                    {
                        children.Add(childInfo.bocw);
                    }
                }
            }
        }
        int count = children.Count;
        if (count > 0)
        {
            Shape[] array = new Shape[count];
            int position = 0;
            foreach (object child in children)
            {
                array[position++] = (Shape)child;
            }
            GroupShape group = (GroupShape)info.bocw;
            AddShapesToGroup(group, array);
        }
    }

    /// <summary>
    /// Reads a shape's body: style references, shape properties, text and text body properties. The
    /// CopyInfo flag byar is set only for one of the body element names.
    /// </summary>
    private void ReadShapeBody(NamedValueNode element, ShapeInfo info)
    {
        string elementName = element.bcpg;
        info.bocw.cegq.byar = elementName == StringTable.xjd(-301150813);
        bool hasStyle = false;
        // Style references are read in a separate first pass, so they are in place before
        // properties and text are read, whatever order the XML uses.
        for (Node node = element.bcpq(); node != null; node = node.bcps())
        {
            if (node.bcpe == NodeKind2.Element)
            {
                NamedValueNode child = (NamedValueNode)node;
                if (child.bcpg == StringTable.xjd(-301208447))
                {
                    ReadStyleReferences(child, info);
                    hasStyle = true;
                }
            }
        }
        for (Node node = element.bcpq(); node != null; node = node.bcps())
        {
            if (node.bcpe == NodeKind2.Element)
            {
                NamedValueNode child = (NamedValueNode)node;
                string name = child.bcpg;
                if (name == StringTable.xjd(-301139687))
                {
                    ReadShapeProperties(child, info);
                }
                else if (name == StringTable.xjd(-301150730))
                {
                    // The text body is serialized and read by TextBodyReader from its own reader,
                    // with the relationships passed along for hyperlinks and images.
                    XmlTokenReader textReader = new XmlTokenReader(DocumentHelpers.SerializeWithFlag(child, true), false);
                    textReader.MoveToContent();
                    TextBodyReader textBodyReader = new TextBodyReader(shapes.cele(), textReader, info.bocw, info.bocw.TextBody, relationships);
                    textBodyReader.ReadTextBody();
                }
                else if (name == StringTable.xjd(-301150751))
                {
                    ReadTextBodyProperties(child, info);
                }
            }
        }
        // Without a style element the format created earlier is dropped, so a ShapeFormat2 remains
        // only on styled shapes.
        if (!hasStyle)
        {
            info.bocw.cegz = null;
        }
    }

    /// <summary>
    /// Links the picture's image, then reads its shape properties and picture fill. An embedded
    /// relationship sets an image index, Acquire plus one; a linked one sets the path passed
    /// through FormulaParser5.ltp. Missing ids or targets are skipped.
    /// </summary>
    private void ReadPicture(NamedValueNode element, ShapeInfo info)
    {
        Shape shape = info.bocw;
        if (!string.IsNullOrEmpty(info.bocq) && relationships != null && relationships.Count > 0)
        {
            FilePathInfo embedded = (FilePathInfo)relationships[info.bocq];
            if (embedded != null)
            {
                ((Picture)shape).cedr(embedded.Acquire(true) + 1);
            }
        }
        if (!string.IsNullOrEmpty(info.bocr) && relationships != null)
        {
            FilePathInfo linked = (FilePathInfo)relationships[info.bocr];
            if (linked != null)
            {
                ((Picture)shape).ceds(FormulaParser5.ltp(linked.resolvedPath));
            }
        }
        for (Node node = element.bcpq(); node != null; node = node.bcps())
        {
            if (node.bcpe == NodeKind2.Element)
            {
                NamedValueNode child = (NamedValueNode)node;
                string name = child.bcpg;
                if (name == StringTable.xjd(-301139687))
                {
                    ReadShapeProperties(child, info);
                }
                else if (name == StringTable.xjd(-301151020))
                {
                    ReadBlipFill(child, info);
                }
            }
        }
    }

    /// <summary>
    /// Reads a 3D model shape: embedded and linked model data, the extension list of its non-visual
    /// properties, and the model element under the graphic frame. Most model parts are kept as
    /// serialized XML.
    /// </summary>
    private void ReadModel3D(NamedValueNode element, ShapeInfo info)
    {
        Model3DShape model = (Model3DShape)info.bocw;
        if (info.bocq != null && relationships != null)
        {
            FilePathInfo embedded = (FilePathInfo)relationships[info.bocq];
            if (embedded != null)
            {
                // The embedded model target becomes a one-based value through Acquire plus one, as
                // for pictures.
                model.algz(embedded.Acquire(true) + 1);
            }
        }
        if (!string.IsNullOrEmpty(info.bocr) && relationships != null)
        {
            FilePathInfo linked = (FilePathInfo)relationships[info.bocr];
            // As in ReadPicture, a missing linked relationship is skipped.
            if (linked != null)
            {
                model.alhk(FormulaParser5.ltp(linked.resolvedPath));
            }
        }
        if (info.bobo != null)
        {
            NamedValueNode extensionList = DocumentHelpers.FindElement(info.bobo, StringTable.xjd(-301125070));
            if (extensionList != null)
            {
                model.algx = DocumentHelpers.SerializeWithFlag(extensionList, true);
            }
        }
        for (Node node = element.bcpq(); node != null; node = node.bcps())
        {
            if (node.bcpe != NodeKind2.Element)
            {
                continue;
            }
            string name = ((NamedValueNode)node).bcpg;
            if (name != StringTable.xjd(-301311281))
            {
                continue;
            }
            // Frames without a graphic data element or without a model element inside it are
            // skipped.
            NamedValueNode graphicData = DocumentHelpers.FindElement(node, StringTable.xjd(-301150779));
            if (graphicData == null)
            {
                continue;
            }
            NamedValueNode modelElement = DocumentHelpers.FindElement(graphicData, StringTable.xjd(-301150933));
            if (modelElement == null)
            {
                continue;
            }
            for (Node property = modelElement.bcpq(); property != null; property = property.bcps())
            {
                if (property.bcpe != NodeKind2.Element)
                {
                    continue;
                }
                NamedValueNode child = (NamedValueNode)property;
                string childName = child.bcpg;
                if (childName == StringTable.xjd(-301139687))
                {
                    // The shape properties are read, and then the transform is read again with its
                    // attributes and child positions so the model's offsets and extents are set
                    // even outside a group.
                    ReadShapeProperties(child, info);
                    NamedValueNode transform = DocumentHelpers.FindElement(child, StringTable.xjd(-301151081));
                    if (transform == null)
                    {
                        continue;
                    }
                    ReadTransform(transform, info, info.bocs);
                    foreach (TextAttribute attribute in transform.Attributes())
                    {
                        string attributeName = attribute.bcpg;
                        if (attributeName == StringTable.xjd(-301106585))
                        {
                            model.cejb().rum().bzjn(EnumStringConverter.IsTrueFlag(attribute.bcph));
                        }
                        else if (attributeName == StringTable.xjd(-301106581))
                        {
                            model.cejb().rum().bzji(EnumStringConverter.IsTrueFlag(attribute.bcph));
                        }
                        else if (attributeName == StringTable.xjd(-301128985))
                        {
                            double rotation = UnitConverter3.FromScaledInt((int)EnumStringConverter.adbd(attribute.bcph));
                            info.bocw.ceia(rotation);
                        }
                    }
                    for (Node part = transform.bcpq(); part != null; part = part.bcps())
                    {
                        if (part.bcpe == NodeKind2.Element)
                        {
                            string partName = part.bcpg;
                            if (partName == StringTable.xjd(-301417442))
                            {
                                ReadPosition((NamedValueNode)part, true, info);
                            }
                            else if (partName == StringTable.xjd(-301125075))
                            {
                                ReadPosition((NamedValueNode)part, false, info);
                            }
                            else if (partName == StringTable.xjd(-301153614))
                            {
                                ReadChildPosition((NamedValueNode)part, true, info);
                            }
                            else if (partName == StringTable.xjd(-301153618))
                            {
                                ReadChildPosition((NamedValueNode)part, false, info);
                            }
                        }
                    }
                    // bocx(true) is called after the model transform is read; CreateShape later
                    // calls bocx(false).
                    info.bocx(true);
                }
                else if (childName == StringTable.xjd(-301150939))
                {
                    model.algl = DocumentHelpers.SerializeWithFlag(child, true);
                }
                else if (childName == StringTable.xjd(-301150973))
                {
                    model.algm = DocumentHelpers.SerializeWithFlag(child, true);
                }
                else if (childName == StringTable.xjd(-301150960))
                {
                    model.algn = DocumentHelpers.SerializeWithFlag(child, true);
                    // Besides keeping its XML, this element's blip sets the model's image index,
                    // Acquire plus one, when the embedded relationship exists.
                    NamedValueNode blip = DocumentHelpers.FindElement(child, StringTable.xjd(-301116848));
                    if (blip == null)
                    {
                        continue;
                    }
                    string embedId = blip.GetAttributeValue(StringTable.xjd(-301112117));
                    FilePathInfo target = (FilePathInfo)relationships[embedId];
                    if (target == null)
                    {
                        continue;
                    }
                    model.alha(target.Acquire(true) + 1);
                }
                else if (childName == StringTable.xjd(-301150849))
                {
                    model.algo = DocumentHelpers.SerializeWithFlag(child, true);
                }
                else if (childName == StringTable.xjd(-301150867))
                {
                    model.algp = DocumentHelpers.SerializeWithFlag(child, true);
                }
                else if (childName == StringTable.xjd(-301150893))
                {
                    model.algq = DocumentHelpers.SerializeWithFlag(child, true);
                }
                else if (childName == StringTable.xjd(-301150912))
                {
                    // This element may occur up to three times: each occurrence fills the next
                    // empty slot of algr, algs and algt, and a fourth is dropped.
                    if (model.algr == null)
                    {
                        model.algr = DocumentHelpers.SerializeWithFlag(child, true);
                    }
                    else if (model.algs == null)
                    {
                        model.algs = DocumentHelpers.SerializeWithFlag(child, true);
                    }
                    else if (model.algt == null)
                    {
                        model.algt = DocumentHelpers.SerializeWithFlag(child, true);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Fills a ShapeInfo from the element and creates the shape unless the load filter or a
    /// suppress flag prevents it. useChoice picks which branch of alternate content is parsed: the
    /// choice when true, the fallback when false.
    /// </summary>
    private ShapeInfo ReadShapeInfo(NamedValueNode element, int index, bool nested, bool useChoice)
    {
        ShapeInfo info = new ShapeInfo();
        // The serialize flag depends on whether ResolveChild finds any matching descendants: false
        // when it does, true when it finds none.
        if (DocumentHelpers.ResolveChild(element, StringTable.xjd(-301159016), StringTable.xjd(-301109508)).aiop() > 0)
        {
            info.bobm = DocumentHelpers.SerializeWithFlag(element, false);
        }
        else
        {
            info.bobm = DocumentHelpers.SerializeWithFlag(element, true);
        }
        info.bocs = nested;
        if (element.bcpg == StringTable.xjd(-301139616))
        {
            info.bobl = true;
        }
        if (element != null)
        {
            if (nested)
            {
                // Nested shapes start with this anchor name in bobu; an anchor element found
                // during parsing overrides it.
                info.bobu = StringTable.xjd(-301075263);
            }
            ParseShapeElement(element, info, useChoice);
        }
        // Charts are checked against the Chart load flag, everything else against the Drawing
        // flag. A filtered element returns its ShapeInfo without a shape.
        if (info.bocz() == MsoDrawingType.Chart)
        {
            if ((context.mao.bxjx & LoadDataFilterOptions.Chart) == 0)
            {
                return info;
            }
        }
        else if ((context.mao.bxjx & LoadDataFilterOptions.Drawing) == 0)
        {
            return info;
        }
        // bobw is set by ParseShapeElement for one kind of choice element, which suppresses shape
        // creation.
        if (!info.bobw)
        {
            CreateShape(info, index);
        }
        return info;
    }

    /// <summary>
    /// Walks an element recursively and records what it finds in the ShapeInfo: anchors, size,
    /// drawing type, body and non-visual elements, references and geometry. Container names set
    /// readChildren, and their children are visited with the same useChoice value.
    /// </summary>
    private void ParseShapeElement(NamedValueNode element, ShapeInfo info, bool useChoice)
    {
        bool readChildren = false;
        string name = element.bcpg;
        if (name == StringTable.xjd(-301075430) || name == StringTable.xjd(-301098859) || name == StringTable.xjd(-301075402) || name == StringTable.xjd(-301153638) || name == StringTable.xjd(-301075263) || name == StringTable.xjd(-301098759))
        {
            // Each of the six anchor element names records one attribute value in bobx and its own
            // name in bobu, then visits its children.
            info.bobx = DocumentHelpers.GetAttributeValue(element, StringTable.xjd(-301111048));
            info.bobu = element.bcpg;
            readChildren = true;
        }
        else if (name == StringTable.xjd(-301243116))
        {
            ReadAnchor(element, info, true);
            return;
        }
        else if (name == StringTable.xjd(-301243135))
        {
            ReadAnchor(element, info, false);
            return;
        }
        else if (name == StringTable.xjd(-301125075))
        {
            ReadExtents(element, info);
            return;
        }
        else if (name == StringTable.xjd(-301129266))
        {
            // Only the first offset sets the position: a later one is read only while bocm is
            // still 0, so an earlier offset at X = 0 can also be replaced.
            if (info.bocm == 0d)
            {
                ReadOffset(element, info);
            }
            return;
        }
        else if (name == StringTable.xjd(-301150728))
        {
            info.bobn = element;
            info.bocx(MsoDrawingType.Picture);
            readChildren = true;
        }
        else if (name == StringTable.xjd(-301150817))
        {
            info.bobn = element;
            info.bocx(MsoDrawingType.Group);
            readChildren = true;
        }
        else if (name == StringTable.xjd(-301150837) || name == StringTable.xjd(-301159545) || name == StringTable.xjd(-301150813))
        {
            info.bobn = element;
            readChildren = true;
        }
        else if (name == StringTable.xjd(-301153541) || name == StringTable.xjd(-301153547) || name == StringTable.xjd(-301150689) || name == StringTable.xjd(-301150756) || name == StringTable.xjd(-301112515) || name == StringTable.xjd(-301153563))
        {
            ReadNonVisualProperties(element, info);
            return;
        }
        else if (name == StringTable.xjd(-301153585))
        {
            // Custom XML sets bobl back to false, which keeps CreateShape from taking the control
            // branch for it.
            info.bocq = element.GetAttributeValueOrDefault(StringTable.xjd(-301379500), null);
            info.bocx(MsoDrawingType.CustomXml);
            info.bobl = false;
            readChildren = true;
        }
        else if (name == StringTable.xjd(-301153650))
        {
            info.bobn = element;
        }
        else if (name == StringTable.xjd(-301139687) || name == StringTable.xjd(-301150705))
        {
            readChildren = true;
        }
        else if (name == StringTable.xjd(-301151020))
        {
            // Picture references are read only when the type is already Picture and bocy() reports
            // true.
            if (info.bocz() == MsoDrawingType.Picture && info.bocy())
            {
                ReadBlipReference(element, info);
            }
            return;
        }
        else if (name == StringTable.xjd(-301151081))
        {
            ReadTransform(element, info, info.bocs);
            return;
        }
        else if (name == StringTable.xjd(-301311281))
        {
            ReadGraphicData(element, info);
            return;
        }
        else if (name == StringTable.xjd(-301141127))
        {
            string preset = DocumentHelpers.GetAttributeValue(element, StringTable.xjd(-301127190));
            info.bocv = EnumStringConverter.ParseAutoShapeType(preset);
            return;
        }
        else if (name == StringTable.xjd(-301150983))
        {
            info.bocv = AutoShapeType.NotPrimitive;
            return;
        }
        else if (name == StringTable.xjd(-301153731))
        {
            info.bobr = element;
            return;
        }
        else if (name == StringTable.xjd(-301139616))
        {
            readChildren = true;
        }
        else if (name == StringTable.xjd(-301139639))
        {
            // A choice branch is parsed only when useChoice is true and a fallback branch only
            // when it is false, so the same element can be read once each way.
            if (useChoice)
            {
                readChildren = true;
            }
            if (element.HasNoParent() && element.GetAttributeValue(StringTable.xjd(-301153748)) == StringTable.xjd(-301167442))
            {
                info.bobw = true;
            }
        }
        else if (name == StringTable.xjd(-301139644))
        {
            if (!useChoice)
            {
                readChildren = true;
            }
        }
        if (readChildren)
        {
            for (Node node = element.bcpq(); node != null; node = node.bcps())
            {
                if (node is NamedValueNode)
                {
                    ParseShapeElement((NamedValueNode)node, info, useChoice);
                    // Visiting stops right after the element with this name, so its later siblings
                    // are not parsed here.
                    if (node.bcpg == StringTable.xjd(-301150705))
                    {
                        break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Keeps the two non-visual elements in bobo and bobp. The first supplies the id in bobf, and
    /// one kind of the second sets the TextBox type when its flag attribute is true. Extension
    /// lists inside both are read afterwards.
    /// </summary>
    private void ReadNonVisualProperties(NamedValueNode element, ShapeInfo info)
    {
        for (Node node = element.bcpq(); node != null; node = node.bcps())
        {
            if (node.bcpe == NodeKind2.Element)
            {
                string name = node.bcpg;
                if (name == StringTable.xjd(-301151977))
                {
                    info.bobo = (NamedValueNode)node;
                }
                else if (name == StringTable.xjd(-301112536))
                {
                    info.bobp = (NamedValueNode)node;
                    if (EnumStringConverter.ParseBoolFlag(info.bobp.GetAttributeValueOrDefault(StringTable.xjd(-301113135), null), false))
                    {
                        info.bocx(MsoDrawingType.TextBox);
                    }
                }
                else if (name == StringTable.xjd(-301153762) || name == StringTable.xjd(-301153779) || name == StringTable.xjd(-301153668) || name == StringTable.xjd(-301153683))
                {
                    info.bobp = (NamedValueNode)node;
                }
            }
        }
        if (info.bobo != null)
        {
            info.bobf = info.bobo.GetAttributeValueOrDefault(StringTable.xjd(-301379500), null);
            ReadExtensionList(info.bobo, info);
        }
        if (info.bobp != null)
        {
            ReadExtensionList(info.bobp, info);
        }
    }

    /// <summary>
    /// Visits each extension under an extension list of the element and hands it to ReadExtension.
    /// </summary>
    private void ReadExtensionList(NamedValueNode element, ShapeInfo info)
    {
        for (Node node = element.bcpq(); node != null; node = node.bcps())
        {
            if (node.bcpg == StringTable.xjd(-301125070))
            {
                for (Node extension = node.bcpq(); extension != null; extension = extension.bcps())
                {
                    if (extension.bcpg == StringTable.xjd(-301125075))
                    {
                        ReadExtension((NamedValueNode)extension, info);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Reads values from one extension: two ids into bobk and bobg, a value into bobh that
    /// CreateShape parses as a Guid, and a true flag into bobi.
    /// </summary>
    private void ReadExtension(NamedValueNode element, ShapeInfo info)
    {
        for (Node node = element.bcpq(); node != null; node = node.bcps())
        {
            NamedValueNode child = (NamedValueNode)node;
            string name = child.bcpg;
            if (name == StringTable.xjd(-301153707) || name == StringTable.xjd(-301153724))
            {
                if (!child.HasAttributes())
                {
                    continue;
                }
                foreach (TextAttribute attribute in child.Attributes())
                {
                    string attributeName = attribute.bcpg;
                    if (attributeName == StringTable.xjd(-301113079))
                    {
                        info.bobk = attribute.bcph;
                    }
                    else if (attributeName == StringTable.xjd(-301112967))
                    {
                        info.bobg = attribute.bcph;
                    }
                }
            }
            else if (name == StringTable.xjd(-301153356))
            {
                if (!child.HasAttributes())
                {
                    continue;
                }
                foreach (TextAttribute attribute in child.Attributes())
                {
                    if (attribute.bcpg == StringTable.xjd(-301379500))
                    {
                        info.bobh = attribute.bcph;
                    }
                }
            }
            else if (name == StringTable.xjd(-301153381))
            {
                string value = child.GetAttributeValue(StringTable.xjd(-301377566));
                if (!string.IsNullOrEmpty(value) && EnumStringConverter.ParseBoolFlag(value, false))
                {
                    info.bobi = true;
                }
            }
        }
    }

    /// <summary>
    /// Records the embedded and linked relationship ids of the picture's blip in bocq and bocr.
    /// Without a blip element both stay as they were.
    /// </summary>
    private void ReadBlipReference(NamedValueNode element, ShapeInfo info)
    {
        NamedValueNode blip = DocumentHelpers.FindElement(element, StringTable.xjd(-301116848));
        if (blip != null)
        {
            foreach (TextAttribute attribute in blip.Attributes())
            {
                string name = attribute.bcpg;
                if (name == StringTable.xjd(-301242147))
                {
                    info.bocq = attribute.bcph;
                }
                else if (name == StringTable.xjd(-301241856))
                {
                    info.bocr = attribute.bcph;
                }
            }
        }
    }

    /// <summary>
    /// Reads only the first graphic data child: its URI goes to bobd, and the children set the
    /// drawing type and related ids. The method returns after that child.
    /// </summary>
    private void ReadGraphicData(NamedValueNode element, ShapeInfo info)
    {
        for (Node node = element.bcpq(); node != null; node = node.bcps())
        {
            if (node.bcpg != StringTable.xjd(-301150779))
            {
                continue;
            }
            string uri = ((NamedValueNode)node).GetAttributeValueOrDefault(StringTable.xjd(-301081109), null);
            info.bobd = uri;
            for (Node item = node.bcpq(); item != null; item = item.bcps())
            {
                if (!(item is NamedValueNode))
                {
                    continue;
                }
                NamedValueNode child = (NamedValueNode)item;
                string value = null;
                string name = child.bcpg;
                if (name == StringTable.xjd(-301153398))
                {
                    value = DocumentHelpers.GetAttributeValue(child, StringTable.xjd(-301112967));
                    if (value == null)
                    {
                        continue;
                    }
                    // The id is kept when context.mar has an entry for it, or in any case when
                    // context.mao.bxki is false.
                    if ((FileDescriptor)context.mar[value] != null)
                    {
                        info.bobg = value;
                    }
                    else if (!context.mao.bxki)
                    {
                        info.bobg = value;
                    }
                }
                else if (name == StringTable.xjd(-301333261))
                {
                    info.bocq = DocumentHelpers.GetAttributeValue(child, StringTable.xjd(-301379500));
                    // A chart reference sets the Chart type only when its relationship id is
                    // present, so an unresolved id leaves the type unset.
                    if (HasRelationship(info.bocq))
                    {
                        info.bocx(MsoDrawingType.Chart);
                    }
                }
                else if (name == StringTable.xjd(-301159016))
                {
                    info.bocx(MsoDrawingType.Slicer);
                    info.bobq = child;
                }
                else if (name == StringTable.xjd(-301110748))
                {
                    info.bocx(MsoDrawingType.Timeline);
                    info.bobq = child;
                }
                else if (name == StringTable.xjd(-301153290))
                {
                    info.bocx(MsoDrawingType.WebExtension);
                    info.bobq = child;
                }
                else if (name == StringTable.xjd(-301153285))
                {
                    info.bocx(MsoDrawingType.SmartArt);
                    info.bobq = child;
                }
                else if (name == StringTable.xjd(-301150933))
                {
                    info.bocq = DocumentHelpers.GetAttributeValue(child, StringTable.xjd(-301242147));
                    info.bocx(MsoDrawingType.Model3D);
                    info.bobq = child;
                }
                else if (name == StringTable.xjd(-301122752))
                {
                    value = DocumentHelpers.GetAttributeValue(child, StringTable.xjd(-301112967));
                    if (value != null)
                    {
                        info.bobj = value;
                    }
                }
            }
            return;
        }
    }

    /// <summary>
    /// Stores the transform element in bobs, whose attributes CreateShape reads later. Offsets and
    /// extents are read only when readPosition is true, while child offsets and extents are always
    /// read.
    /// </summary>
    private void ReadTransform(NamedValueNode element, ShapeInfo info, bool readPosition)
    {
        info.bobs = element;
        for (Node node = element.bcpq(); node != null; node = node.bcps())
        {
            if (node.bcpe == NodeKind2.Element)
            {
                string name = node.bcpg;
                if (name == StringTable.xjd(-301417442))
                {
                    if (readPosition)
                    {
                        ReadPosition((NamedValueNode)node, true, info);
                    }
                }
                else if (name == StringTable.xjd(-301125075))
                {
                    if (readPosition)
                    {
                        ReadPosition((NamedValueNode)node, false, info);
                    }
                }
                else if (name == StringTable.xjd(-301153614))
                {
                    ReadChildPosition((NamedValueNode)node, true, info);
                }
                else if (name == StringTable.xjd(-301153618))
                {
                    ReadChildPosition((NamedValueNode)node, false, info);
                }
            }
        }
    }

    /// <summary>
    /// Child coordinates are stored as read, with no unit conversion, into the box returned by
    /// bocx(); that box becomes a group's child coordinate space in CreateShape.
    /// </summary>
    private void ReadChildPosition(NamedValueNode element, bool isOffset, ShapeInfo info)
    {
        double[] values = ReadXY(element);
        if (values != null)
        {
            if (isOffset)
            {
                info.bocx().afhw = values[0];
                info.bocx().afhy = values[1];
            }
            else
            {
                info.bocx().afhx = values[0];
                info.bocx().afhz = values[1];
            }
        }
    }

    /// <summary>
    /// Offsets and extents are stored as read, in the file's units, not converted to pixels.
    /// </summary>
    private void ReadPosition(NamedValueNode element, bool isOffset, ShapeInfo info)
    {
        double[] values = ReadXY(element);
        if (values != null)
        {
            if (isOffset)
            {
                info.bocm = values[0];
                info.bocn = values[1];
            }
            else
            {
                info.boco = values[0];
                info.bocp = values[1];
            }
        }
    }

    /// <summary>
    /// Converts the X and Y offsets from EMU to pixels at the loader's DPI. A value below zero,
    /// which includes a missing one, leaves that coordinate unchanged.
    /// </summary>
    private void ReadOffset(NamedValueNode element, ShapeInfo info)
    {
        double[] values = ReadXY(element);
        if (values == null)
        {
            return;
        }
        if (values[0] >= 0d)
        {
            info.bocm = UnitConverter3.EmuToPixelsInt(values[0], dpi);
        }
        if (values[1] >= 0d)
        {
            info.bocn = UnitConverter3.EmuToPixelsInt(values[1], dpi);
        }
    }

    /// <summary>
    /// Same conversion as ReadOffset for width and height, stored in bock and bocl.
    /// </summary>
    private void ReadExtents(NamedValueNode element, ShapeInfo info)
    {
        double[] values = ReadXY(element);
        if (values == null)
        {
            return;
        }
        if (values[0] >= 0d)
        {
            info.bock = UnitConverter3.EmuToPixelsInt(values[0], dpi);
        }
        if (values[1] >= 0d)
        {
            info.bocl = UnitConverter3.EmuToPixelsInt(values[1], dpi);
        }
    }

    /// <summary>
    /// Returns [x, y] with -1 for any coordinate not present, or null when the element has no
    /// attributes. The last character of each attribute name selects the slot: "cx" = 100 alone
    /// gives [100, -1].
    /// </summary>
    private double[] ReadXY(NamedValueNode element)
    {
        if (!element.HasAttributes())
        {
            return null;
        }
        double[] values = new double[] { -1d, -1d };
        foreach (TextAttribute attribute in element.Attributes())
        {
            char axis = attribute.bcpg[attribute.bcpg.Length - 1];
            if (axis == 'x' || axis == 'y')
            {
                double value = EnumStringConverter.adbd(attribute.bcph);
                if (axis == 'x')
                {
                    values[0] = value;
                }
                else if (axis == 'y')
                {
                    values[1] = value;
                }
            }
        }
        return values;
    }

    /// <summary>
    /// Reads a from or to anchor: column and row as integers, their offsets converted from EMU to
    /// pixels, and raw x and y values. A value that fails to parse is swallowed by the empty catch
    /// and leaves that field unchanged.
    /// </summary>
    private void ReadAnchor(NamedValueNode element, ShapeInfo info, bool isFrom)
    {
        for (Node node = element.bcpq(); node != null; node = node.bcps())
        {
            if (node.bcpe != NodeKind2.Element)
            {
                continue;
            }
            NamedValueNode child = (NamedValueNode)node;
            string name = child.bcpg;
            string value = DocumentHelpers.Serialize(child);
            try
            {
                if (name == StringTable.xjd(-301207895))
                {
                    int column = EnumStringConverter.adbk(value);
                    if (isFrom)
                    {
                        info.boby = column;
                    }
                    else
                    {
                        info.bocc = column;
                    }
                }
                else if (name == StringTable.xjd(-301153320))
                {
                    double columnOffset = UnitConverter3.EmuToPixels(EnumStringConverter.adbk(value), dpi);
                    if (isFrom)
                    {
                        info.bobz = columnOffset;
                    }
                    else
                    {
                        info.bocd = columnOffset;
                    }
                }
                else if (name == StringTable.xjd(-301261382))
                {
                    int row = EnumStringConverter.adbk(value);
                    if (isFrom)
                    {
                        info.boca = row;
                    }
                    else
                    {
                        info.boce = row;
                    }
                }
                else if (name == StringTable.xjd(-301153333))
                {
                    double rowOffset = UnitConverter3.EmuToPixels(EnumStringConverter.adbk(value), dpi);
                    if (isFrom)
                    {
                        info.bocb = rowOffset;
                    }
                    else
                    {
                        info.bocf = rowOffset;
                    }
                }
                else if (name == StringTable.xjd(-301208323))
                {
                    double x = EnumStringConverter.adbd(value);
                    if (isFrom)
                    {
                        info.bocg = x;
                    }
                    else
                    {
                        info.boci = x;
                    }
                }
                else if (name == StringTable.xjd(-301255337))
                {
                    double y = EnumStringConverter.adbd(value);
                    if (isFrom)
                    {
                        info.boch = y;
                    }
                    else
                    {
                        info.bocj = y;
                    }
                }
            }
            catch
            {
            }
        }
    }

    /// <summary>
    /// Reads each control anchor under the descriptor's source node into the same ShapeInfo; with
    /// several, later ones overwrite earlier values.
    /// </summary>
    private void ReadControlAnchors(Node parent, ShapeInfo info)
    {
        for (Node node = parent.bcpq(); node != null; node = node.bcps())
        {
            if (node.bcpe == NodeKind2.Element)
            {
                NamedValueNode child = (NamedValueNode)node;
                if (child.bcpg == StringTable.xjd(-301129197))
                {
                    ReadControlAnchor(node, info);
                }
            }
        }
    }

    /// <summary>
    /// Reads the from and to anchors of one control anchor. The anchor name and bobx are replaced
    /// only when exactly two anchor elements were seen, and the bobx value is chosen by the
    /// move-with-cells flag.
    /// </summary>
    private void ReadControlAnchor(Node anchor, ShapeInfo info)
    {
        TextAttribute moveAttribute = anchor.Attributes().attk(StringTable.xjd(-301143577));
        bool moveWithCells = false;
        if (moveAttribute != null)
        {
            moveWithCells = EnumStringConverter.ParseBoolFlag(moveAttribute.bcph, false);
        }
        int count = 0;
        for (Node node = anchor.bcpq(); node != null; node = node.bcps())
        {
            if (node.bcpe == NodeKind2.Element)
            {
                NamedValueNode child = (NamedValueNode)node;
                string name = child.bcpg;
                if (name == StringTable.xjd(-301243116))
                {
                    count++;
                    ReadAnchor(child, info, true);
                }
                else if (name == StringTable.xjd(-301243135))
                {
                    count++;
                    ReadAnchor(child, info, false);
                }
            }
        }
        if (count == 2)
        {
            info.bobu = StringTable.xjd(-301153638);
            if (moveWithCells)
            {
                info.bobx = StringTable.xjd(-301153338);
                return;
            }
            info.bobx = StringTable.xjd(-301266083);
        }
    }

    /// <summary>
    /// Creates the shape described by the ShapeInfo and applies its common settings. The first
    /// branch serves controls and alternate-content shapes that carry an id in bobg or bobk; other
    /// branches build SmartArt, slicers, timelines, custom XML, web extensions, charts and 3D
    /// models; everything else is created by type.
    /// </summary>
    private void CreateShape(ShapeInfo info, int index)
    {
        Shape shape = null;
        string name;
        if ((info.bobg != null || info.bobk != null) && (info.bobl || info.bocs || isInChart && info.bobm.IndexOf(StringTable.xjd(-301139616)) != -1))
        {
            // bobe records the collection size before this shape is added.
            info.bobe = shapes.Count;
            if (info.bobk != null)
            {
                shape = shapes.ceku(info.bocz(), info.boda(), context.mao.bxjx);
                if (shape == null)
                {
                    return;
                }
                // An id in bobk takes priority over bobg: the shape is created directly and given
                // the value from bxkv, and the ShapeInfo is added to context.map.
                shape.ceho = context.mao.bxkv(shape, info.bobk);
                context.map.Add(info);
            }
            else
            {
                // The descriptor is looked up by the prefixed non-visual id first and by bobg only
                // when that fails.
                string key = StringTable.xjd(-301429044) + info.bobf;
                FileDescriptor descriptor = (FileDescriptor)context.mar[key];
                if (descriptor == null)
                {
                    descriptor = (FileDescriptor)context.mar[info.bobg];
                }
                if (descriptor != null)
                {
                    // A top-level shape reads its anchors from the descriptor's source node, which
                    // is then disposed.
                    if (descriptor.Source != null && !info.bocs)
                    {
                        ReadControlAnchors(descriptor.Source, info);
                        descriptor.Source.Dispose();
                    }
                    if (descriptor.IsSealed || !context.mao.bxki)
                    {
                        // A DataSourceEntry becomes an OleObject, if the OleObject load flag is
                        // set, and is linked back through acwf. It is queued only when bxki is
                        // set, since LoadOleObjectData then needs the package data.
                        if (descriptor is DataSourceEntry)
                        {
                            if ((context.mao.bxjx & LoadDataFilterOptions.OleObject) == 0)
                            {
                                return;
                            }
                            shape = shapes.ceku(MsoDrawingType.OleObject, AutoShapeType.Unknown, context.mao.bxjx);
                            ((DataSourceEntry)descriptor).acwf = (OleObject)shape;
                            if (context.mao.bxki)
                            {
                                pendingShapes.Add(info);
                            }
                        }
                        info.bobv = descriptor;
                        context.map.Add(info);
                    }
                }
                else if (!context.mao.bxki && !string.IsNullOrEmpty(info.bobg))
                {
                    context.map.Add(info);
                }
                if (shape == null)
                {
                    // When picture loading is filtered out, a picture that is a control is still
                    // created by passing the Picture flag alone.
                    if (info.bocz() == MsoDrawingType.Picture && (context.mao.bxjx & LoadDataFilterOptions.Picture) == 0 && info.bobv != null && info.bobv is ControlShapeInfo)
                    {
                        shape = shapes.ceku(info.bocz(), info.boda(), LoadDataFilterOptions.Picture);
                    }
                    else
                    {
                        shape = shapes.ceku(info.bocz(), info.boda(), context.mao.bxjx);
                        if (shape == null)
                        {
                            return;
                        }
                    }
                }
                info.bocw = shape;
            }
        }
        else if (info.bocz() == MsoDrawingType.SmartArt)
        {
            // Each special type returns without a shape when the static ShapeCollection.ceku
            // reports true for the current load options.
            if (ShapeCollection.ceku(context.mao.bxjx))
            {
                return;
            }
            SmartArtShape smartArt = new SmartArtShape(shapes);
            shape = smartArt;
            shapes.cekx(shape);
            info.bocw = shape;
            // The four relationship ids are read into ceoj[0] to ceoj[3].
            foreach (TextAttribute attribute in info.bobq.attributeList)
            {
                name = attribute.bcpg;
                if (name == StringTable.xjd(-301153488))
                {
                    smartArt.ceoj[0] = attribute.bcph;
                }
                else if (name == StringTable.xjd(-301411776))
                {
                    smartArt.ceoj[1] = attribute.bcph;
                }
                else if (name == StringTable.xjd(-301153489))
                {
                    smartArt.ceoj[2] = attribute.bcph;
                }
                else if (name == StringTable.xjd(-301425738))
                {
                    smartArt.ceoj[3] = attribute.bcph;
                }
            }
            // With five slots in ceoi, i runs from 0 to 3, resolving each id to a package path.
            // ceoi[4] is derived from ceoi[0] by replacing one fixed text with another.
            for (int i = 0; i < smartArt.ceoi.Length - 1; i++)
            {
                FilePathInfo target = (FilePathInfo)relationships[smartArt.ceoj[i]];
                string[] paths = EnumStringConverter.adaz(basePath, target.resolvedPath, false);
                smartArt.ceoi[i] = paths[0];
                if (i == 0)
                {
                    smartArt.ceoi[4] = smartArt.ceoi[i].Replace(StringTable.xjd(-301151973), StringTable.xjd(-301153498));
                }
            }
        }
        else if (info.bocz() == MsoDrawingType.Slicer)
        {
            // A slicer shape is made only when context.mac.cjax() is true and a slicer with this
            // name exists; the slicer and its shape reference each other.
            if (ShapeCollection.ceku(context.mao.bxjx) || !context.mac.cjax())
            {
                return;
            }
            string slicerName = info.bobq.GetAttributeValueOrDefault(StringTable.xjd(-301357850), null);
            Slicer slicer = context.mac.ciyt.chxi(slicerName);
            if (slicer == null)
            {
                return;
            }
            shape = slicer.chvn = new SlicerShape(context.mac.ciys, slicer);
            slicer.chvn.Name = slicerName;
            shapes.cekx(shape);
        }
        else if (info.bocz() == MsoDrawingType.Timeline)
        {
            if (ShapeCollection.ceku(context.mao.bxjx))
            {
                return;
            }
            string timelineName = info.bobq.GetAttributeValueOrDefault(StringTable.xjd(-301357850), null);
            Timeline timeline = (Timeline)context.man[timelineName];
            if (timeline == null)
            {
                return;
            }
            shape = new TimelineShape(shapes, timeline);
            timeline.ciiu = (TimelineShape)shape;
            shapes.cekx(shape);
        }
        else if (info.bocz() == MsoDrawingType.CustomXml)
        {
            if (ShapeCollection.ceku(context.mao.bxjx))
            {
                return;
            }
            CustomXmlShape customXmlShape = new CustomXmlShape(shapes);
            shape = customXmlShape;
            shapes.cekx(shape);
        }
        else if (info.bocz() == MsoDrawingType.WebExtension)
        {
            if (ShapeCollection.ceku(context.mao.bxjx))
            {
                return;
            }
            string relationId = info.bobq.GetAttributeValueOrDefault(StringTable.xjd(-301379500), null);
            // The web extension index is looked up in bxks by the target's file name, and -1 is
            // used when there is no entry.
            string fileName = Path.GetFileName(((FilePathInfo)relationships[relationId]).resolvedPath);
            object extensionIndex = context.mao.bxks[fileName];
            shape = new WebExtensionShape(shapes, extensionIndex != null ? (int)extensionIndex : -1);
            shapes.cekx(shape);
        }
        else if (info.bocz() == MsoDrawingType.Chart)
        {
            if ((context.mao.bxjx & LoadDataFilterOptions.Chart) == 0)
            {
                return;
            }
            Worksheet sheet = context.mac;
            Chart newChart;
            // Inside a chart a new chart comes from cbvz. On a chart sheet the sheet's first chart
            // is reused, and on other sheets a new chart is made and registered; either way its
            // ChartObject is added to the sheet's shapes.
            if (isInChart)
            {
                newChart = chart.cbvz(true);
            }
            else
            {
                if (sheet.Type == SheetType.Chart)
                {
                    newChart = sheet.ciyl[0];
                }
                else
                {
                    newChart = new Chart(sheet);
                    sheet.ciyl.cbxx(newChart);
                }
                sheet.ciys.cekx((Shape)newChart.ChartObject);
            }
            shape = newChart.ChartObject;
        }
        else if (info.bocz() == MsoDrawingType.Model3D)
        {
            if (ShapeCollection.ceku(context.mao.bxjx))
            {
                return;
            }
            shape = new Model3DShape(shapes);
            shapes.cekx(shape);
        }
        else
        {
            shape = shapes.ceku(info.bocz(), info.boda(), context.mao.bxjx);
            if (shape == null)
            {
                return;
            }
            // A group gets its child coordinate box, filled by ReadChildPosition, from
            // info.bocx().
            if (info.bocz() == MsoDrawingType.Group)
            {
                ((GroupShape)shape).cdsv(info.bocx());
            }
            // Body elements of one name with a value in bobj are queued in context.maq.
            if (info.bobn != null && info.bobn.bcpg == StringTable.xjd(-301150837) && !string.IsNullOrEmpty(info.bobj))
            {
                context.maq.Add(info);
            }
        }
        info.bocw = shape;
        if (info.bobh != null)
        {
            // The stored text loses its first and last character before Guid parsing, so a
            // 38-character wrapped value leaves the 36-character Guid body.
            shape.ceht = new Guid(info.bobh.Substring(1, info.bobh.Length - 2));
        }
        shape.cehv = info.bobi;
        info.bocx(false);
        // A new CopyInfo records the anchor name, the enabled flag and the node index passed in.
        shape.cegq = new CopyInfo(true);
        shape.cegq.byay = info.bobu;
        shape.cegq.IsEnabled = info.bobl;
        shape.cegq.Index = index;
        // A text box starts with locked text; a lock attribute on the body element read below can
        // override it.
        if (info.bocz() == MsoDrawingType.TextBox)
        {
            ((TextBox)shape).TextBody.TextAlignment.IsLockedText = true;
        }
        if (info.bobs != null && info.bobs.HasAttributes())
        {
            foreach (TextAttribute attribute in info.bobs.Attributes())
            {
                name = attribute.bcpg;
                if (name == StringTable.xjd(-301106585))
                {
                    shape.cejb().rum().bzjn(EnumStringConverter.IsTrueFlag(attribute.bcph));
                }
                else if (name == StringTable.xjd(-301106581))
                {
                    shape.cejb().rum().bzji(EnumStringConverter.IsTrueFlag(attribute.bcph));
                }
                else if (name == StringTable.xjd(-301128985))
                {
                    // The rotation attribute is parsed by adbd, cast to int and passed through
                    // FromScaledInt before being set on the shape.
                    double rotation = UnitConverter3.FromScaledInt((int)EnumStringConverter.adbd(attribute.bcph));
                    info.bocw.ceia(rotation);
                }
            }
        }
        if (info.bobn != null && info.bobn.HasAttributes())
        {
            foreach (TextAttribute attribute in info.bobn.Attributes())
            {
                name = attribute.bcpg;
                if (name == StringTable.xjd(-301108558))
                {
                    shape.ceig(EnumStringConverter.IsTrueFlag(attribute.bcph));
                }
                else if (name == StringTable.xjd(-301111006))
                {
                    shape.MacroName = attribute.bcph;
                }
                else if (name == StringTable.xjd(-301108592))
                {
                    shape.cdjd(context.mao.bxkv(shape, attribute.bcph));
                }
                else if (name == StringTable.xjd(-301108575))
                {
                    shape.TextBody.TextAlignment.IsLockedText = EnumStringConverter.IsTrueFlag(attribute.bcph);
                }
            }
        }
        // Custom XML shapes drop their body element here, so later readers in LoadShape do not use
        // it.
        if (info.bocw.MsoDrawingType == MsoDrawingType.CustomXml)
        {
            info.bobn = null;
        }
        // Non-visual properties, locks and connections, and client data are applied last, once the
        // shape exists.
        ApplyNonVisualProperties(info.bobo, shape, shapes, relationships);
        ReadNonVisualDrawingProperties(info.bobp, shape);
        ReadClientData(info.bobr, shape);
    }

    /// <summary>
    /// Applies the non-visual properties: id, alternative text, name, title, hidden flag and a
    /// hyperlink child. Id and name are applied only when a collection is given; hidden is set only
    /// when true, so a false value never clears it.
    /// </summary>
    internal static void ApplyNonVisualProperties(NamedValueNode element, Shape shape, ShapeCollection shapes, Hashtable relationships)
    {
        if (element == null)
        {
            return;
        }
        string name;
        bool hidden = false;
        foreach (TextAttribute attribute in element.Attributes())
        {
            name = attribute.bcpg;
            if (name == StringTable.xjd(-301379500))
            {
                if (shapes == null)
                {
                    continue;
                }
                shape.cegx = EnumStringConverter.adbk(attribute.bcph);
                // ceku(int) is called only when the id exceeds the collection's current ceky()
                // value: with 5 there, id 8 calls ceku(8) and id 3 does nothing.
                if (shape.cegx <= shapes.ceky())
                {
                    continue;
                }
                shapes.ceku(shape.cegx);
            }
            else if (name == StringTable.xjd(-301107073))
            {
                shape.AlternativeText = attribute.bcph;
            }
            else if (name == StringTable.xjd(-301357850))
            {
                if (shapes == null)
                {
                    continue;
                }
                shape.ceia(attribute.bcph);
            }
            else if (name == StringTable.xjd(-301426609))
            {
                shape.Title = attribute.bcph;
            }
            else if (name == StringTable.xjd(-301208464))
            {
                hidden = EnumStringConverter.IsTrueFlag(attribute.bcph);
                if (hidden)
                {
                    shape.IsHidden = hidden;
                }
            }
        }
        for (Node node = element.bcpq(); node != null; node = node.bcps())
        {
            if (node.bcpe == NodeKind2.Element)
            {
                NamedValueNode child = (NamedValueNode)node;
                name = node.bcpg;
                if (name == StringTable.xjd(-301153513))
                {
                    ReadHyperlink(child, shape, relationships);
                }
            }
        }
    }

    /// <summary>
    /// Reads locks and connections. When the flag attribute parses to false,
    /// RelativeToOriginalPictureSize is turned off; a missing attribute counts as true.
    /// </summary>
    private void ReadNonVisualDrawingProperties(NamedValueNode element, Shape shape)
    {
        if (element == null)
        {
            return;
        }
        if (!EnumStringConverter.ParseBoolFlag(element.GetAttributeValueOrDefault(StringTable.xjd(-301113139), null), true))
        {
            shape.RelativeToOriginalPictureSize = false;
        }
        for (Node node = element.bcpq(); node != null; node = node.bcps())
        {
            if (node.bcpe != NodeKind2.Element)
            {
                continue;
            }
            NamedValueNode child = (NamedValueNode)node;
            string name = node.bcpg;
            if (name == StringTable.xjd(-301153419) || name == StringTable.xjd(-301153436) || name == StringTable.xjd(-301153461) || name == StringTable.xjd(-301154125) || name == StringTable.xjd(-301154132))
            {
                // Five lock element names share one reader, so any of them applies its attributes
                // to the same lock set.
                ReadLocks(child, shape);
            }
            else if (name == StringTable.xjd(-301154166) || name == StringTable.xjd(-301154146))
            {
                ReadConnection(child, shape);
            }
        }
    }

    /// <summary>
    /// Any lock element first turns off the aspect ratio lock for shapes other than OLE objects;
    /// its attributes then set each lock. An attribute with a null value counts as unlocked.
    /// </summary>
    private void ReadLocks(NamedValueNode element, Shape shape)
    {
        if (shape.MsoDrawingType != MsoDrawingType.OleObject)
        {
            shape.IsLockAspectRatio = false;
        }
        if (!element.HasAttributes())
        {
            return;
        }
        foreach (TextAttribute attribute in element.Attributes())
        {
            bool locked = false;
            if (attribute.bcph != null)
            {
                locked = EnumStringConverter.IsTrueFlag(attribute.bcph);
            }
            string name = attribute.bcpg;
            if (name == StringTable.xjd(-301113302))
            {
                shape.SetLockedProperty(ShapeLockType.AdjustHandles, locked);
            }
            else if (name == StringTable.xjd(-301113316))
            {
                shape.SetLockedProperty(ShapeLockType.Arrowhead, locked);
            }
            else if (name == StringTable.xjd(-301113221))
            {
                shape.SetLockedProperty(ShapeLockType.AspectRatio, locked);
            }
            else if (name == StringTable.xjd(-301113234))
            {
                shape.SetLockedProperty(ShapeLockType.ShapeType, locked);
            }
            else if (name == StringTable.xjd(-301113258))
            {
                shape.SetLockedProperty(ShapeLockType.Points, locked);
            }
            else if (name == StringTable.xjd(-301112901))
            {
                shape.SetLockedProperty(ShapeLockType.Group, locked);
            }
            else if (name == StringTable.xjd(-301112905))
            {
                shape.SetLockedProperty(ShapeLockType.Move, locked);
            }
            else if (name == StringTable.xjd(-301112926))
            {
                shape.SetLockedProperty(ShapeLockType.Resize, locked);
            }
            else if (name == StringTable.xjd(-301112941))
            {
                shape.SetLockedProperty(ShapeLockType.Rotation, locked);
            }
            else if (name == StringTable.xjd(-301112945))
            {
                shape.SetLockedProperty(ShapeLockType.Selection, locked);
            }
            else if (name == StringTable.xjd(-301112840))
            {
                shape.SetLockedProperty(ShapeLockType.Text, locked);
            }
            else if (name == StringTable.xjd(-301112849))
            {
                shape.SetLockedProperty(ShapeLockType.Crop, locked);
            }
        }
    }

    /// <summary>
    /// Records one end of a connector on the shape's connection record, created on first use and
    /// added to connectors. A missing id or index stays 0; ResolvePendingShapes then maps id 0 to
    /// -1 unless some shape has that id.
    /// </summary>
    private void ReadConnection(NamedValueNode element, Shape shape)
    {
        BoundingBox connection;
        int shapeId = 0;
        int siteIndex = 0;
        foreach (TextAttribute attribute in element.Attributes())
        {
            string name = attribute.bcpg;
            if (name == StringTable.xjd(-301379500))
            {
                shapeId = EnumStringConverter.adbk(attribute.bcph);
            }
            else if (name == StringTable.xjd(-301083618))
            {
                siteIndex = EnumStringConverter.adbk(attribute.bcph);
            }
        }
        connection = shape.cegp;
        if (connection == null)
        {
            connection = shape.cegp = new BoundingBox();
            connectors.Add(connection);
        }
        // One of the two element names fills aizz and Top, the other ajab and ajac; a repeated
        // element overwrites its previous values.
        if (element.bcpg == StringTable.xjd(-301154146))
        {
            connection.aizz = shapeId;
            connection.Top = siteIndex;
            return;
        }
        connection.ajab = shapeId;
        connection.ajac = siteIndex;
    }

    /// <summary>
    /// Sets the printable and locked flags from client data attributes; a missing element changes
    /// nothing.
    /// </summary>
    private void ReadClientData(NamedValueNode element, Shape shape)
    {
        if (element == null)
        {
            return;
        }
        foreach (TextAttribute attribute in element.Attributes())
        {
            string name = attribute.bcpg;
            if (name == StringTable.xjd(-301112401))
            {
                shape.IsPrintable = EnumStringConverter.IsTrueFlag(attribute.bcph);
            }
            else if (name == StringTable.xjd(-301112763))
            {
                shape.IsLocked = EnumStringConverter.IsTrueFlag(attribute.bcph);
            }
        }
    }

    /// <summary>
    /// Adds a hyperlink from the relationship id. Nothing is added when the id is empty, has no
    /// entry, or its target path is empty.
    /// </summary>
    private static void ReadHyperlink(NamedValueNode element, Shape shape, Hashtable relationships)
    {
        string address;
        string relationId = null;
        string tooltip = null;
        foreach (TextAttribute attribute in element.Attributes())
        {
            string name = attribute.bcpg;
            if (name == StringTable.xjd(-301379500))
            {
                relationId = attribute.bcph;
            }
            else if (name == StringTable.xjd(-301107112))
            {
                tooltip = attribute.bcph;
            }
        }
        if (!string.IsNullOrEmpty(relationId))
        {
            object entry = relationships[relationId];
            if (entry == null)
            {
                return;
            }
            FilePathInfo target = (FilePathInfo)entry;
            if (string.IsNullOrEmpty(target.resolvedPath))
            {
                return;
            }
            address = target.resolvedPath;
            // A leading '#' is dropped, and an address starting with one fixed prefix loses its
            // first eight characters before the hyperlink is added.
            if (address[0] == '#')
            {
                address = address.Substring(1);
            }
            if (address != null && address.StartsWith(StringTable.xjd(-301439085)))
            {
                address = address.Substring(8);
            }
            Hyperlink hyperlink = shape.AddHyperlink(address);
            if (tooltip != null)
            {
                hyperlink.ScreenTip = tooltip;
            }
        }
    }
}
