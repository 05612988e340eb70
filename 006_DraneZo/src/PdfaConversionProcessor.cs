/*
 * Applies the shared PDF/A conversion and checking flow to the PDF/A-4 family, and branches on
 * this.conformance (Pdfa4, Pdfa4E or Pdfa4F). The base class drives the processing and calls back
 * into these overrides. Most overrides are name accessors that return fixed strings from
 * StringDecoder2. The rest decide which annotations, info entries and embedded files are
 * acceptable. Each problem is written as a report entry through WriteReportEntry, and a correction
 * is applied only when CanModify or ShouldDeleteInvalid allow it. File specifications are
 * corrected at most once per engine object id, through the cache returned by GetFileSpecCache.
 * Sources below PDF version 2.0 are reported inside their own report element.
 */
using System.Collections.Generic;

internal sealed class PdfaConversionProcessor : DiagnosticContext2
{
    /// <summary>
    /// Embedded-file support is reported as enabled for every conformance level; the level-specific
    /// handling lives in CheckEmbeddedFiles, ProcessFileAttachment and ProcessEmbeddedFiles.
    /// </summary>
    protected override bool SupportsEmbeddedFiles()
    { return true; }

    /// <summary>
    /// Uses the same string id as CatalogKeyName and TrailerKeyName, so changing the id here does
    /// not change those two accessors.
    /// </summary>
    protected override string PrimaryKeyName()
    { return StringDecoder2.GetString(1581098464); }

    protected override string SecondaryKeyName()
    { return StringDecoder2.GetString(1581098441); }

    /// <summary>
    /// Shares its string id with OpenActionName.
    /// </summary>
    internal override string ProfileName()
    { return StringDecoder2.GetString(1581097027); }

    protected override string OutputIntentName()
    { return StringDecoder2.GetString(1581097040); }

    protected override string MetadataRootName()
    { return StringDecoder2.GetString(1581098386); }

    protected override string XmpPacketName()
    { return StringDecoder2.GetString(1581144176); }

    protected override string InfoDictionaryName()
    { return StringDecoder2.GetString(1581098476); }

    protected override string FileRelationshipLabel()
    { return StringDecoder2.GetString(1581144207); }

    protected override string StandardLabel()
    { return StringDecoder2.GetString(1581144287); }

    protected override string CatalogKeyName()
    { return StringDecoder2.GetString(1581098464); }

    protected override string TrailerKeyName()
    { return StringDecoder2.GetString(1581098464); }

    protected override string EmbeddedFilesKeyName()
    { return StringDecoder2.GetString(1581144449); }

    /// <summary>
    /// Unlike the accessors around it, this one returns null instead of a decoded string.
    /// </summary>
    protected override string NoLanguageTag()
    { return null; }

    protected override string ColorSpaceName()
    { return StringDecoder2.GetString(1581144469); }

    protected override string ExtGStateName()
    { return StringDecoder2.GetString(1581097061); }

    protected override string GraphicsStateName()
    { return StringDecoder2.GetString(1581098376); }

    protected override string FontDictionaryName()
    { return StringDecoder2.GetString(1581097083); }

    protected override string PageTreeName()
    { return StringDecoder2.GetString(1581096969); }

    protected override string ResourcesName()
    { return StringDecoder2.GetString(1581096989); }

    protected override string XObjectName()
    { return StringDecoder2.GetString(1581096978); }

    /// <summary>
    /// Shares its string id with PagesName and StructTreeName.
    /// </summary>
    protected override string ActionName()
    { return StringDecoder2.GetString(1581096995); }

    protected override string OpenActionName()
    { return StringDecoder2.GetString(1581097027); }

    protected override string PagesName()
    { return StringDecoder2.GetString(1581096995); }

    protected override string StructTreeName()
    { return StringDecoder2.GetString(1581096995); }

    protected override string MarkInfoName()
    { return StringDecoder2.GetString(1581097008); }

    protected override string ParentTreeName()
    { return StringDecoder2.GetString(1581097153); }

    protected override string ViewerPreferencesName()
    { return StringDecoder2.GetString(1581144108); }

    protected override string RoleMapName()
    { return StringDecoder2.GetString(1581097174); }

    protected override string ClassMapName()
    { return StringDecoder2.GetString(1581097188); }

    protected override string NameTreeName()
    { return StringDecoder2.GetString(1581097210); }

    protected override string NumberTreeName()
    { return StringDecoder2.GetString(1581097096); }

    protected override string OutlineName()
    { return StringDecoder2.GetString(1581098221); }

    protected override string PageLabelsName()
    { return StringDecoder2.GetString(1581097116); }

    protected override string AcroFormName()
    { return StringDecoder2.GetString(1581144275); }

    protected override string SignatureFieldName()
    { return StringDecoder2.GetString(1581144555); }

    internal override string NeedsAppearanceName()
    { return StringDecoder2.GetString(1581144212); }

    protected override string PermissionsName()
    { return StringDecoder2.GetString(1581098119); }

    protected override string EncryptionName()
    { return StringDecoder2.GetString(1581144096); }

    /// <summary>
    /// Only Pdfa4F requires an embedded-files entry in the catalog's names dictionary. Every other
    /// level returns at once.
    /// </summary>
    protected override void CheckEmbeddedFiles(List<IChannelState> fileStreams)
    {
        if (this.conformance != PdfaConformance.Pdfa4F)
        { return; }
        // Both lookups must succeed to skip the report: GetNames(false) must give a names
        // dictionary, and that dictionary must hold an embedded-files entry.
        if (Catalog.GetRoot().GetNames(false) != null &&
        Catalog.GetRoot().GetNamesDictionary().GetEmbeddedFiles() != null)
        { return; }
        // The sixth argument is passed as true whether or not CanModify allows the name tree to be
        // created on the next lines.
        this.WriteReportEntry(StringDecoder2.GetString(1580487510), StringDecoder2.GetString(1581097106), SourceDocument.Id.Original, null, StringDecoder2.GetString(1581097126), true, null);
        if (this.CanModify())
        {
            SourceDocument.EmbeddedFiles.EnsureNameTree();
        }
    }

    /// <summary>
    /// Performs no preprocessing and leaves fileStreams untouched.
    /// </summary>
    protected override void OnPreprocess(List<IChannelState> fileStreams)
    {
    }

    /**
    Handles an individual annotation.
    @param annotation The annotation.
    @param documentPart Describes the document part in which the annotation occurs.
    **/
    protected override void ProcessAnnotationDictionary(INamedValueMap annotation, int documentPart)
    {
        // Both keys must be present before either is read. The values come through GetYuv, and
        // either value may be null.
        if (annotation.ContainsKey(StringDecoder2.GetString(1580725613)) &&
        annotation.ContainsKey(StringDecoder2.GetString(1580230355)))
        {
            INamedValue typeValue = annotation[StringDecoder2.GetString(1580725613)].GetYuv();
            INamedValue subtypeValue = annotation[StringDecoder2.GetString(1580230355)].GetYuv();
            if (typeValue != null)
            {
                // An annotation matches when its type equals one fixed string and its subtype
                // equals either of two others. A match is handed to RemoveAnnotationPopupOnly, and
                // the return skips the base processing entirely.
                if (subtypeValue != null &&
                typeValue.GetValue() == StringDecoder2.GetString(1581216303) &&
                (subtypeValue.GetValue() == StringDecoder2.GetString(1581219144) ||
                subtypeValue.GetValue() == StringDecoder2.GetString(1581097767)))
                {
                    this.RemoveAnnotationPopupOnly(annotation, documentPart);
                    return;
                }
            }
        }
        // Every annotation that did not match, including one missing either key, gets the base
        // class handling.
        base.ProcessAnnotationDictionary(annotation, documentPart);
    }

    /**
    Determines whether the specified annotation is allowed.
    @param annotation The annotation.
    @return <b>true</b> if the specified annotation is allowed, otherwise <b>false</b>.
    **/
    protected override bool IsAnnotationAllowed(DraneZo.Annotations.Annotation annotation)
    {
        // The base decision is checked first. Five further annotation kinds are allowed at every
        // conformance level.
        if (base.IsAnnotationAllowed(annotation) ||
        annotation is DraneZo.Annotations.PolygonAnnotation ||
        annotation is DraneZo.Annotations.PolylineAnnotation ||
        annotation is DraneZo.Annotations.CaretAnnotation ||
        annotation is DraneZo.Annotations.WatermarkAnnotation ||
        annotation is DraneZo.Annotations.RedactionAnnotation)
        { return true; }
        // 3D and rich-media annotations are allowed only under Pdfa4E.
        if (annotation is DraneZo.Annotations.PDF3DAnnotation ||
        annotation is DraneZo.Annotations.RichMediaAnnotation)
        { return this.conformance == PdfaConformance.Pdfa4E; }
        // Every other annotation is allowed unless it is a file attachment, which passes only
        // under Pdfa4F. For example, a FileAttachmentAnnotation gives false under Pdfa4E and true
        // under Pdfa4F.
        return !(annotation is DraneZo.Annotations.FileAttachmentAnnotation) ||
        this.conformance == PdfaConformance.Pdfa4F;
    }

    /**
    Handles a file attachment annotation.
    @param annotation The file attachment annotation.
    **/
    protected override void ProcessFileAttachment(DraneZo.Annotations.FileAttachmentAnnotation annotation)
    {
        if (annotation == null)
        { return; }
        // Under Pdfa4F the attachment is kept as it is, and only its file specification is
        // corrected.
        if (this.conformance == PdfaConformance.Pdfa4F)
        {
            DraneZo.FileSpecification fileSpecification = annotation.File;
            this.FixFileSpecification(fileSpecification);
            return;
        }
        // At other levels, the attached file is copied into the document's embedded-files name
        // tree unless a file of that name is already there. The Count check skips FindByName when
        // the collection is empty.
        if (SourceDocument.EmbeddedFiles.Count == 0 || SourceDocument.EmbeddedFiles.FindByName(annotation.File.Name) == null)
        {
            // GetWav may return null. In that case the entry is resolved through the engine
            // document and wrapped in a newly created stream.
            IChannelState fileStream = annotation.GetEngineDictionary()[StringDecoder2.GetString(1581204892)].GetWav();
            if (fileStream == null)
            { fileStream = SourceDocument.GetEngineDocument().CreateStream(SourceDocument.GetEngineDocument().ResolveObject(annotation.GetEngineDictionary()[StringDecoder2.GetString(1581204892)])); }
            // EnsureNameTree must run before GetNameTree, so the Add has a tree to write into.
            SourceDocument.EmbeddedFiles.EnsureNameTree();
            SourceDocument.EmbeddedFiles.GetNameTree().Add(annotation.File.Name, fileStream);
        }
        // Deleting one entry from the file specification's engine dictionary depends only on
        // ShouldDeleteInvalid, not on whether a copy was added above.
        if (this.ShouldDeleteInvalid())
        {
            annotation.File.GetEngineDictionary().RemoveChild(StringDecoder2.GetString(1581204485));
        }
    }

    /**
    Handles an XML metadata object.
    **/
    protected override void AddConformanceMetadata(XmpDictionary metadata)
    {
        // The base entries are written first. This method then adds or ensures two properties in
        // the namespace given by the same string id.
        base.AddConformanceMetadata(metadata);
        if (this.conformance != PdfaConformance.Pdfa4)
        {
            // The conformance property is written only for Pdfa4E and Pdfa4F, and its value comes
            // from PdfConverter2.GetConformanceName for TargetFormat.
            this.EnsureXmpProperty(metadata, StringDecoder2.GetString(1581158342), StringDecoder2.GetString(1581158357), PdfConverter2.GetConformanceName(this.TargetFormat));
        }
        // Written at every level, with the same value string id that AddXmpMetadata also adds.
        this.EnsureXmpProperty(metadata, StringDecoder2.GetString(1581158342), StringDecoder2.GetString(1580461540), StringDecoder2.GetString(1581097787));
    }

    /**
    Modifies the XMP metadata stream of a document in such a way that it
    satisfies the requirements of the specified format.
    **/
    protected override void AddXmpMetadata()
    {
        // The base method runs before the metadata is read back from the catalog root, so the
        // removal and addition here are applied on top of the base result.
        base.AddXmpMetadata();
        XmpDictionary metadata = Catalog.GetRoot().GetMetadata();
        if (this.TargetFormat == DraneZo.PdfFormat.PDF_A_4)
        {
            // This entry is removed only when the target is PDF_A_4 itself.
            metadata.Remove(StringDecoder2.GetString(1580247287));
        }
        metadata.Add(StringDecoder2.GetString(1581097932), (DraneZo.XmpValue)StringDecoder2.GetString(1581097787));
    }

    /**
    Modifies the document information dictionary in such a way that it
    satisfies the requirements of the specified format.
    **/
    protected override void RemoveInfoEntries()
    {
        // The base cleanup runs first. An absent or empty Info dictionary then ends the method
        // with nothing reported.
        base.RemoveInfoEntries();
        if (SourceDocument.Info == null ||
        SourceDocument.Info.Count == 0)
        { return; }
        // When this catalog value is missing, the whole Info dictionary is reported once and, if
        // ShouldDeleteInvalid allows it, cleared, with no per-key check.
        if (SourceDocument.GetCatalogValue(StringDecoder2.GetString(1580232102)) == null)
        {
            this.WriteReportEntry(StringDecoder2.GetString(1580487510), StringDecoder2.GetString(1581097951), SourceDocument.Id.Original, null, StringDecoder2.GetString(1581097939), this.ShouldDeleteInvalid(), null);
            if (this.ShouldDeleteInvalid())
            {
                SourceDocument.Info.Clear();
            }
            return;
        }
        // Iterates over a copy of the keys, so Remove inside the loop does not change the
        // collection being enumerated. Each key except one is reported and removed. For example,
        // an Info with three keys, one of them the kept key, produces two report entries and, when
        // ShouldDeleteInvalid is true, two removals.
        foreach (string key in new List<string>(SourceDocument.Info.Keys))
        {
            if (key != StringDecoder2.GetString(1580230351))
            {
                this.WriteReportEntry(StringDecoder2.GetString(1580487510), StringDecoder2.GetString(1581097951), SourceDocument.Id.Original, null, string.Format(StringDecoder2.GetString(1581097909), key, StringDecoder2.GetString(1580230507)), this.ShouldDeleteInvalid(), null);
                if (this.ShouldDeleteInvalid())
                {
                    SourceDocument.Info.Remove(key);
                }
            }
        }
    }

    protected override List<string> GetAllowedKeys()
    {
        // A new list is built on each call: ten keys for every level.
        List<string> keys = new List<string>() { StringDecoder2.GetString(1581208649), StringDecoder2.GetString(1581205613), StringDecoder2.GetString(1581219205), StringDecoder2.GetString(1581219225), StringDecoder2.GetString(1581097568), StringDecoder2.GetString(1581208380), StringDecoder2.GetString(1581208527), StringDecoder2.GetString(1581208364), StringDecoder2.GetString(1580232095), StringDecoder2.GetString(1581097584) };
        // Two more keys are added for Pdfa4 and Pdfa4F, giving 12 keys; Pdfa4E keeps 10.
        if (this.conformance != PdfaConformance.Pdfa4E)
        {
            keys.Add(StringDecoder2.GetString(1581098139));
            keys.Add(StringDecoder2.GetString(1581098149));
        }
        return keys;
    }

    /**
    Returns <b>SurroundPuaTextWithEmptyActualText</b>.
    **/
    protected override DraneZo.PdfFormatConversionOptions.PuaProcessingStrategy GetPuaStrategy(PdfaConformance conformanceLevel)
    { return DraneZo.PdfFormatConversionOptions.PuaProcessingStrategy.SurroundPuaTextWithEmptyActualText; }

    protected override void ProcessEmbeddedFiles(List<IChannelState> fileStreams)
    {
        // Nothing to do when there are no named embedded files and no loose streams.
        if (SourceDocument.EmbeddedFiles.Count + fileStreams.Count == 0)
        { return; }
        // Plain Pdfa4 only validates the streams and corrects no file specifications.
        if (this.conformance == PdfaConformance.Pdfa4)
        {
            this.ValidateEmbeddedStreams(fileStreams);
            return;
        }
        // Every file specification in the name tree is corrected first, then each loose stream is
        // wrapped in a new FileSpecification and corrected the same way.
        if (SourceDocument.EmbeddedFiles.HasNameTree())
        {
            foreach (string name in SourceDocument.EmbeddedFiles.Keys)
            {
                DraneZo.FileSpecification fileSpecification = SourceDocument.EmbeddedFiles[name];
                this.FixFileSpecification(fileSpecification);
            }
        }
        foreach (IChannelState fileStream in fileStreams)
        {
            this.FixFileSpecification(new DraneZo.FileSpecification((IStreamObject)fileStream));
        }
    }

    /**
    Handles an individual file specification.
    @param fileSpecification
    The file specification.
    **/
    protected override bool ValidateFileSpec(DraneZo.FileSpecification fileSpecification)
    {
        // The AFRelationship correction runs even when the base validation fails. It never changes
        // the returned result, which is the base result alone.
        bool result = base.ValidateFileSpec(fileSpecification);
        string documentPart = DiagnosticContext2.GetDocumentPart(fileSpecification);
        string fileName = DiagnosticContext2.GetFileName(fileSpecification);
        this.FixRelationship(fileSpecification, documentPart, fileName);
        return result;
    }

    /**
    Corrects arguments of the AFRelationship key.
    @param fileSpecification The file specification.
    **/
    private void FixFileSpecification(DraneZo.FileSpecification fileSpecification)
    {
        // A file specification whose engine object id is already cached was corrected earlier and
        // is skipped.
        if (fileSpecification.GetEngineObject() != null && this.GetFileSpecCache().ContainsKey(fileSpecification.GetEngineObject().GetObjectId()))
        { return; }
        string documentPart = DiagnosticContext2.GetDocumentPart(fileSpecification);
        string fileName = DiagnosticContext2.GetFileName(fileSpecification);
        this.FixRelationship(fileSpecification, documentPart, fileName);
        // An empty or null UnicodeName is reported and then filled from Name when CanModify allows
        // it.
        if (string.IsNullOrEmpty(fileSpecification.UnicodeName))
        {
            this.WriteReportEntry(StringDecoder2.GetString(1580487510), this.FileRelationshipLabel(), documentPart, null, string.Format(StringDecoder2.GetString(1581097473), fileName), true, null);
            if (this.CanModify())
            {
                fileSpecification.UnicodeName = fileSpecification.Name;
            }
        }
        // Only specifications with an engine object are cached. Those without one are corrected
        // again on every call.
        if (fileSpecification.GetEngineObject() != null)
        { this.GetFileSpecCache().Add(fileSpecification.GetEngineObject().GetObjectId(), true); }
    }

    /**
    Corrects arguments of the AFRelationship key.
    **/
    private void FixRelationship(DraneZo.FileSpecification fileSpecification, string documentPart, string fileName)
    {
        // Only the value None is treated as missing. It is reported, and it is replaced by
        // Unspecified when CanModify allows it.
        if (fileSpecification.AFRelationship == DraneZo.AFRelationship.None)
        {
            this.WriteReportEntry(StringDecoder2.GetString(1580487510), this.FileRelationshipLabel(), documentPart, null, string.Format(StringDecoder2.GetString(1581097708), fileName), true, null);
            if (this.CanModify())
            {
                fileSpecification.AFRelationship = DraneZo.AFRelationship.Unspecified;
            }
        }
    }

    /**
    Determines the target PDF version.
    **/
    protected override DraneZo.PdfFormat SelectPdfFormat(double version)
    {
        // For example, version 1.7 selects PDF_A_2B, and 2.0 or higher selects PDF_A_4.
        if (version < 2d)
        { return DraneZo.PdfFormat.PDF_A_2B; }
        return DraneZo.PdfFormat.PDF_A_4;
    }

    protected override bool IsCompliantFormat(DraneZo.Document document, DraneZo.PdfFormat? format)
    {
        // Only the plain Pdfa4 level can return true, and only when the document reports
        // IsPdfaCompliant and format is one of the listed PDF/A-1, PDF/A-2 or PDF/A-4 formats.
        // Pdfa4E and Pdfa4F always return false.
        if (this.conformance == PdfaConformance.Pdfa4)
        {
            if (document.IsPdfaCompliant)
            {
                if (format.GetValueOrDefault() == DraneZo.PdfFormat.PDF_A_1A &&
                format.HasValue ||
                format.GetValueOrDefault() == DraneZo.PdfFormat.PDF_A_1B ||
                format.GetValueOrDefault() == DraneZo.PdfFormat.PDF_A_2A ||
                format.GetValueOrDefault() == DraneZo.PdfFormat.PDF_A_2B ||
                format.GetValueOrDefault() == DraneZo.PdfFormat.PDF_A_2U ||
                format.GetValueOrDefault() == DraneZo.PdfFormat.PDF_A_4 ||
                format.GetValueOrDefault() == DraneZo.PdfFormat.PDF_A_4E ||
                format.GetValueOrDefault() == DraneZo.PdfFormat.PDF_A_4F)
                { return true; }
            }
            return false;
        }
        return false;
    }

    protected override bool IsPdfaFlavorKey(string roleName)
    {
        // Exactly two role names count as flavor keys.
        if (roleName == StringDecoder2.GetString(1580449318))
        { return true; }
        return roleName == StringDecoder2.GetString(1581097635);
    }

    /// <summary>
    /// Pending state means the pdfaValidator field has been set.
    /// </summary>
    protected override bool HasPendingState()
    { return this.pdfaValidator != null; }

    protected override bool ValidateVersionState()
    {
        // CheckVersion, and the report element it writes, run only after the base check passes.
        if (base.ValidateVersionState())
        { return this.CheckVersion(); }
        return false;
    }

    private bool CheckVersion()
    {
        // The element opened here is closed in the finally block, so it is closed on the early
        // false return and on an exception alike.
        ReportWriter.WriteStartElement(StringDecoder2.GetString(1581097653));
        try
        {
            // A catalog version below 2.0 fails the check. The report entry passes false as its
            // sixth argument, and no correction is made.
            if (Catalog.GetVersion() < 2d)
            {
                // A missing Id is tolerated here, and null is passed as the document identifier.
                string documentId = SourceDocument.Id != null ? SourceDocument.Id.Original : null;
                this.WriteReportEntry(StringDecoder2.GetString(1580487510), StringDecoder2.GetString(1581100356), documentId, null, StringDecoder2.GetString(1581100376), false, null);
                return false;
            }
        }
        finally
        {
            ReportWriter.WriteEndElement();
        }
        return true;
    }
}
