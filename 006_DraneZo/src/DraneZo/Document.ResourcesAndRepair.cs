/*
 * Implements the part of Document that saves to non-PDF formats, keeps resources keyed by object
 * number, exposes optimization switches and catalog lookups, finds objects by id, and detects and
 * repairs damaged content. Most members call ThrowIfDisposed first, and Dispose drops the raw
 * document and its cached collections. OptimizeSize, AllowReusePageContent and
 * IgnoreCorruptedObjects all read and write one lazily created GraphCloner. IsRepairNeeded and
 * Repair share their detection helpers, GetObjectUsageMap, CollectFlaggedOperators and
 * GetDamagedFonts, so a condition that IsRepairNeeded reports is the same one that Repair acts on.
 */
namespace DraneZo
{
  using System;
  using System.Collections.Generic;
  using System.IO;
  using System.Text;
  using System.Xml;
  using DraneZo.Optimization;
  using DraneZo.Text;

  public sealed partial class Document : IDisposable, IMemoryReleaser, IContextStore
  {
    /// <summary>
    /// Finishes a save: a TrackingStream reports its usage, and every format except Pdf also sets
    /// the MemoryMonitor singleton's long value to 1.
    /// </summary>
    private void FlushAndReport(Stream stream, SaveOptions options)
    {
      if (stream is TrackingStream)
        (stream as TrackingStream).ReportUsage();
      if (options.SaveFormat != SaveFormat.Pdf)
        MemoryMonitor.GetInstance().SetLong(1L);
    }

    /// <summary>
    /// Wraps the caller's stream in a TrackingStream whose length starts from the source document's
    /// logical length, or 0 when the parser's source is not a TrackingStream. It then hands the
    /// wrapper to the exporter for the chosen format. The wrapper is returned so the caller can
    /// pass it to FlushAndReport.
    /// </summary>
    private Stream WriteInFormat(Stream stream, SaveOptions options)
    {
      long streamLength = 0;
      if (rawDocument.GetAnnotations().GetParser().GetSourceStream() is TrackingStream)
        streamLength = (rawDocument.GetAnnotations().GetParser().GetSourceStream() as TrackingStream).GetLogicalLength();
      TrackingStream outputStream = new TrackingStream(stream, streamLength);
      // Each branch passes options through an "as" cast. If the options object is of another type,
      // the exporter receives null rather than an exception being thrown here.
      switch (options.SaveFormat)
      {
        case SaveFormat.Doc:
          WordDocumentSaver.Save(this, outputStream, options as DocSaveOptions);
          break;
        case SaveFormat.Xps:
          XpsConverter.SaveDocument(this, outputStream, options as XpsSaveOptions);
          break;
        case SaveFormat.Ps:
        case SaveFormat.Eps:
          PostScriptConverter.SavePostScript(this, outputStream, options as PsSaveOptions);
          break;
        case SaveFormat.TeX:
          TexExporter.Export(this, outputStream, options as TeXSaveOptions);
          break;
        case SaveFormat.Xml:
          StructTreeXmlExporter.ExportTagsToXml(this, outputStream, options as XmlSaveOptions);
          break;
        case SaveFormat.Pptx:
          PptxSaver.SavePresentation(this, outputStream, options as PptxSaveOptions);
          break;
        case SaveFormat.Svg:
          // This is a direct cast, unlike the other branches, so options of another type throw
          // InvalidCastException before the custom-strategy check runs.
          if (((SvgSaveOptions) options).CustomStrategyOfEmbeddedImagesSaving != null)
            throw new ArgumentException(StringDecoder2.GetString(1581157539));
          SvgExporter.SaveSvg(this, null, outputStream, options as SvgSaveOptions);
          break;
        case SaveFormat.MobiXml:
          MobiXmlWriter.SaveToStream(this, outputStream, options as MobiXmlSaveOptions);
          break;
        case SaveFormat.Excel:
          EnhancedFlowSaver.Save(this, outputStream, options as ExcelSaveOptions);
          break;
        case SaveFormat.Html:
          HtmlSaveHelper.SaveDocument(this, null, outputStream, options as HtmlSaveOptions);
          break;
        case SaveFormat.Garmenix:
          DocumentXmlSerializer.SaveDocument(this, outputStream, options as GarmenixSaveOptions);
          break;
        case SaveFormat.PdfXml:
          PdfXmlConverter.SaveAsXml(this, outputStream, options as PdfXmlSaveOptions);
          break;
        case SaveFormat.Epub:
          EpubConverter.SaveEpub(this, outputStream, options as EpubSaveOptions);
          break;
        case SaveFormat.Markdown:
          MarkdownConverter.SaveToStream(this, outputStream, options as MarkdownSaveOptions);
          break;
        case SaveFormat.DocX:
        // DocX, Rtf, DjVu and Webp have no exporter on this path and fall through to the same
        // exception as any unlisted format.
        case SaveFormat.Rtf:
        case SaveFormat.DjVu:
        case SaveFormat.Webp:
        default:
          throw new ArgumentOutOfRangeException();
      }
      return outputStream;
    }

    /// <summary>
    /// Returns null when the raw document has no signatures. Otherwise it returns a new Id on each
    /// read, so two reads give different instances.
    /// </summary>
    public Id Id
    {
      get
      {
        ThrowIfDisposed();
        if (rawDocument.GetSignatures() != null)
          return new Id(rawDocument.GetSignatures());
        return null;
      }
    }

    /// <summary>
    /// Returns null when the catalog has no layout, so callers must handle a missing outline root.
    /// </summary>
    internal IStreamSession GetOutlineRoot()
    {
      ThrowIfDisposed();
      if (rawDocument.GetForms().GetLayout() == null)
        return null;
      return rawDocument.GetForms().GetLayout().GetSession();
    }

    /// <summary>
    /// Clears the secured document's page cache before the new PageCollection is created, so the
    /// new collection does not read stale cached pages. The cast assumes the raw document is a
    /// SecuredPdfDocument.
    /// </summary>
    internal void ReloadPages()
    {
      ThrowIfDisposed();
      (rawDocument as SecuredPdfDocument).ResetPageCache();
      pageCollection = new PageCollection(this);
    }

    /// <summary>
    /// Suppresses updates on every page's contents and attributes. ResumePageUpdates undoes this,
    /// and the two calls are meant to be paired around batch edits.
    /// </summary>
    internal void SuppressPageUpdates()
    {
      ThrowIfDisposed();
      foreach (Page page in Pages)
      {
        page.Contents.SuppressUpdate();
        page.GetAttributes().SuppressUpdate();
      }
    }

    internal void ResumePageUpdates()
    {
      ThrowIfDisposed();
      foreach (Page page in Pages)
      {
        page.Contents.ResumeUpdate();
        page.GetAttributes().ResumeUpdate();
      }
    }

    /// <summary>
    /// Resources are keyed by the indirect object number only, so two keys with the same number and
    /// different generations share one slot.
    /// </summary>
    internal Resources GetResourcesFor(IChannelState key)
    {
      ThrowIfDisposed();
      return resourcesById[key.GetObjectNumber()];
    }

    internal void RemoveResources(IChannelState key)
    {
      ThrowIfDisposed();
      // Stores null instead of removing the entry. A later GetResourcesFor for this key therefore
      // yields null rather than the earlier value.
      resourcesById[key.GetObjectNumber()] = null;
    }

    /// <summary>
    /// Stores the resources, lets them update their own dictionary, and then checks the catalog
    /// entry that holds cs and keyRGB.
    /// </summary>
    internal void AssignResources(IChannelState key, Resources value)
    {
      ThrowIfDisposed();
      resourcesById[key.GetObjectNumber()] = value;
      value.UpdateResourcesOnResourceDict(key);
      INamedValueMap cs = rawDocument.GetForms().GetDictionary()[StringDecoder2.GetString(1580717382)].GetDictionary();
      IChannelState keyRGB = rawDocument.GetForms().GetDictionary()[StringDecoder2.GetString(1580717382)].GetWav();
      // If key's object number matches keyGray inside cs, or keyRGB from the outer entry, the
      // resources are marked as needing the default gray colour space. The early return only skips
      // the second comparison, because both branches set the same flag. When cs is null or lacks
      // the inner entry, neither comparison runs.
      if (cs != null && cs.ContainsKey(StringDecoder2.GetString(1580206073)))
      {
        IChannelState keyGray = cs[StringDecoder2.GetString(1580206073)].GetWav();
        if (keyGray != null && keyGray.GetObjectNumber() == key.GetObjectNumber())
        {
          value.NeedDefaultGrayCS(true);
          return;
        }
        if (keyRGB != null && keyRGB.GetObjectNumber() == key.GetObjectNumber())
          value.NeedDefaultGrayCS(true);
      }
    }

    /// <summary>
    /// Calling Dispose more than once has no effect because of isDisposed. If rawDocument was
    /// already null, only the metadata is cleared before the flag is set.
    /// </summary>
    public void Dispose()
    {
      if (isDisposed)
        return;
      documentMetadata = null;
      if (rawDocument != null)
      {
        rawDocument.Dispose();
        rawDocument = null;
        // Page handles are released after the raw document is disposed and set to null, so
        // ReleaseAll runs with no underlying document.
        Pages.ReleaseAll();
        documentActions = null;
        acroForm = null;
        outlineCollection = null;
        resourcesById = null;
        pageCollection = null;
        infoEntries = null;
        settings = null;
        hfle = null;
        objectCollection = null;
        // ObjectCache gets a fresh empty dictionary rather than null, so code that reads the cache
        // after disposal sees no entries instead of a null reference.
        ObjectCache = new Dictionary<string, ColorTypes>();
      }

      isDisposed = true;
    }

    /// <summary>
    /// The getter returns one colour only when all pages agree. It throws when there are no pages,
    /// and it throws when any page differs from the page at index 1. For example, pages colored
    /// white, white, red cause the third page to trigger the second exception.
    /// </summary>
    public Color Background
    {
      get
      {
        ThrowIfDisposed();
        if (Pages.Count == 0)
          throw new PdfException(StringDecoder2.GetString(1581157254));
        Color color = Pages[1].Background;
        foreach (Page page in Pages)
        {
          if (color != page.Background)
            throw new PdfException(StringDecoder2.GetString(1581157281));
        }

        return color;
      }
      set
      {
        // Assigns the same colour to each page in turn. With zero pages this does nothing and does
        // not throw.
        foreach (Page page in Pages)
          page.Background = value;
      }
    }

    /// <summary>
    /// Creates the GraphCloner over the catalog on first use, with deep copy on, and reuses it
    /// afterwards. The three optimization properties below all read and write this one object.
    /// </summary>
    internal GraphCloner GetOptimizationSettings()
    {
      ThrowIfDisposed();
      if (settings == null)
      {
        settings = new GraphCloner(rawDocument.GetForms());
        settings.SetDeepCopy(true);
      }
      return settings;
    }

    public void OptimizeResources()
    {
      // Runs the optimizer with OptimizationOptions.All() and discards the returned map.
      ComputeDefaultResourceMap();
    }

    public void OptimizeResources(OptimizationOptions strategy)
    {
      new ResourceOptimizer(this).Optimize(strategy);
    }

    /// <summary>
    /// Builds a new ResourceOptimizer on each call, so no optimizer state carries over between
    /// calls.
    /// </summary>
    internal Dictionary<int, int> ComputeResourceMap(OptimizationOptions options)
    {
      return new ResourceOptimizer(this).Optimize(options);
    }

    internal Dictionary<int, int> ComputeDefaultResourceMap()
    {
      return new ResourceOptimizer(this).Optimize(OptimizationOptions.All());
    }

    public bool OptimizeSize
    {
      get
      {
        return GetOptimizationSettings().IsCloneEnabled();
      }
      set
      {
        GetOptimizationSettings().SetCloneEnabled(value);
      }
    }

    public bool AllowReusePageContent
    {
      get
      {
        return GetOptimizationSettings().IsReuseEnabled();
      }
      set
      {
        GetOptimizationSettings().SetReuseEnabled(value);
      }
    }

    public bool IgnoreCorruptedObjects
    {
      get
      {
        return GetOptimizationSettings().IsFallbackOnError();
      }
      set
      {
        GetOptimizationSettings().SetFallbackOnError(value);
      }
    }

    /// <summary>
    /// Returns null for a null or empty key, a missing catalog, a missing entry, or an entry of a
    /// type not handled below. Dictionary entries come back as their entries, text-like and
    /// reference-like nodes as strings, and NumericValue4 as the result of Precision().
    /// </summary>
    public object GetCatalogValue(string key)
    {
      if (string.IsNullOrEmpty(key))
        return null;
      if (rawDocument.GetForms() == null)
        return null;
      INamedValueMap attributes = rawDocument.GetForms().GetDictionary();
      if (attributes == null || !attributes.ContainsKey(key))
        return null;
      IStreamObject obj = attributes[key];
      if (obj is DictionaryNode)
        return (obj as DictionaryNode).GetEntries();
      if (obj is EncodedText2 || obj is PathReference || obj is TextToken3 || obj is KeywordLine)
        return obj.ToString();
      if (obj is NumericValue4)
        return obj.GetSm().Precision();
      return null;
    }

    /// <summary>
    /// Does nothing when the named font is not found or has an empty family name. Otherwise each
    /// non-null host without strikeout that is a FontResource gets the found font program and
    /// family name. Hosts that are not FontResource are skipped.
    /// </summary>
    private static void ApplyNamedStyle(Document document, string fontName)
    {
      FontFile2 font = FontCatalog.GetInstance().FindFont(fontName, false, true);
      if (font == null || string.IsNullOrEmpty(font.GetFamilyName()))
        return;
      INamedValue familyName = PdfObjectFactory.CreateName(font.GetFamilyName());
      foreach (IFontHost host in DocumentAccess.CreateFormAdapter(document).GetFonts())
      {
        if (host != null && !host.HasStrikeout())
        {
          FontResource resource = host as FontResource;
          if (resource != null)
            resource.ReplaceProgram(font, familyName);
        }
      }
    }

    /// <summary>
    /// Only runs a FontUsageTracker over the collection's owner document. The page collection
    /// itself is not otherwise touched.
    /// </summary>
    private static void RebuildPageTree(PageCollection pages)
    {
      new FontUsageTracker(pages.Owner).CollectFonts();
    }

    public PageLabelCollection PageLabels
    {
      get
      {
        // Built from the catalog dictionary on first access and cached. Later changes to the
        // catalog are not picked up by the cached instance.
        if (pageLabels == null)
          pageLabels = new PageLabelCollection(rawDocument.GetForms().GetDictionary());
        return pageLabels;
      }
    }

    /// <summary>
    /// Clears the resource map and page caches, replaces ObjectCache with an empty dictionary, and
    /// for a secured document releases its pending state. No ThrowIfDisposed guard runs here.
    /// </summary>
    public void FreeMemory()
    {
      resourcesById.Clear();
      pageCollection.FreeMemory();
      ObjectCache = new Dictionary<string, ColorTypes>();
      SecuredPdfDocument securedDocument = rawDocument as SecuredPdfDocument;
      if (securedDocument != null)
        securedDocument.pendingState.Release();
    }

    internal void AddAnnotation(DraneZo.Annotations.Annotation annotation)
    {
      annotations.Add(annotation);
    }

    /// <summary>
    /// Clears the stored original of every annotation registered through AddAnnotation.
    /// </summary>
    internal void RefreshAnnotations()
    {
      foreach (DraneZo.Annotations.Annotation annotation in annotations)
        annotation.ClearOriginalAnnotation();
    }

    public void SaveXml(string file)
    {
      file = SecureStrings.ValidatePath(file);
      // Written as UTF-8 on every runtime; on .NET Framework Encoding.Default is the ANSI code page.
      XmlTextWriter writer = new XmlTextWriter(file, Encoding.UTF8);
      // The writer is closed in finally, so the file handle is released even when a page fails to
      // serialize.
      try
      {
        writer.WriteProcessingInstruction(StringDecoder2.GetString(1580712225), StringDecoder2.GetString(1581156947));
        writer.WriteStartElement(StringDecoder2.GetString(1580460022));
        writer.WriteAttributeString(StringDecoder2.GetString(1580712287), StringDecoder2.GetString(1581210390));
        // PageInfo is written only when IsInitiated() is false. Pages follow in collection order
        // inside the root element.
        if (!PageInfo.IsInitiated())
          PageInfo.Save(writer);
        foreach (Page page in Pages)
          page.SaveXml(writer);
        writer.WriteEndElement();
      }
      finally
      {
        writer.Close();
      }
    }

    /// <summary>
    /// Returns the first match in paragraph order. A paragraph with a matching id wins over any
    /// match inside it. Only TextFragment segments, by anchor name, and Table contents, through
    /// FindElementById, are searched below the top level.
    /// </summary>
    internal static object FindParagraphObject(string id, Paragraphs paragraphs)
    {
      foreach (BaseParagraph paragraph in paragraphs)
      {
        if (!(paragraph.GetId() == id))
        {
          if (paragraph is TextFragment)
          {
            foreach (TextSegment segment in ((TextFragment) paragraph).Segments)
            {
              if (segment.GetAnchorName() == id)
                return segment;
            }
          }

          if (paragraph is Table)
          {
            object paragraph1 = (paragraph as Table).FindElementById(id);
            if (paragraph1 != null)
              return paragraph1;
          }
        }
        else
          return paragraph;
      }

      return null;
    }

    /// <summary>
    /// Searches page by page. Each page's own id is checked first, then its header, footer and
    /// paragraphs. For example, if the id exists in a paragraph on page 1 and a header on page 2,
    /// the page 1 paragraph is returned because page 1 is searched completely first.
    /// </summary>
    public object GetObjectById(string id)
    {
      foreach (Page page in Pages)
      {
        if (!(page.GetId() == id))
        {
          object obj = null;
          if (page.Header != null)
            obj = page.Header.FindObjectById(id);
          if (obj != null)
            return obj;
          if (page.Footer != null)
            obj = page.Footer.FindObjectById(id);
          if (obj != null)
            return obj;
          obj = FindParagraphObject(id, page.Paragraphs);
          if (obj != null)
            return obj;
          continue;
        }

        return page;
      }

      return null;
    }

    public void BindXml(string file)
    {
      file = SecureStrings.ValidatePath(file);
      // Opens the file for reading and passes the stream to the stream overload. That overload is
      // responsible for the stream from this point.
      BindXml((Stream) File.OpenRead(file));
    }

    /// <summary>
    /// The options are always a fresh default instance; none of the checks below fill them in. The
    /// checks run from cheapest to most expensive and return true at the first hit: cross-reference
    /// table state, flagged content operators, damaged fonts, then unused stream objects whose
    /// identity entry has one specific value.
    /// </summary>
    public bool IsRepairNeeded(out RepairOptions options)
    {
      options = new RepairOptions();
      if ((rawDocument.GetForms().GetXrefTable() as XrefTable).NeedsRepair())
        return true;
      if (HasFlaggedOperators())
        return true;
      if (HasDamagedFonts())
        return true;
      foreach (KeyValuePair<int, bool> keyValuePair in GetObjectUsageMap())
      {
        if (!keyValuePair.Value)
        {
          // Uses generation 0 here, while GetObjectUsageMap looks up each number with its recorded
          // generation.
          IChannelState objectEntry = rawDocument.GetForms().GetXrefTable().Slice(keyValuePair.Key, 0);
          if (objectEntry != null)
          {
            PdfStream pdfStream = objectEntry.Resolve() as PdfStream;
            if (pdfStream != null && pdfStream.GetSession().GetIdentity().ContainsKey(StringDecoder2.GetString(1580725613)) && pdfStream.GetSession().GetIdentity()[StringDecoder2.GetString(1580725613)].GetYuv().GetValue() == StringDecoder2.GetString(1580250535))
              return true;
          }
        }
      }

      return false;
    }

    /// <summary>
    /// Every object number from 0 to the table's end that resolves is added with false.
    /// TraverseNodes then receives each object stream's region and the map by reference. Entries
    /// still false afterwards are the ones IsRepairNeeded and Repair treat as candidates for
    /// removal.
    /// </summary>
    private Dictionary<int, bool> GetObjectUsageMap()
    {
      Dictionary<int, RecordHeader6> dictionary = new Dictionary<int, RecordHeader6>();
      foreach (RecordHeader6 header in rawDocument.GetForms().GetXrefTable().GetRange())
        dictionary[header.GetSequence()] = header;
      Dictionary<int, bool> objectNumbers = new Dictionary<int, bool>();
      int generation;
      int index;
      for (index = 0; index <= rawDocument.GetForms().GetXrefTable().GetEnd(); ++index)
      {
        RecordHeader6 xrefTableEntry;
        // Numbers with no header entry are looked up with generation 0.
        if (dictionary.TryGetValue(index, out xrefTableEntry))
          generation = xrefTableEntry.GetSecondary();
        else
          generation = 0;
        IChannelState objectEntry = rawDocument.GetForms().GetXrefTable().Slice(index, generation);
        if (objectEntry != null)
          objectNumbers.Add(index, false);
      }

      foreach (IStreamSurface objectStream in rawDocument.GetAnnotations().GetParser().GetObjectStreams())
      {
        INamedValueMap region = objectStream.GetRegion();
        TraverseNodes(region, ref objectNumbers);
      }

      return objectNumbers;
    }

    /// <summary>
    /// A null options argument means default RepairOptions. Either generations are restored through
    /// ObjectReferenceResolver or the xref table is normalized; these two steps never both run.
    /// </summary>
    public void Repair(RepairOptions options = null)
    {
      if (options == null)
        options = new RepairOptions();
      if (options.RestoreIndirectObjectGenerations)
        new ObjectReferenceResolver(this).ResolveAll();
      else
        (rawDocument.GetForms().GetXrefTable() as XrefTable).Normalize();
      RemoveFlaggedOperators();
      // The usage map is built after flagged operators are removed, so streams that only those
      // operators used can now show up as unused.
      Dictionary<int, bool> objectNumbers = GetObjectUsageMap();
      foreach (KeyValuePair<int, bool> keyValuePair in objectNumbers)
      {
        if (!keyValuePair.Value)
        {
          IChannelState objectEntry = rawDocument.GetForms().GetXrefTable().Slice(keyValuePair.Key, 0);
          if (objectEntry != null)
          {
            PdfStream sourceEntry = objectEntry.Resolve() as PdfStream;
            if (sourceEntry != null && sourceEntry.GetSession().GetIdentity().ContainsKey(StringDecoder2.GetString(1580725613)) && sourceEntry.GetSession().GetIdentity()[StringDecoder2.GetString(1580725613)].GetYuv().GetValue() == StringDecoder2.GetString(1580250535))
              rawDocument.GetForms().GetXrefTable().Remove4(objectEntry);
          }
        }
      }

      // Font clamping and rectangle clamping run last, after the object table changes are done.
      ClampFontSizes();
      NormalizeAnnotationRects();
    }

    private void NormalizeAnnotationRects()
    {
      foreach (Page allPage in Pages)
      {
        foreach (DraneZo.Annotations.Annotation annotation in allPage.Annotations)
        {
          // The rectangle is read, clamped and assigned back, so the clamped coordinates go
          // through the Rect setter. This matters if the getter returns a copy.
          Rectangle rect = annotation.Rect;
          rect.ClampCoordinates();
          annotation.Rect = rect;
        }
      }
    }

    /// <summary>
    /// Uses the same test as GetDamagedFonts and writes -300 in place of any value below -310. For
    /// example, -400 becomes -300, while -305 is left alone because it was never reported as
    /// damaged.
    /// </summary>
    private void ClampFontSizes()
    {
      foreach (Page allPage in Pages)
      {
        if (allPage.Resources != null)
        {
          if (allPage.Resources.Fonts != null)
          {
            foreach (IDocumentElement font in GetDamagedFonts(allPage))
            {
              string text = font.GetRoot().ToString();
              INamedValueMap info = font.GetDictionary();
              if (info.ContainsKey(StringDecoder2.GetString(1580228977)))
              {
                int num = info.GetChild(StringDecoder2.GetString(1580228977)).GetSm().IntValue();
                if (text.Contains(StringDecoder2.GetString(1581156878)) && num < -310)
                  info.AddChild(StringDecoder2.GetString(1580228977), new NumericValue4(-300.0));
              }
            }
          }
        }
      }
    }

    /// <summary>
    /// Null pages are skipped. Returns true at the first page with at least one damaged font.
    /// </summary>
    private bool HasDamagedFonts()
    {
      foreach (Page page in Pages)
      {
        if (page == null)
          continue;
        if (page.Resources != null && page.Resources.Fonts != null && GetDamagedFonts(page).Count > 0)
          return true;
      }

      return false;
    }

    /// <summary>
    /// Returns font dictionaries, not Font objects. A font counts only when its whole resource
    /// chain is non-null, its root text contains the marker string, and the numeric entry is below
    /// -310.
    /// </summary>
    private List<IDocumentElement> GetDamagedFonts(Page page)
    {
      List<IDocumentElement> fontList = new List<IDocumentElement>();
      if (page.Resources != null)
      {
        if (page.Resources.Fonts != null)
        {
          foreach (DraneZo.Text.Font font1 in page.Resources.Fonts)
          {
            if (font1 != null && font1.GetFontResource() != null && font1.GetFontResource().GetFontDictionary() != null)
            {
              string text = font1.GetFontResource().GetFontDictionary().GetRoot().ToString();
              INamedValueMap info = font1.GetFontResource().GetFontDictionary().GetDictionary();
              if (info.ContainsKey(StringDecoder2.GetString(1580228977)))
              {
                int num = info.GetChild(StringDecoder2.GetString(1580228977)).GetSm().IntValue();
                if (text.Contains(StringDecoder2.GetString(1581156878)) && num < -310)
                  fontList.Add(font1.GetFontResource().GetFontDictionary());
              }
            }
          }
        }
      }

      return fontList;
    }

    /// <summary>
    /// A single checkedObjects map is shared across all pages, so a form used by several pages is
    /// scanned only once. Nothing is changed unless some page or form reported a flagged operator.
    /// </summary>
    private void RemoveFlaggedOperators()
    {
      Dictionary<IPageContent2, List<Operator>> checkedObjects = new Dictionary<IPageContent2, List<Operator>>();
      bool found = false;
      foreach (Page page in Pages)
      {
        if (page != null && CollectFlaggedOperators(page, checkedObjects))
          found = true;
      }
      if (!found)
        return;
      foreach (IPageContent2 key in checkedObjects.Keys)
      {
        List<Operator> operatorList = checkedObjects[key];
        if (operatorList.Count != 0)
        {
          // Removals happen while updates are suppressed. ResumeUpdate is in finally so contents
          // are not left suppressed if a removal throws.
          try
          {
            key.Contents.SuppressUpdate();
            foreach (Operator content in operatorList)
              key.Contents.Remove(content);
          }
          finally
          {
            key.Contents.ResumeUpdate();
          }
        }
      }
    }

    /// <summary>
    /// Stops at the first page that reports a flagged operator, so forms on later pages are never
    /// scanned.
    /// </summary>
    private bool HasFlaggedOperators()
    {
      Dictionary<IPageContent2, List<Operator>> checkedObjects = new Dictionary<IPageContent2, List<Operator>>();
      foreach (Page page in Pages)
      {
        if (page != null && CollectFlaggedOperators(page, checkedObjects))
          return true;
      }

      return false;
    }

    /// <summary>
    /// Results are memoized per page or form. The empty list is registered before scanning, so a
    /// form that refers back to itself returns the list as it stands rather than recursing forever.
    /// </summary>
    private bool CollectFlaggedOperators(IPageContent2 page, Dictionary<IPageContent2, List<Operator>> checkedObjects)
    {
      if (checkedObjects.ContainsKey(page))
        return checkedObjects[page].Count > 0;
      List<Operator> operatorList = new List<Operator>();
      checkedObjects[page] = operatorList;
      Stack<string> values = new Stack<string>();
      bool containsBadBTETContents = false;
      foreach (Operator content in page.Contents.GetOperators())
      {
        // A StringResource25 operator with nothing open on the stack is flagged; otherwise it
        // closes the latest StringResource24. For example, R25, R24, R25 flags only the first
        // operator. Openings left unclosed at the end are not flagged.
        if (content.GetName() == StringResources.StringResource25)
        {
          if (values.Count == 0)
            operatorList.Add(content);
          else
            values.Pop();
        }
        else if (content.GetName() == StringResources.StringResource24)
          values.Push(content.GetName());
        else if (content is DraneZo.Operators.Do)
        {
          // A Do naming a form recurses into that form. A name that is neither a form nor an image
          // is flagged for removal. Images are left alone.
          string name = ((DraneZo.Operators.Do) content).Name;
          if (page.Resources.Forms.ContainsName(name))
          {
            if (CollectFlaggedOperators(page.Resources.Forms[name], checkedObjects))
              containsBadBTETContents = true;
          }
          else if (!page.Resources.Images.ContainsName(name))
            operatorList.Add(content);
        }
      }

      // Returns true when this content has flagged operators of its own or any form it draws has
      // them. Operators inside a form are stored under the form's own key, not the caller's.
      return containsBadBTETContents || operatorList.Count > 0;
    }
  }
}
