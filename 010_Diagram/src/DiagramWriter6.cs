/// <summary>
/// Saves a Diagram to a stream as a sequence of archive entries, each produced by a dedicated
/// writer or a raw byte copy and flushed before the next entry starts. WriteDocument is the only
/// entry point and fixes the order: archive setup, document-level parts, embedded images and OLE
/// objects, then masters, pages, optional solution and data-connection parts, and finally themes,
/// comments, extensions, windows and the entry built from the collected relation lists. The image
/// pass fills pageRelations, masterRelations, imageKeys and writtenShapes, and the later relation
/// steps read them, so that pass must come first.
/// </summary>
internal sealed class DiagramWriter6
{

    /// <summary>
    /// Next number for image, OLE and ActiveX part names and their relation IDs.
    /// WriteEmbeddedObjects resets it to 1, and the page and master passes share it, so master
    /// images continue the page numbering.
    /// </summary>
    private int imageIndex = 1;
    /// <summary>
    /// Next relation ID number for master references on the page being written. It is reset for
    /// each page and then lifted past any IDs already in pageRelations.
    /// </summary>
    private int relationIndex = 1;
    private Aspose.Diagram.Diagram diagram;
    private System.IO.Stream outputStream;
    private Aspose.Diagram.SaveFileFormat saveFormat;
    /// <summary>
    /// Shared by all pages. It holds LinkTarget relations and also plain image file name strings,
    /// so readers must check each element's type.
    /// </summary>
    private System.Collections.ArrayList pageRelations = new System.Collections.ArrayList();
    private ArchiveOutputStream archive;
    /// <summary>
    /// The diagram's source package, set only when diagram.adjh.acdf exists. Every copy method
    /// returns at once while this is null.
    /// </summary>
    private DocumentPart sourcePart;
    /// <summary>
    /// Image relations added on the master path, later handed to the writer in WriteContentTypes.
    /// </summary>
    private System.Collections.ArrayList masterRelations = new System.Collections.ArrayList();
    /// <summary>
    /// Keyed by a shape's advc() value, so the same foreign data is not written twice.
    /// </summary>
    private System.Collections.Hashtable writtenShapes = new System.Collections.Hashtable();
    /// <summary>
    /// Maps an image key built from the image bytes to the advc() of the first shape that used it,
    /// so later shapes with the same image reuse that ID.
    /// </summary>
    private System.Collections.Hashtable imageKeys = new System.Collections.Hashtable();

    internal DiagramWriter6(Aspose.Diagram.Diagram diagram, System.IO.Stream stream, Aspose.Diagram.SaveFileFormat saveFileFormat)
    {
        saveFormat = saveFileFormat;
        this.diagram = diagram;
        outputStream = stream;
    }

    internal void WriteDocument()
    {
        OpenArchive();
        WriteRibbonParts();
        WriteValidation();
        WriteDocumentPropsRelations();
        WritePreviewPicture();
        WriteCoreProperties();
        WriteAppProperties();
        WriteCustomProperties();
        WriteDocumentRelations();
        WriteVbaProject();
        // Must run before the master and page relation parts, because those parts read the
        // relations this pass collects.
        WriteEmbeddedObjects();
        // The masters list, master relations and master parts are written only when the diagram
        // has masters.
        if (diagram.Masters.Count > 0)
        {
            WriteMastersPart();
            WriteMasterRelationParts();
            WriteMasterParts();
        }
        WritePagesPart();
        WritePageRelationParts();
        WritePageParts();
        if (diagram.SolutionXMLs.Count > 0)
        {
            WriteSolutionsPart();
            WriteSolutionRelations();
            WriteSolutionParts();
        }
        if (diagram.DataConnections.Count > 0)
        {
            WriteConnectionsPart();
            WriteRecordSetsPart();
            WriteRecordSetRelations();
            WriteRecordSetParts();
        }
        WriteThemes();
        WriteComments();
        WriteExtensions();
        WriteWindowsPart();
        // Comes after every other part so it sees all relations gathered in pageRelations and
        // masterRelations. Finish then completes the archive.
        WriteContentTypes(pageRelations);
        archive.Finish();
    }

    private void WriteRibbonParts()
    {
        // adjh is also where OpenArchive gets sourcePart, so without it there is nothing to copy
        // from.
        if (diagram.adjh == null)
        {
            return;
        }
        if (diagram.RibbonX != null && diagram.RibbonX.Length > 0)
            this.CopySourceFolder(StringTable.GetString2(-231451634));
    }

    private void WritePageRelationParts()
    {
        // One entry lists every page, and then each page gets its own relation entry.
        var writer = EncodingDetector2.CreateEntryWriter(StringTable.GetString2(-231451628), archive, true);
        ReportBuilder.AddPageListEntries(diagram.Pages, writer);
        writer.Flush();
        foreach (Aspose.Diagram.Page page in diagram.Pages)
        {
            // Reset for each page. WritePageRelations raises it further whenever pageRelations
            // already holds entries.
            relationIndex = 1;
            this.WritePageRelations(page);
        }
    }

    private int GetMaxRelationId()
    {
        // Only LinkTarget items count, so the plain strings also stored in pageRelations are
        // skipped. The first three characters of each Alias are dropped and the rest is parsed, so
        // a three-character prefix followed by 12 yields 12. An empty list returns 0.
        int max = 0;
        for (int i = 0; i < pageRelations.Count; i++)
        {
            if (pageRelations[i] is LinkTarget)
            {
                int num = ValueFormatter.ParseIntStrict(((LinkTarget)pageRelations[i]).Alias.Substring(3));
                if (num > max)
                    max = num;
            }
        }
        return max;
    }

    private void WritePageRelations(Aspose.Diagram.Page page)
    {
        var use = new System.Collections.ArrayList();
        if (pageRelations.Count > 0)
        {
            // Starting one above the highest numeric alias keeps new master relation IDs from
            // colliding with image or OLE relations already stored.
            relationIndex = GetMaxRelationId() + 1;
        }
        var shapeMap = new System.Collections.Hashtable();
        // Master references come first, then the whole shared pageRelations list is appended, so
        // each page's entry also carries every relation gathered in the image pass.
        this.CollectMasterRelations(use, page.Shapes, shapeMap, null);
        use.AddRange(pageRelations);

        // Page file numbers are aeos() plus one, so aeos() 0 maps to number 1.
        string name = StringTable.GetString2(-231451405) + (page.aeos() + 1) + StringTable.GetString2(-231451440);
        var writer = EncodingDetector2.CreateEntryWriter(name, archive, true);
        ReportBuilder.WriteEntries(writer, use);
        writer.Flush();
    }

    private void CollectMasterRelations(System.Collections.ArrayList list, Aspose.Diagram.ShapeCollection shapes, System.Collections.Hashtable map, LinkTarget relObj)
    {
        if (shapes == null)
        {
            return;
        }

        // Shapes are visited from last to first, descending into child shapes. The map is keyed by
        // the master's aeip() and checked before adding, so each master adds at most one relation
        // per page however many shapes use it.
        for (int cnt = shapes.Count - 1; cnt >= 0; cnt--)
        {
            Aspose.Diagram.Shape shape = shapes[cnt];
            if (shape.Master != null)
            {
                if (map.Contains(shape.Master.aeip()))
                {
                    this.CollectMasterRelations(list, shape.Shapes, map, relObj);
                    continue;
                }
                // The relation ID takes the current relationIndex and the target is numbered
                // aeip() plus one. The counter then advances for the next master.
                relObj = new LinkTarget(StringTable.GetString2(-231451488) + relationIndex, StringTable.GetString2(-231451462), StringTable.GetString2(-231451787) + (shape.Master.aeip() + 1) + StringTable.GetString2(-231451811), null);
                relationIndex++;
                map.Add(shape.Master.aeip(), relObj);
                list.Add(relObj);
            }
            else
            {
                this.CollectMasterRelations(list, shape.Shapes, map, relObj);
            }

            this.CollectMasterRelations(list, shape.Shapes, map, relObj);

        }
    }

    private void WriteRelations(System.Collections.ArrayList list, string name)
    {
        // The entry name is the given part name plus a fixed suffix, which gives one relation
        // entry per OLE or ActiveX part name passed in.
        var n = name + StringTable.GetString2(-231451824);
        var writer = EncodingDetector2.CreateEntryWriter(n, archive, true);
        ReportBuilder.WriteEntries(writer, list);
        writer.Flush();

    }

    private void WriteValidation()
    {
        string name = StringTable.GetString2(-231451868);
        // Skipped when there is no Validation object or when its agdn() returns true.
        if (diagram.Validation != null && !diagram.Validation.agdn())
        {
            var writer = EncodingDetector2.CreateEntryWriter(name, archive, true);
            var validDataSerializer = new ValidationWriter(diagram.Validation);
            validDataSerializer.WriteValidation(writer);
            writer.Flush();
        }
    }

    private void WriteVbaProject()
    {
        var project = diagram.adjj;

        // Returns early when there is no project. It also returns when the project has no modules,
        // no extended properties and no stream name, and the diagram has no RibbonX.
        if (project == null || (project.Modules.Count == 0 && project.GetExtendedProperties().Count == 0 && (project.StreamName == null || project.StreamName.Length == 0) && (diagram.RibbonX == null || diagram.RibbonX.Length == 0)))
        {
            return;
        }

        System.Collections.ArrayList list = new System.Collections.ArrayList();

        int cnt = 1;
        LinkTarget o = null;
        System.IO.Stream stream = project.ExportProjectStream(null);

        // If export gives no stream, no VBA parts are written at all.
        if (stream == null)
        {
            return;
        }

        byte[] data = DataConversionHelper.ReadAllBytes(stream);
        WritePart(archive, StringTable.GetString2(-231451889), data, 0, data.Length);

        byte[] signature = project.GetSignature();
        if (signature != null && signature.Length > 0)
        {
            WritePart(archive, StringTable.GetString2(-231451886), signature, 0, signature.Length);

            // Relation IDs count from 1 in the order signature, then project data, so without a
            // signature the project data relation gets ID 1.
            o = new LinkTarget(StringTable.GetString2(-231451488) + (cnt++), StringTable.GetString2(-231451698), StringTable.GetString2(-231451745), null);
            list.Add(o);
        }

        if (project.ProjectData != null && project.ProjectData.Length > 0)
        {
            WritePart(archive, StringTable.GetString2(-231452035), project.ProjectData, 0, project.ProjectData.Length);
            o = new LinkTarget(StringTable.GetString2(-231451488) + (cnt++), StringTable.GetString2(-231452074), StringTable.GetString2(-231451908), null);
            list.Add(o);
        }

        // The relation entry is written only when a signature or project data produced a relation.
        if (list.Count > 0)
        {
            this.WriteVbaRelations(list);
        }
    }

    private void WriteVbaRelations(System.Collections.ArrayList list)
    {
        var writer = EncodingDetector2.CreateEntryWriter(StringTable.GetString2(-231451937), archive, true);
        ReportBuilder.WriteEntries(writer, list);
        writer.Flush();
    }

    private void AddMasterImageRelation(Aspose.Diagram.Master master, int i, Aspose.Diagram.Shape sp, string xmlName)
    {
        LinkTarget relObj = null;
        // The relation is recorded both on the master and in masterRelations. The shape's foreign
        // data is given the same ID before the image bytes are written under index i.
        relObj = new LinkTarget(StringTable.GetString2(-231451488) + i, StringTable.GetString2(-231451979), xmlName, null);
        master.aein().Add(relObj);
        masterRelations.Add(relObj);

        sp.ForeignData.advd(StringTable.GetString2(-231451488) + i);
        this.WriteShapeImage(sp, i);
    }

    private string WriteMasterOleObject(Aspose.Diagram.Master master, Aspose.Diagram.Shape sp, LinkTarget relObj)
    {
        string extStr = Aspose.Diagram.FileFormatUtil.GetExtensionForFormat(sp.ForeignData.advk(), StringTable.GetString2(-231452347));

        // PDF content, linked objects, shapes with aduw set, and Doc content flagged OLE2Named all
        // use the default extension instead of the format's own.
        if (sp.ForeignData.advk() == Aspose.Diagram.FileFormatType.Pdf || (sp.ForeignData.ObjectType & Aspose.Diagram.ObjectType.LinkedObject) != 0 || sp.ForeignData.aduw || (sp.ForeignData.advk() == Aspose.Diagram.FileFormatType.Doc && (sp.ForeignData.ObjectType & Aspose.Diagram.ObjectType.OLE2Named) != 0))
        {
            extStr = StringTable.GetString2(-231452347);
        }
        // All three names share imageIndex and the extension, and the relation ID uses the same
        // index, so the caller must increment imageIndex afterwards.
        string oleUrl = StringTable.GetString2(-231452328) + imageIndex + extStr;
        string relLink = StringTable.GetString2(-231452359) + imageIndex + extStr;

        string imgFile = StringTable.GetString2(-231452385) + imageIndex + extStr;

        // The relation type depends on whether the extension is one of five specific values; any
        // other extension gets the other type.
        if (extStr == StringTable.GetString2(-231452170) || extStr == StringTable.GetString2(-231452214) || extStr == StringTable.GetString2(-231452194) || extStr == StringTable.GetString2(-231452206) || extStr == StringTable.GetString2(-231452250))
        {
            relObj = new LinkTarget(StringTable.GetString2(-231451488) + imageIndex, StringTable.GetString2(-231452230), relLink, null);
        }
        else
        {
            relObj = new LinkTarget(StringTable.GetString2(-231451488) + imageIndex, StringTable.GetString2(-231452604), relLink, null);
        }

        // aduq bytes take precedence over Value. When both are null, no part is written but the
        // relation is still recorded.
        if (sp.ForeignData.aduq != null)
        {
            WritePart(archive, oleUrl, sp.ForeignData.aduq, 0, sp.ForeignData.aduq.Length);
        }
        else if (sp.ForeignData.Value != null)
        {
            WritePart(archive, oleUrl, sp.ForeignData.Value, 0, sp.ForeignData.Value.Length);
        }

        sp.ForeignData.advd(StringTable.GetString2(-231451488) + imageIndex);
        // Assigning relObj does not change the caller's variable, so the created relation is kept
        // only through master.aein().
        master.aein().Add(relObj);

        // Returns the name that the caller uses as the base for this object's own relation entry.
        return imgFile;
    }

    private string WritePageOleObject(Aspose.Diagram.Shape sp, LinkTarget relObj)
    {
        // Uses the same naming, extension and byte-source rules as WriteMasterOleObject, but the
        // relation goes into the shared pageRelations list.
        string extStr = Aspose.Diagram.FileFormatUtil.GetExtensionForFormat(sp.ForeignData.advk(), StringTable.GetString2(-231452347));

        if (sp.ForeignData.advk() == Aspose.Diagram.FileFormatType.Pdf || (sp.ForeignData.ObjectType & Aspose.Diagram.ObjectType.LinkedObject) != 0 || sp.ForeignData.aduw || (sp.ForeignData.advk() == Aspose.Diagram.FileFormatType.Doc && (sp.ForeignData.ObjectType & Aspose.Diagram.ObjectType.OLE2Named) != 0))
        {
            extStr = StringTable.GetString2(-231452347);
        }
        string oleUrl = StringTable.GetString2(-231452328) + imageIndex + extStr;
        string relLink = StringTable.GetString2(-231452359) + imageIndex + extStr;

        string imgFile = StringTable.GetString2(-231452385) + imageIndex + extStr;

        if (extStr == StringTable.GetString2(-231452170) || extStr == StringTable.GetString2(-231452214) || extStr == StringTable.GetString2(-231452194) || extStr == StringTable.GetString2(-231452206) || extStr == StringTable.GetString2(-231452250))
        {
            relObj = new LinkTarget(StringTable.GetString2(-231451488) + imageIndex, StringTable.GetString2(-231452230), relLink, null);
        }
        else
        {
            relObj = new LinkTarget(StringTable.GetString2(-231451488) + imageIndex, StringTable.GetString2(-231452604), relLink, null);
        }

        if (sp.ForeignData.aduq != null)
        {
            WritePart(archive, oleUrl, sp.ForeignData.aduq, 0, sp.ForeignData.aduq.Length);
        }
        else if (sp.ForeignData.Value != null)
        {
            WritePart(archive, oleUrl, sp.ForeignData.Value, 0, sp.ForeignData.Value.Length);
        }
        sp.ForeignData.advd(StringTable.GetString2(-231451488) + imageIndex);
        // This list is the only place the new relation is kept, since assigning relObj does not
        // reach the caller.
        pageRelations.Add(relObj);

        return imgFile;
    }

    private void WritePageShapeImages(Aspose.Diagram.Shape sp)
    {
        if (sp.ForeignData != null && sp.ForeignData.ImageData != null)
        {
            string imgFileName;
            LinkTarget o = null;

            // The key is built from imageIndex and the image bytes, and imageKeys uses it to spot
            // a repeat.
            imgFileName = DiagramHelpers.BuildImageHashKey(StringTable.GetString2(-231452656), imageIndex, sp.ForeignData.ImageData);

            // The shape's ID is set to the current index before the duplicate check, and a repeat
            // overwrites it with the ID stored for the first shape.
            sp.ForeignData.advd(StringTable.GetString2(-231451488) + imageIndex);
            sp.ForeignData.adve().Clear();

            foreach (string entry in sp.ForeignData.adve().Keys)
            {
                imgFileName = entry;
            }
            // A repeated key returns at once, with no image, no relation and no index increment.
            // The shape's child shapes are not visited either.
            if (!imageKeys.Contains(imgFileName))
            {
                imageKeys.Add(imgFileName, sp.ForeignData.advc());
            }
            else
            {
                sp.ForeignData.advd((string)imageKeys[imgFileName]);
                return;
            }
            // Nothing is written when the key is empty or this advc() was already written.
            if (!writtenShapes.Contains(sp.ForeignData.advc()) && imgFileName.Length > 0)
            {
                if (sp.ForeignData.ForeignType == Aspose.Diagram.ForeignType.Object)
                {
                    string imgUrl = string.Empty;
                    string oleUrl = string.Empty;
                    string tempImage = string.Empty;

                    // ActiveX path, taken only for Control objects whose aduz contains a specific
                    // marker. The control's data, when present, is written as its own part, and a
                    // relation to the OLE name is added.
                    if ((((sp.ForeignData.ObjectType & Aspose.Diagram.ObjectType.Control) != 0)) && sp.ForeignData.aduz != null && sp.ForeignData.aduz.IndexOf(StringTable.GetString2(-231452419)) != -1)
                    {
                        string ext = Aspose.Diagram.FileFormatUtil.GetExtensionForFormat(sp.ForeignData.advk(), StringTable.GetString2(-231452347));
                        imgUrl = StringTable.GetString2(-231452429) + imageIndex + ext;
                        oleUrl = StringTable.GetString2(-231452457) + imageIndex + ext;

                        tempImage = StringTable.GetString2(-231452488) + imageIndex + ext;

                        o = new LinkTarget(StringTable.GetString2(-231451488) + imageIndex, StringTable.GetString2(-231452518), oleUrl, null);
                        byte[] image = sp.ActiveXControl.Data;
                        if (image != null)
                            WritePart(archive, imgUrl, image, 0, image.Length);

                        pageRelations.Add(o);
                    }
                    else
                    {
                        // Otherwise WritePageOleObject writes the OLE bytes and adds the relation.
                        // It returns the name used for the relation entry below.
                        tempImage = this.WritePageOleObject(sp, o);
                    }

                    // The image relation is written as the only item of a separate relation entry
                    // named after the object part. pageRelations receives just the image file name
                    // string.
                    o = new LinkTarget(StringTable.GetString2(-231451488) + imageIndex, StringTable.GetString2(-231451979), imgFileName, null);

                    pageRelations.Add(imgFileName);

                    System.Collections.ArrayList vdata = new System.Collections.ArrayList();
                    vdata.Add(o);
                    this.WriteRelations(vdata, tempImage);
                }
                else
                {
                    // Plain image shapes add the image relation directly to the page relations.
                    o = new LinkTarget(StringTable.GetString2(-231451488) + imageIndex, StringTable.GetString2(-231451979), imgFileName, null);
                    pageRelations.Add(o);
                }
                // The index is incremented only after the image and its relation have both used
                // it, so each written image gets a distinct number.
                writtenShapes.Add(sp.ForeignData.advc(), sp);
                this.WriteShapeImage(sp, imageIndex);
                imageIndex++;
            }
        }
        else if (sp.ForeignData != null && sp.ForeignData.ObjectData != null)
        {
            // Foreign data with OLE bytes but no image writes only the object part, yet still uses
            // up an index.
            this.WritePageOleObject(sp, new LinkTarget());
            imageIndex++;
        }
        // Child shapes follow the same rules and share the same counters and tables.
        if (sp.Shapes != null)
        {
            foreach (Aspose.Diagram.Shape s in sp.Shapes)
            {
                this.WritePageShapeImages(s);
            }
        }
    }

    private void WriteMasterShapeImages(Aspose.Diagram.Master master, Aspose.Diagram.Shape sp)
    {
        if (sp.ForeignData != null && sp.ForeignData.ImageData != null)
        {
            LinkTarget o = null;
            string imgFileName = DiagramHelpers.BuildImageHashKey(StringTable.GetString2(-231452656), imageIndex, sp.ForeignData.ImageData);

            sp.ForeignData.advd(StringTable.GetString2(-231451488) + imageIndex);
            sp.ForeignData.adve().Clear();

            foreach (string entry in sp.ForeignData.adve().Keys)
            {
                imgFileName = entry;
            }
            if (!imageKeys.Contains(imgFileName))
            {
                imageKeys.Add(imgFileName, sp.ForeignData.advc());
            }
            else
            {
                sp.ForeignData.advd((string)imageKeys[imgFileName]);
                // Unlike the page path, a repeated image still adds a relation to the master,
                // using the first shape's ID. This way each master's relation list points at the
                // shared image.
                o = new LinkTarget(sp.ForeignData.advc(), StringTable.GetString2(-231451979), imgFileName, null);
                master.aein().Add(o);
                return;
            }
            if (!writtenShapes.Contains(sp.ForeignData.advc()) && imgFileName.Length > 0)
            {
                if (sp.ForeignData.ForeignType == Aspose.Diagram.ForeignType.Object)
                {
                    string tempImageName = string.Empty;
                    string imgUrl = string.Empty;
                    string oleUrl = string.Empty;

                    if ((sp.ForeignData.ObjectType & Aspose.Diagram.ObjectType.Control) != 0 && sp.ForeignData.aduz != null && sp.ForeignData.aduz.IndexOf(StringTable.GetString2(-231452419)) != -1)
                    {
                        string ext = Aspose.Diagram.FileFormatUtil.GetExtensionForFormat(sp.ForeignData.advk(), StringTable.GetString2(-231452347));
                        imgUrl = StringTable.GetString2(-231452429) + imageIndex + ext;
                        oleUrl = StringTable.GetString2(-231452457) + imageIndex + ext;

                        tempImageName = StringTable.GetString2(-231452488) + imageIndex + ext;

                        o = new LinkTarget(StringTable.GetString2(-231451488) + imageIndex, StringTable.GetString2(-231452518), oleUrl, null);
                        byte[] image = sp.ActiveXControl.Data;
                        if (image != null)
                            WritePart(archive, imgUrl, image, 0, image.Length);

                        // On the master path the ActiveX relation goes to the master's own list.
                        master.aein().Add(o);
                    }
                    else
                    {
                        tempImageName = this.WriteMasterOleObject(master, sp, o);
                    }

                    o = new LinkTarget(StringTable.GetString2(-231451488) + imageIndex, StringTable.GetString2(-231451979), imgFileName, null);

                    // The image file name string is added to pageRelations, as on the page path,
                    // while the image relation itself is written as its own entry.
                    pageRelations.Add(imgFileName);

                    System.Collections.ArrayList vdata = new System.Collections.ArrayList();
                    vdata.Add(o);
                    this.WriteRelations(vdata, tempImageName);
                }
                else
                {
                    // Plain images are recorded both in masterRelations and on the master.
                    o = new LinkTarget(StringTable.GetString2(-231451488) + imageIndex, StringTable.GetString2(-231451979), imgFileName, null);
                    masterRelations.Add(o);
                    master.aein().Add(o);
                }

                // The null check matters because Hashtable rejects a null key.
                if (sp.ForeignData.advc() != null)
                {
                    writtenShapes.Add(sp.ForeignData.advc(), sp);
                }

                this.WriteShapeImage(sp, imageIndex);
                imageIndex++;
            }
        }
        else if (sp.ForeignData != null && sp.ForeignData.ObjectData != null)
        {
            this.WriteMasterOleObject(master, sp, new LinkTarget());
            imageIndex++;
        }

        if (sp.Shapes != null)
        {
            foreach (Aspose.Diagram.Shape s in sp.Shapes)
            {
                this.WriteMasterShapeImages(master, s);
            }
        }
    }

    private void WriteEmbeddedObjects()
    {
        // Pages are processed before masters with one counter: if the pages write three images,
        // the first master image is numbered 4.
        imageIndex = 1;
        foreach (Aspose.Diagram.Page page in diagram.Pages)
        {
            foreach (Aspose.Diagram.Shape sp in page.Shapes)
            {
                this.WritePageShapeImages(sp);
            }
        }

        foreach (Aspose.Diagram.Master master in diagram.Masters)
        {
            // Each master's relation list is emptied first so it holds only what this pass adds.
            master.aein().Clear();
            foreach (Aspose.Diagram.Shape sp in master.Shapes)
            {
                this.WriteMasterShapeImages(master, sp);
            }
        }
    }

    private void WriteShapeImage(Aspose.Diagram.Shape sp, int type)
    {
        // The default name is a prefix, the index, a separator and the type string detected from
        // the image bytes. An adve() key, if any, replaces it with another prefix plus that key
        // from its third character on. ImageData must be non-null.
        string imgFile = StringTable.GetString2(-231452892) + type + StringTable.GetString2(-231416409) + ImageFormatDetector.GetMimeType(ImageFormatDetector.DetectFormat(sp.ForeignData.ImageData));

        foreach (string entry in sp.ForeignData.adve().Keys)
        {
            imgFile = StringTable.GetString2(-231452916) + entry.Substring(2);
        }

        WritePart(archive, imgFile, sp.ForeignData.ImageData, 0, sp.ForeignData.ImageData.Length);

    }

    internal static void WritePart(ArchiveOutputStream fileWriter, string path, byte[] data, int offset, int length)
    {
        // Entries are written one after another: the entry is created and given a time through
        // qkw, the bytes go into it, and the archive is flushed before any other entry starts.
        var entry = fileWriter.CreateEntry(path);
        entry.qkw(System.DateTime.Now);

        fileWriter.Write(data, offset, length);
        fileWriter.Flush();
    }

    private void WriteMasterRelationParts()
    {
        var writer = EncodingDetector2.CreateEntryWriter(StringTable.GetString2(-231452928), archive, true);
        // A list entry for all masters comes first. WriteMasterRelations then skips masters whose
        // aein() is empty.
        ReportBuilder.AddMasterEntries(diagram.Masters, writer);
        writer.Flush();
        foreach (Aspose.Diagram.Master master in diagram.Masters)
        {
            this.WriteMasterRelations(master);
        }

    }

    private void WriteMasterRelations(Aspose.Diagram.Master master)
    {
        if (master.aein().Count == 0)
        {
            return;
        }
        // Numbered from aeip() plus one, matching the targets built in CollectMasterRelations.
        string name = StringTable.GetString2(-231452677) + (master.aeip() + 1) + StringTable.GetString2(-231451440);
        var writer = EncodingDetector2.CreateEntryWriter(name, archive, true);
        ReportBuilder.WriteEntries(writer, master.aein());
        writer.Flush();

    }

    private void WriteDocumentRelations()
    {
        var writer = EncodingDetector2.CreateEntryWriter(StringTable.GetString2(-231452716), archive, true);
        ReportBuilder.AddDocumentContentEntries(diagram, writer);
        writer.Flush();

    }

    private void WriteContentTypes(System.Collections.ArrayList link)
    {
        // adjp() is called before this writer, as it is before the masters, pages and windows
        // writers.
        diagram.adjp();
        var writer = EncodingDetector2.CreateEntryWriter(StringTable.GetString2(-231452752), archive, true);
        // Receives pageRelations and masterRelations, which is why this step comes after all image
        // and relation writing.
        var processor = new MasterRelationWriter(diagram, writer, link, saveFormat, masterRelations);
        processor.mod();
        writer.Flush();

    }

    private void WriteMastersPart()
    {
        diagram.adjp();
        var writer = EncodingDetector2.CreateEntryWriter(StringTable.GetString2(-231452774), archive, true);
        var backGroundProcessor = new MasterCollectionWriter(diagram.Masters, writer);
        backGroundProcessor.WriteMasters();
        writer.Flush();

    }

    private void WriteComments()
    {
        bool hasAnno = false;
        // The entry is written once if any page has at least one annotation, and the scan stops at
        // the first such page.
        foreach (Aspose.Diagram.Page page in diagram.Pages)
        {
            if (page.PageSheet.Annotations.Count > 0)
            {
                hasAnno = true;
                break;
            }
        }
        if (hasAnno)
        {
            var writer = EncodingDetector2.CreateEntryWriter(StringTable.GetString2(-231453062), archive, true);
            var userDataSerializer = new DocumentXmlWriter(diagram, writer);
            userDataSerializer.WriteDocument();
            writer.Flush();

        }
    }

    private void WriteThemes()
    {
        // Only themes with an exportName are written, and cnt counts only those. With one unnamed
        // theme followed by two named ones, the named themes become 1 and 2.
        int cnt = 1;
        foreach (ThemeModel ds in diagram.adkd())
        {
            if (ds.exportName != null)
            {
                string name = StringTable.GetString2(-231453117) + cnt + StringTable.GetString2(-231451811);
                var writer = EncodingDetector2.CreateEntryWriter(name, archive, true);
                cnt++;

                var ser = new TextLoader(ds);
                ser.LoadText(writer);
                writer.Flush();

            }
        }
    }

    private void WriteWindowsPart()
    {
        diagram.adjp();
        var writer = EncodingDetector2.CreateEntryWriter(StringTable.GetString2(-231453141), archive, true);
        var ser = new WindowsWriter(diagram.Windows);
        ser.WriteWindows(writer);
        writer.Flush();

    }

    private void WriteConnectionsPart()
    {
        var writer = EncodingDetector2.CreateEntryWriter(StringTable.GetString2(-231453133), archive, true);
        var ser = new DataConnectionWriter2(diagram.DataConnections, writer);
        ser.WriteConnections();
        writer.Flush();

    }

    private void WriteMasterParts()
    {
        for (int cnt = 0; cnt < diagram.Masters.Count; cnt++)
        {
            Aspose.Diagram.Master master = diagram.Masters[cnt];
            // Master part files are numbered by list position plus one, not by aeip().
            string name = StringTable.GetString2(-231452948) + (cnt + 1) + StringTable.GetString2(-231451811);
            var writer = EncodingDetector2.CreateEntryWriter(name, archive, true);

            var processor = new MasterPartWriter(master, writer);
            processor.fhh();

            writer.Flush();
        }
    }

    private void WritePreviewPicture()
    {
        string name = StringTable.GetString2(-231452937);
        if (diagram.DocumentProps.PreviewPicture == null)
        {
            return;
        }
        // The preview bytes are written raw into the entry, with no writer around them. A null
        // picture writes nothing.
        var entry = archive.CreateEntry(name);
        entry.qkw(System.DateTime.Now);

        archive.Write(diagram.DocumentProps.PreviewPicture, 0, diagram.DocumentProps.PreviewPicture.Length);
        archive.Flush();
    }

    private void WriteCoreProperties()
    {
        var writer = EncodingDetector2.CreateEntryWriter(StringTable.GetString2(-231452972), archive, true);
        var ser = new DocumentPropertiesWriter(diagram, writer);
        ser.WriteProperties();
        writer.Flush();

    }

    private void WriteAppProperties()
    {
        var writer = EncodingDetector2.CreateEntryWriter(StringTable.GetString2(-231453021), archive, true);
        var ser = new DocumentPropsWriter(diagram, writer);
        ser.WriteProperties();
        writer.Flush();

    }

    private void WriteCustomProperties()
    {
        var writer = EncodingDetector2.CreateEntryWriter(StringTable.GetString2(-231453045), archive, true);
        var ser = new DocumentPropsWriter2(diagram, writer);
        ser.WriteDocumentProps();
        writer.Flush();

    }

    private void WritePageParts()
    {
        string name = string.Empty;
        foreach (Aspose.Diagram.Page page in diagram.Pages)
        {
            // Uses the same aeos() plus one numbering as the page relation entries.
            name = StringTable.GetString2(-231453331) + (page.aeos() + 1) + StringTable.GetString2(-231451811);
            var writer = EncodingDetector2.CreateEntryWriter(name, archive, true);
            var processor = new PageContentWriter2(diagram, page, writer);
            processor.Write();
            writer.Flush();
        }
    }

    private void WriteRecordSetRelations()
    {
        var writer = EncodingDetector2.CreateEntryWriter(StringTable.GetString2(-231453324), archive, true);
        ReportBuilder.AddDataRecordSetEntries(diagram.DataRecordSets, writer);
        writer.Flush();

    }

    private void WriteRecordSetParts()
    {
        string name = string.Empty;
        foreach (Aspose.Diagram.DataRecordSet dataRecord in diagram.DataRecordSets)
        {
            // When adhm() is set, its first three characters are dropped to form the number;
            // otherwise the record set's ID is used.
            if (dataRecord.adhm() != null)
            {
                name = StringTable.GetString2(-231453393) + dataRecord.adhm().Substring(3) + StringTable.GetString2(-231451811);
            }
            else
            {
                name = StringTable.GetString2(-231453393) + dataRecord.ID + StringTable.GetString2(-231451811);
            }
            var writer = EncodingDetector2.CreateEntryWriter(name, archive, true);
            // ADOData is written unchanged as raw markup.
            writer.WriteRawMarkup(dataRecord.ADOData);
            writer.Flush();

        }
    }

    private void WriteRecordSetsPart()
    {
        var writer = EncodingDetector2.CreateEntryWriter(StringTable.GetString2(-231453390), archive, true);
        var ser = new DataRecordSetWriter(diagram.DataRecordSets, writer);
        ser.WriteDocument();
        writer.Flush();

    }

    private void WriteSolutionRelations()
    {
        var writer = EncodingDetector2.CreateEntryWriter(StringTable.GetString2(-231453422), archive, true);
        ReportBuilder.AddSolutionXmlEntries(diagram.SolutionXMLs, writer);
        writer.Flush();

    }

    private void WriteSolutionParts()
    {
        string name = string.Empty;
        foreach (Aspose.Diagram.SolutionXML solutionXML in diagram.SolutionXMLs)
        {
            // Numbering uses afsh() without its first three characters when it is set, and
            // otherwise afsj() plus one.
            if (solutionXML.afsh() != null)
            {
                name = StringTable.GetString2(-231453247) + solutionXML.afsh().Substring(3) + StringTable.GetString2(-231451811);
            }
            else
            {
                name = StringTable.GetString2(-231453247) + (solutionXML.afsj() + 1) + StringTable.GetString2(-231451811);
            }

            var writer = EncodingDetector2.CreateEntryWriter(name, archive, true);
            var processor = new SolutionXmlWriter(diagram, solutionXML, writer);
            processor.WriteSolution();
            writer.Flush();

        }

    }

    private void WriteSolutionsPart()
    {
        var writer = EncodingDetector2.CreateEntryWriter(StringTable.GetString2(-231453280), archive, true);
        var processor = new DiagramWriter(diagram, writer);
        processor.WriteDocument();
        writer.Flush();

    }

    private void WritePagesPart()
    {
        diagram.adjp();
        var writer = EncodingDetector2.CreateEntryWriter(StringTable.GetString2(-231453284), archive, true);
        var processor = new DiagramWriter2(diagram, writer);
        processor.WriteDiagram();
        writer.Flush();

    }

    private void WriteExtensions()
    {
        var writer = EncodingDetector2.CreateEntryWriter(StringTable.GetString2(-231453600), archive, true);
        var processor = new DiagramWriter5(diagram, writer);
        processor.Export();
        writer.Flush();

    }

    private void WriteDocumentPropsRelations()
    {
        var writer = EncodingDetector2.CreateEntryWriter(StringTable.GetString2(-231453623), archive, true);
        ReportBuilder.AddDocumentPropsEntries(diagram, writer);
        writer.Flush();

    }

    private void WriteFolderEntry(string dir, string name)
    {
    }

    private void CopySourceFolder(string folderName)
    {
        // Copies every source entry whose path starts with folderName, each under its own path.
        this.CopySourceEntries(folderName, folderName, true);
    }

    private void CopySourceFolderExcept(string folderName, string exceptFile)
    {
        this.CopySourceEntries(folderName, folderName, true, exceptFile);
    }

    private void CopySourceFile(string folderName, string startWith)
    {
        // Copies only the entry whose path equals folderName, writing it under startWith.
        this.CopySourceEntries(folderName, startWith, false);
    }

    private void CopySourceEntries(string folderName, string startWith, bool onlyFolder)
    {
        this.CopySourceEntries(folderName, startWith, onlyFolder, null);
    }

    private void CopySourceEntries(string folderName, string startWith, bool onlyFolder, string exceptFile)
    {
        if (sourcePart == null)
        {
            return;
        }
        System.Collections.IEnumerator en = sourcePart.GetEnumerator();
        while (en.MoveNext())
        {
            ContentSource file = (ContentSource)en.Current;
            // With onlyFolder, every entry is a candidate and the prefix test below filters them;
            // without it, only an exact path match passes.
            if (onlyFolder || file.qli() == folderName)
            {
                if (!(onlyFolder && !file.qli().StartsWith(folderName)))
                {
                    // When exceptFile is given, any entry whose path contains it is dropped.
                    if (exceptFile == null || file.qli().IndexOf(exceptFile) == -1)
                    {
                        if (onlyFolder)
                        {
                            // In folder mode each copy keeps the source path as its archive name.
                            startWith = file.qli();
                        }
                        // Entries whose qlx() is true are skipped.
                        if (!file.qlx())
                        {
                            // Names ending with a fixed suffix go to WriteFolderEntry instead of
                            // being copied byte by byte.
                            if (startWith.EndsWith(StringTable.GetString2(-231451824)))
                            {
                                this.WriteFolderEntry(file.qli(), startWith);
                            }
                            else
                            {
                                this.CopySourceEntry(file, startWith);
                            }
                        }

                    }
                }
            }

        }
    }

    private void CopySourceEntry(ContentSource file, string startWith)
    {
        var entry = archive.CreateEntry(startWith);
        entry.qkw(System.DateTime.Now);
        byte[] buffer = new byte[1024];
        int count = 0;
        System.IO.Stream stream = sourcePart.fee(file);

        // Copies in 1024-byte chunks until Read returns 0, so the final pass writes zero bytes.
        do
        {
            count = stream.Read(buffer, 0, buffer.Length);
            archive.Write(buffer, 0, count);
        }
        while (count > 0);

        stream.Close();
        archive.Flush();
    }

    private void OpenArchive()
    {
        // sourcePart is set only when both adjh and its acdf exist, and it feeds the ribbon copy.
        if (diagram.adjh != null && diagram.adjh.acdf != null)
        {
            sourcePart = diagram.adjh.acdf.yff;
        }

        // The archive wraps outputStream, so the caller's stream receives every entry; Finish in
        // WriteDocument completes it.
        archive = new ArchiveOutputStream(outputStream);
        archive.SetArchiveVersion((CompressionLevel2)2);
        archive.SetZip64Mode((ArchiveMode)0);
    }
}
