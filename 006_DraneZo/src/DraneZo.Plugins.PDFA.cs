/*
 * Checks a document against the configured target format and optionally edits it, as a ReportSink2
 * subclass: it supplies the report codes its base class asks for, reports each violation through
 * WriteReportEntry, and changes the document only where CanModify or ShouldDeleteErrors allows.
 * Pages with more than 4095 image placements are rendered to JPEG and swapped for image-only pages
 * after all pages are scanned. On other pages, soft-masked images are redrawn over a white
 * background, or a black one on retry, and written back as JPEG. Before finalizing, selected form
 * and optional-content streams are decoded and rewritten with FlateDecode.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;
using DraneZo;
using DraneZo.Annotations;
using DraneZo.Text;
using DraneZo.Devices;
using DraneZo.Facades;
using DraneZo.Operators;
using DraneZo.Xmp;
using Color = System.Drawing.Color;
using ImageFormat = System.Drawing.Imaging.ImageFormat;

/// <summary>
/// The glyph-metric members return fixed constants; GetDescent (28) is the limit ConvertOperators
/// compares against, and GetGlyphName supplies the report code used there.
/// </summary>
internal sealed class PdfaImageConverter : ReportSink2, IMeasuredItem, IGlyphMetrics
{
    public string GetGlyphName()
    {
        return StringTable5.Lookup(-844115459);
    }
    public float GetAdvance()
    {
        return -32767;
    }
    public float GetBearing()
    {
        return 32767;
    }
    public int __n68651ce120670fabf7ee5e39()
    {
        return 65535;
    }
    public int GetDescent()
    {
        return 28;
    }
    public int GetUnitsPerEm()
    {
        return 127;
    }

    /// <summary>
    /// Inclusive range test between GetAdvance (-32767) and GetBearing (32767): for example 0 and
    /// 32767 give true, while 40000 and -40000 give false.
    /// </summary>
    public bool IsScaled(double a)
    {
        return GetAdvance() <= a && a <= GetBearing();
    }

    public int __n03c13e9f30974900228beddb()
    {
        return 8191;
    }
    public int GetMeasureHeight()
    {
        return 4095;
    }
    protected override List<string> DefaultRequiredKeys()
    {
        // Extends the base list rather than replacing it, so every key the base class requires
        // stays required and one more is added.
        List<string> list = base.DefaultRequiredKeys();
        list.Add(StringTable5.Lookup(-844164227));
        return list;
    }
    protected override List<string> DefaultReservedNames()
    {
        return new List<string>
        {
            StringTable5.Lookup(-844115584),
            StringTable5.Lookup(-844115564),
            StringTable5.Lookup(-844115560)
        };
    }

    protected override bool ShouldRunCleanup()
    {
        return false;
    }

    protected override bool RequiresUnicodeMapping()
    {
        // Unicode mapping is required only for the EmbeddedFile flavor; every other flavor returns
        // false.
        return TargetFlavor == PdfaFlavor.EmbeddedFile;
    }
    protected override string ObjectErrorCode()
    {
        return StringTable5.Lookup(-844115540);
    }
    protected override string AnnotationErrorCode()
    {
        return StringTable5.Lookup(-844115521);
    }
    protected override string ColorSpaceErrorCode()
    {
        return StringTable5.Lookup(-844115389);
    }
    protected override string AnnotationFlattenCode()
    {
        return StringTable5.Lookup(-844115369);
    }
    protected override string AttachmentErrorCode()
    {
        return StringTable5.Lookup(-844115365);
    }
    protected override string UnusedRuleCode()
    {
        return StringTable5.Lookup(-844115346);
    }
    protected override string OutputIntentErrorCode()
    {
        return StringTable5.Lookup(-844115340);
    }
    protected override string OutputProfileErrorCode()
    {
        return StringTable5.Lookup(-844115450);
    }
    protected override string ExtraFileErrorCode()
    {
        return StringTable5.Lookup(-844115448);
    }
    protected override string ExtensionSchemaErrorCode()
    {
        return StringTable5.Lookup(-844115428);
    }
    protected override string XmpValueErrorCode()
    {
        return StringTable5.Lookup(-844115424);
    }
    protected override string XmpMetadataErrorCode()
    {
        return StringTable5.Lookup(-844115405);
    }
    protected override string MetadataStructureCode()
    {
        // Uses the same lookup key as ExtensionSchemaErrorCode, so both rules report under one
        // code.
        return StringTable5.Lookup(-844115428);
    }
    protected override string ExtensionSchemaEmptyCode()
    {
        return StringTable5.Lookup(-844115257);
    }
    protected override string SpareRuleCode()
    {
        return StringTable5.Lookup(-844115253);
    }
    protected override string FontRewriteCode()
    {
        return StringTable5.Lookup(-844115233);
    }
    protected override string GlyphMapCode()
    {
        return null;
    }
    protected override string TextRunErrorCode()
    {
        return StringTable5.Lookup(-844115229);
    }
    protected override string ImageFilterErrorCode()
    {
        return StringTable5.Lookup(-844114894);
    }
    protected override string ColorRenderingErrorCode()
    {
        return StringTable5.Lookup(-844115211);
    }
    protected override string TransparencyErrorCode()
    {
        return StringTable5.Lookup(-844115321);
    }
    protected override string FontSubstitutionErrorCode()
    {
        return StringTable5.Lookup(-844115317);
    }
    protected override string FontWidthErrorCode()
    {
        return StringTable5.Lookup(-844115297);
    }
    protected override string StreamLayoutErrorCode()
    {
        return StringTable5.Lookup(-844115293);
    }
    protected override string FormFieldErrorCode()
    {
        return StringTable5.Lookup(-844115273);
    }
    protected override string FormActionErrorCode()
    {
        return StringTable5.Lookup(-844115269);
    }
    protected override string OperatorErrorCode()
    {
        return StringTable5.Lookup(-844115122);
    }
    protected override string FontOperatorErrorCode()
    {
        return StringTable5.Lookup(-844115118);
    }
    protected override string PageKeyErrorCode()
    {
        return StringTable5.Lookup(-844115098);
    }
    protected override string __n6749f620e2656b2cdc97befc()
    {
        return StringTable5.Lookup(-844115094);
    }
    protected override string GroupErrorCode()
    {
        return StringTable5.Lookup(-844115074);
    }
    protected override string RootErrorCode()
    {
        return StringTable5.Lookup(-844115198);
    }
    internal override string XObjectErrorCode()
    {
        return StringTable5.Lookup(-844115192);
    }
    protected override string ProfileErrorCode()
    {
        return StringTable5.Lookup(-844115173);
    }
    protected override string GlyphErrorCode()
    {
        return null;
    }
    protected override string MissingDestinationCode()
    {
        return StringTable5.Lookup(-844115153);
    }
    protected override string ReportLinkCode()
    {
        return StringTable5.Lookup(-844115151);
    }
    internal override string FontErrorCode()
    {
        return StringTable5.Lookup(-844115005);
    }
    protected override void ProcessPendingFiles(List<IFlowNode> exceptions)
    {
        base.ProcessPendingFiles(exceptions);
        // Base processing runs first; colour-space usage from the document adapter is then
        // reported under AttachmentErrorCode into the same exceptions list.
        ReportColorSpaceUsage(DocumentAdapter.__nb73f6d5ac0d732fa37ee57e4(), DocumentAdapter.__ncbd6926d3dff3920e619abe1().__nf37ea2d7ba805e6f70800b1f().__n13e4b4e445123b9c79dbce44(), AttachmentErrorCode(), StringTable5.Lookup(-844165156), exceptions);
    }
    protected override void ProcessFileAttachment(FileAttachmentAnnotation annotation)
    {
        // A null annotation is skipped, and the entry is removed from the file dictionary only
        // when errors are set to be deleted.
        if (annotation != null && ShouldDeleteErrors())
        {
            annotation.File.hfsl().Remove(StringTable5.Lookup(-844185627));
        }
    }
    protected override void __ndbde54862ab9ae21320a3c38(XmpMetadata metadata)
    {
        base.__ndbde54862ab9ae21320a3c38(metadata);
        // After the base writes its metadata, the conformance level derived from TargetFormat is
        // stored as an XMP extension value.
        SetXmpExtensionValue(metadata, StringTable5.Lookup(-844167382), StringTable5.Lookup(-844167363), ConverterBase3.GetConformanceLevel(TargetFormat));
    }
    protected override bool IsSchemaInUse(XmpPdfAExtensionSchema schema, string filename)
    {
        int index = schema.FindPropertyIndex(StringTable5.Lookup(-844117094));
        // A return of -1 means the schema lacks the property, so nothing is reported and the
        // schema is treated as not in use.
        if (index == -1)
        {
            return false;
        }
        WriteReportEntry(StringTable5.Lookup(-844762103), SpareRuleCode(), filename, null, StringTable5.Lookup(-844114985), true, null);
        // The report is written first and flagged as handled; the property is removed only when
        // edits are allowed, yet the method returns true either way.
        if (CanModify())
        {
            schema.Objects.RemoveAt(index);
        }
        return true;
    }

    protected override void ApplyFontPostProcessing(PathLink link)
    {
    }
    protected override void ProcessCidTextRun(FontHandler handler, int index, Destination destination, DataBlock data, CidFont cidFont, FontObject font)
    {
        // Only PDF_A_1B with usable run data and a CID font that has the nested object updates the
        // font's CID set; any other case, including every other target format, falls back to
        // EmbedFontIfNeeded under ImageFilterErrorCode.
        if (TargetFormat == PdfFormat.PDF_A_1B)
        {
            if (data != null && data.dfmf() && cidFont != null && cidFont.__n1a8e43fac88cba15b9007bcf() != null)
            {
                UpdateCidSet(font, data);
            }
            else
            {
                EmbedFontIfNeeded(handler, index, destination, ImageFilterErrorCode());
            }
        }
        else
        {
            EmbedFontIfNeeded(handler, index, destination, ImageFilterErrorCode());
        }
    }
    protected override void ClearFontCharacterSet(CffFont font)
    {
    }

    protected override bool CheckFontUsage(AnnotationItem item, string opCurrentKey, int opIdx, int pageIdx, PathLink link)
    {
        // The base check runs first and its false result short-circuits; the checks below can only
        // turn a passing item into a failing one.
        if (!base.CheckFontUsage(item, opCurrentKey, opIdx, pageIdx, link))
        {
            return false;
        }
        // Items with no nested dictionary, or no sub-dictionary inside it, pass without further
        // checks.
        if (item.__n1a8e43fac88cba15b9007bcf() == null || item.__n1a8e43fac88cba15b9007bcf().__na4691d66d74150bfa685f51d() == null)
        {
            return true;
        }
        PdfObject smask = ((INamedNodeCollection)item.__n1a8e43fac88cba15b9007bcf().__na4691d66d74150bfa685f51d())[StringTable5.Lookup(-845039016)];
        if (smask == null)
        {
            return true;
        }
        // The entry passes only when its name equals the operator's current key; any other name is
        // reported with the item's kind (CffFont or not) and its located path.
        if (smask.__n487f7410cdcd3a7db89440b4().__n66c50a9713a01a8922d97bdf() == opCurrentKey)
        {
            return true;
        }
        WriteReportEntry(StringTable5.Lookup(-844762103), FontWidthErrorCode(), opIdx.ToString(), pageIdx.ToString(), string.Format(StringTable5.Lookup(-844115067), (object)item is CffFont ? StringTable5.Lookup(-844715623) : StringTable5.Lookup(-845038711), DocumentLocator.GetDefault().__ncb3b3340363bfae39a7d0179(item)), true, null);
        // The link is rewritten only when edits are allowed, but the method returns false whether
        // or not the rewrite happened.
        if (CanModify())
        {
            new flp(link).__nc9bdedfbe482f659b242a7d6();
        }
        return false;
    }

    private void UpdateCidSet(FontObject font, DataBlock data)
    {
        // The CIDs from the run are read once and used both for the new object and for checking
        // the existing one.
        ushort[] cids = data.dfmm();
        if (font.__n1a8e43fac88cba15b9007bcf().__ndebb59f4f3941aa5238f6f52() == null)
        {
            // No existing object: the problem is reported first, and only if edits are allowed is
            // a new tmk built from the CID font and filled with the run's CIDs.
            WriteReportEntry(StringTable5.Lookup(-844762103), ImageFilterErrorCode(), null, null, string.Format(StringTable5.Lookup(-844115012), DocumentLocator.GetDefault().__ncb3b3340363bfae39a7d0179(font.ejve())), true, null);
            if (!CanModify())
            {
                return;
            }
            CidFont cidFont = font.ejve() as CidFont;
            font.__n1a8e43fac88cba15b9007bcf().__n25f68242215da65a619bf62e(new tmk(cidFont));
            font.__n1a8e43fac88cba15b9007bcf().__ndebb59f4f3941aa5238f6f52().fdbr(cids);
            return;
        }
        // An existing object whose fdbt check fails for these CIDs is reported by font name and,
        // when edits are allowed, has the CIDs written into it with fdbr.
        if (!font.__n1a8e43fac88cba15b9007bcf().__ndebb59f4f3941aa5238f6f52().fdbt(cids))
        {
            WriteReportEntry(StringTable5.Lookup(-844762103), ImageFilterErrorCode(), null, null, string.Format(StringTable5.Lookup(-844115012), font.__n4c2daf9430f5dc9c029f6472()), true, null);
            if (!CanModify())
            {
                return;
            }
            font.__n1a8e43fac88cba15b9007bcf().__ndebb59f4f3941aa5238f6f52().fdbr(cids);
        }
    }
    protected override void ProcessEmbeddedFileList(List<IFlowNode> excs)
    {
    }
    protected override bool CanValidateDocument(Document inDoc, PdfFormat? form)
    {
        return false;
    }
    protected override void __n8059b9e9f3fc6110cf5dded1(INamedNodeCollection AssociatedFilesCatalogEntry)
    {
        base.__n8059b9e9f3fc6110cf5dded1(AssociatedFilesCatalogEntry);
        // After the base handling, the static ReportSink2 overload is called with this instance so
        // its findings go to this sink.
        ReportSink2.__n8059b9e9f3fc6110cf5dded1(AssociatedFilesCatalogEntry, this);
    }

    protected override void ProcessGroupPage(Page p, int pageIdx)
    {
        // The page change and the report share ShouldDeleteErrors, so the report marks the entry
        // as handled exactly when the page was changed.
        if (ShouldDeleteErrors())
        {
            p.higo();
        }
        WriteReportEntry(StringTable5.Lookup(-844762103), UnusedRuleCode(), null, pageIdx.ToString(), string.Format(StringTable5.Lookup(-844112777), StringTable5.Lookup(-844180493)), ShouldDeleteErrors(), null);
    }

    protected override void ProcessGroupItem(int opIdx, INamedNodeCollection dr, PdfObject da)
    {
        // The code passed is the same lookup key that UnusedRuleCode returns; the entry is marked
        // handled only when the key is then removed from the dictionary.
        WriteReportEntry(StringTable5.Lookup(-844762103), StringTable5.Lookup(-844115346), opIdx.ToString(), null, string.Format(StringTable5.Lookup(-844112777), StringTable5.Lookup(-844180493)), ShouldDeleteErrors(), null);
        if (ShouldDeleteErrors())
        {
            dr.Remove(StringTable5.Lookup(-844180493));
        }
    }

    protected override bool IsProhibitedKey(string key)
    {
        return key == StringTable5.Lookup(-845016649);
    }

    protected override void ProcessXObjectDict(ResourceDescriptor gs, string resName, string resSubDictName)
    {
        // A null descriptor returns before the base call, so the base method is never given null.
        if (gs == null)
        {
            return;
        }
        base.ProcessXObjectDict(gs, resName, resSubDictName);
        if (gs.__n223a82ea61ee90081af92037() != null)
        {
            // Each of the two numeric entries must equal 1 within AreDoublesEqual's tolerance; a
            // value such as 0.5 produces a report naming that entry.
            if (!PdfUtilities.AreDoublesEqual(gs.__n223a82ea61ee90081af92037().GetPrecision(), 1))
            {
                WriteReportEntry(StringTable5.Lookup(-844762103), UnusedRuleCode(), resName, resSubDictName, string.Format(StringTable5.Lookup(-844112858), StringTable5.Lookup(-844688473)), true, null);
            }
        }
        if (gs.__nef6a60ae11952f57adda7bf8() != null)
        {
            if (!PdfUtilities.AreDoublesEqual(gs.__nef6a60ae11952f57adda7bf8().GetPrecision(), 1))
            {
                WriteReportEntry(StringTable5.Lookup(-844762103), UnusedRuleCode(), resName, resSubDictName, string.Format(StringTable5.Lookup(-844112858), StringTable5.Lookup(-845047517)), true, null);
            }
        }
        // The first name entry may take either of two allowed values and the second only one;
        // other values are reported but not changed here.
        if (gs.__n6803f7326a95bee3b6cfdde7() != null && (gs.__n6803f7326a95bee3b6cfdde7().ToString() != StringTable5.Lookup(-844731510) && gs.__n6803f7326a95bee3b6cfdde7().ToString() != StringTable5.Lookup(-844112691)))
        {
            WriteReportEntry(StringTable5.Lookup(-844762103), UnusedRuleCode(), resName, resSubDictName, StringTable5.Lookup(-844112676), true, null);
        }
        if (gs.__nabc2aa7a36b0176838318b29() != null && gs.__nabc2aa7a36b0176838318b29().ToString() != StringTable5.Lookup(-844767642))
        {
            WriteReportEntry(StringTable5.Lookup(-844762103), UnusedRuleCode(), resName, resSubDictName, StringTable5.Lookup(-844112737), true, null);
        }
        // When edits are allowed, this call runs on every descriptor that reaches this point,
        // whether or not anything above was reported.
        if (CanModify())
        {
            gs.__n9b5a9f5be7a6ec1d99b4c5ac();
        }
    }
    protected override void __n6478f87cfe105fb7abec1d14(INamedNodeCollection colorDict)
    {
        // Dictionaries without the key are left alone; otherwise the report is marked handled
        // exactly when the key is removed.
        if (!colorDict.Contains(StringTable5.Lookup(-844168896)))
        {
            return;
        }
        WriteReportEntry(StringTable5.Lookup(-844762103), ObjectErrorCode(), null, null, StringTable5.Lookup(-844112575), ShouldDeleteErrors(), null);
        if (ShouldDeleteErrors())
        {
            colorDict.Remove(StringTable5.Lookup(-844168896));
        }
    }

    protected override void OnBeforeFinalize()
    {
        base.OnBeforeFinalize();
        // The base finalization step runs before the stream rewrite, so anything it leaves in form
        // or optional-content streams is still rewritten.
        FixXObjectStreams();
    }
    protected override bool ConvertOperators(OperatorCollection operators, Resources res, Stream contents)
    {
        // The content processor's count is compared against GetDescent (28); for example 29 writes
        // one report entry, not marked as handled, under the GetGlyphName code.
        if (CreateContentProcessor(this, operators, res, contents).amcf() > GetDescent())
        {
            WriteReportEntry(StringTable5.Lookup(-844762103), GetGlyphName(), null, null, StringTable5.Lookup(-844112514), false, null);
        }
        // Always returns false, whatever the count, so the result never reports the operators as
        // converted.
        return false;
    }

    protected override void ProcessImagePlacement(string filesRootPath, string tempFilesRootPath, ImagePlacement imgPlacement, Page pg, Stream xmlStream)
    {
        base.ProcessImagePlacement(filesRootPath, tempFilesRootPath, imgPlacement, pg, xmlStream);
        // After base placement processing, the image source's entry under this key, when present,
        // goes through FixXObject, which rewrites it only if it matches that method's array
        // layout.
        if (((INamedNodeCollection)imgPlacement.Image.Source).Contains(StringTable5.Lookup(-845037446)))
        {
            FixXObject(((INamedNodeCollection)imgPlacement.Image.Source)[StringTable5.Lookup(-845037446)]);
        }
    }

    protected override void ConvertSoftMasks()
    {
        // Stencil conversion depends only on the configured soft-mask action, not on CanModify,
        // whereas highlight flattening needs edits to be allowed.
        if (ConversionOptions.ConvertSoftMaskAction == ConvertSoftMaskAction.ConvertToStencilMask)
        {
            ConvertSoftMasksToStencil();
        }
        if (CanModify())
        {
            FlattenHighlightAnnotations();
        }
    }

    protected override void FinalizeOutput()
    {
        base.FinalizeOutput();
        // Removes one key from the dictionary of every form on every page, then deletes all
        // embedded files with no condition.
        foreach (Page page in SourceDocument.Pages)
        {
            foreach (XForm form in page.Resources.Forms)
            {
                if (form.hkxn.__n60ce7a6f460d0f6727ed136b().Contains(StringTable5.Lookup(-844164286)))
                {
                    form.hkxn.__n60ce7a6f460d0f6727ed136b().Remove(StringTable5.Lookup(-844164286));
                }
            }
        }
        SourceDocument.EmbeddedFiles.Delete();
    }

    protected override void __n7aa227eb5b30fbed682ff4af(Stream xmlStream)
    {
        base.__n7aa227eb5b30fbed682ff4af(xmlStream);
        // Collects JPEG renderings keyed by page index so the page collection is not changed while
        // it is being enumerated.
        Dictionary<int, MemoryStream> imgsAboveLimit = new Dictionary<int, MemoryStream>();
        // Any exception during the scan returns at once, so no page replacement happens even for
        // renderings already collected.
        try
        {
            // Starts at 1 because DraneZo page collections are 1-based, so the key matches the
            // index used by ReplacePageWithImage.
            int i = 1;
            foreach (Page page in SourceDocument.Pages)
            {
                var abs = new ImagePlacementAbsorber();
                page.Contents.SetReadOnly(IsLowMemoryMode);
                page.Accept(abs);
                // A page with more than 4095 placements, say 5000, is rendered whole to JPEG; a
                // page with 4095 or fewer keeps its content and only has its soft-masked images
                // processed.
                if (abs.ImagePlacements.Count > 4095)
                {
                    var jDevice = new JpegDevice();
                    var jStream = new MemoryStream();
                    jDevice.Process(page, jStream);
                    imgsAboveLimit.Add(i, jStream);
                }
                else
                {
                    ProcessPageImages(page, abs.ImagePlacements, xmlStream);
                }
                i++;
                // Page memory is released after each page, whichever branch ran.
                page.FreeMemory();
            }
        }
        catch (Exception)
        {
            return;
        }

        // Replacements run only after the scan completes without an exception.
        foreach (var imgKey in imgsAboveLimit.Keys)
        {
            ReplacePageWithImage(imgKey, imgsAboveLimit[imgKey]);
        }
    }

    private void ProcessPageImages(Page tempPage, ImagePlacementCollection imagePlacements, Stream xmlStream)
    {
        List<ImageEntry> images = new List<ImageEntry>();
        System.Drawing.Bitmap bitmap;
        var origRotation = tempPage.Rotate;
        try
        {
            foreach (ImagePlacement imgPlacement in imagePlacements)
            {
                // Only images with a soft mask get an entry; if none have one, the rotation is
                // never changed and the loop below does nothing.
                if (imgPlacement.Image.HasSoftMask())
                {
                    // Rotation is cleared before rendering each soft-masked image and restored in
                    // the finally block, so rendering is not affected by the page rotation.
                    tempPage.Rotate = Rotation.None;
                    images.Add(CreateImageEntry(imgPlacement, xmlStream));
                }
            }

            foreach (ImageEntry image in images)
            {
                // The target canvas matches the decoded bitmap's size; an image whose composition
                // finds nothing is skipped and keeps its original resource.
                using (bitmap = new Bitmap(image.GetBitmap().Width, image.GetBitmap().Height))
                {
                    if (!TryComposeImage(bitmap, image))
                    {
                        continue;
                    }
                    using (MemoryStream memStream = new MemoryStream())
                    {
                        bitmap.Save(memStream, ImageFormat.Jpeg);
                        // Merge mode 1 goes with a white background and 2 with any other; the
                        // background is black only after TryComposeImage has retried.
                        var mergeMode = image.GetBackground() == Color.White ? (byte)1 : (byte)2;

                        ConverterBase3.ReplaceImageInResources(tempPage, image.GetImage(), memStream, mergeMode, true);
                    }
                }
            }
        }
        finally
        {
            // Restores the rotation and disposes every decoded bitmap even when composition or
            // replacement throws.
            tempPage.Rotate = origRotation;
            foreach (ImageEntry image in images)
            {
                image.GetBitmap()?.Dispose();
            }
        }
    }

    private void ReplacePageWithImage(int pageIndex, MemoryStream jpegStream)
    {
        // Media box and font resources are captured before the page is deleted, because the new
        // page starts empty.
        DraneZo.Rectangle origPageMedia = SourceDocument.Pages[pageIndex].Rect;
        INamedNodeCollection origPageFonts = null;
        // Fonts are carried over only when the page has a non-empty font collection; otherwise the
        // new page gets no font entry.
        if (SourceDocument.Pages[pageIndex].Resources.Fonts is null == false && SourceDocument.Pages[pageIndex].Resources.Fonts.Count > 0)
        {
            origPageFonts = SourceDocument.coreDocument.__nb73f6d5ac0d732fa37ee57e4().__n41a3832a06a753c93a51b924(pageIndex).__n21826b8fab7fbfe4f3fe3ae9().__n10233bd7c0f5e06ca6539c37().__nfdba9b1932336ea9e0d8addd();
        }
        SourceDocument.Pages.Delete(pageIndex);
        // Inserting at the deleted page's index keeps page order, and the new page then receives
        // the saved font dictionary and media box.
        Page newPage = SourceDocument.Pages.Insert(pageIndex);
        if (origPageFonts is null == false)
        {
            ((INamedNodeCollection)newPage.Resources.GetResourceHandle()).Add(StringTable5.Lookup(-844735422), (PdfObject)origPageFonts);
        }
        newPage.Rect = origPageMedia;
        // The JPEG is placed over the whole original media box, so it replaces all visible content
        // of the page.
        newPage.AddImage(jpegStream, origPageMedia, null, true);
    }

    private bool TryComposeImage(Bitmap backgroundImage, ImageEntry stampDetails)
    {
        var result = ComposeImage(backgroundImage, stampDetails);
        // When the first attempt finds nothing, the image is re-decoded from a PNG save of the
        // XImage and composed again over black instead of white.
        if (!result)
        {
            using (var memStream = new MemoryStream())
            {
                stampDetails.GetImage().Save(memStream, ImageFormat.Png);
                memStream.Seek(0, SeekOrigin.Begin);
                // The old bitmap is disposed before being replaced, so the entry always owns
                // exactly one live bitmap for the finally block in ProcessPageImages to dispose.
                stampDetails.GetBitmap().Dispose();
                // Copying into a new Bitmap detaches it from the memory stream, which GDI+
                // otherwise needs to keep open for the bitmap's lifetime.
                using (var decoded = new Bitmap(memStream))
                {
                    stampDetails.SetBitmap(new Bitmap(decoded));
                }
                stampDetails.SetBackground(Color.Black);
                result = ComposeImage(backgroundImage, stampDetails);
            }
        }

        return result;
    }

    private static ImageEntry CreateImageEntry(ImagePlacement imgPlacement, Stream xmlStream)
    {
        using (var memStream = new MemoryStream())
        {
            imgPlacement.Image.SaveEncodedImage(memStream, 300, xmlStream);
            memStream.Seek(0, SeekOrigin.Begin);

            Bitmap firstImg;
            // As in TryComposeImage, the copy lets the memory stream be disposed when this method
            // returns; the entry starts with a white background.
            using (var decoded = new Bitmap(memStream))
            {
                firstImg = new Bitmap(decoded);
            }
            var imgDetails = new ImageEntry();
            imgDetails.SetImage(imgPlacement.Image);
            imgDetails.SetBitmap(firstImg);
            imgDetails.SetBackground(Color.White);

            return imgDetails;
        }
    }

    /// <summary>
    /// Applies the soft-mask conversion to every image on every page, then resets the page's image
    /// collection so later reads see the converted images.
    /// </summary>
    private void ConvertSoftMasksToStencil()
    {
        foreach (var page in SourceDocument.Pages)
        {
            foreach (XImage image in page.Resources.Images)
            {
                ImageConverter2.ApplySoftMask(image);
            }
            page.Resources.ResetImages();
        }
    }

    private bool ComposeImage(Bitmap tempBitmap, ImageEntry imageDetails)
    {
        float width;
        float height;
        var foundDifferences = false;
        var bitmap1 = imageDetails.GetBitmap();
        // The canvas is first filled with the entry's background over the bitmap's area, so
        // transparent parts of the image show that colour.
        using (var original_graphics = Graphics.FromImage(tempBitmap))
        {
            using (var backgroundBrush = new SolidBrush(imageDetails.GetBackground()))
            {
                original_graphics.FillRectangle(backgroundBrush,
                        new System.Drawing.Rectangle(0, 0, bitmap1.Width, bitmap1.Height));
            }

            width = bitmap1.Width;
            height = bitmap1.Height;

            // The bitmap is copied pixel for pixel into a same-sized scratch bitmap before testing
            // it.
            using (Bitmap bitmap2 = new Bitmap((int)width, (int)height))
            {
                using (Graphics graphics2 = Graphics.FromImage(bitmap2))
                {
                    RectangleF rectangleF2 = new RectangleF(0, 0, (float)width, (float)height);
                    RectangleF rectangleF1 = new RectangleF(0, 0, (float)width, (float)height);

                    graphics2.DrawImage(bitmap1, rectangleF1, rectangleF2, GraphicsUnit.Pixel);

                    // If any pixel falls below the 235 threshold, the copy is drawn onto the
                    // canvas as is and the result counts as found.
                    if (DraneZo.XImage.HasPixelBelowThreshold(bitmap2, 235))
                    {
                        original_graphics.DrawImage(bitmap2, rectangleF2, rectangleF1, GraphicsUnit.Pixel);
                        foundDifferences = true; //not graying image
                    }
                    else
                    {
                        width = bitmap1.Width;
                        height = bitmap1.Height;

                        RectangleF rectangleF3 = new RectangleF(0, 0, (float)width, (float)height);
                        RectangleF rectangleF5 = new RectangleF(0, 0, (float)width, (float)height);
                        using (MemoryStream memoryStream1 = new MemoryStream())
                        {
                            // Otherwise the XImage is saved as JPEG and decoded again, recoloured
                            // by grayImage, and drawn; the result is then whatever grayImage
                            // reports.
                            imageDetails.GetImage().Save(memoryStream1, ImageFormat.Jpeg);
                            memoryStream1.Seek(0, SeekOrigin.Begin);
                            using (Bitmap bitmap3 = new Bitmap(memoryStream1))
                            {
                                var foundStamp = grayImage(bitmap3, imageDetails.GetBackground(), 235);
                                original_graphics.DrawImage(bitmap3, rectangleF3, rectangleF5, GraphicsUnit.Pixel);
                                foundDifferences = foundStamp;
                            }
                        }
                    }
                }
            }
        }

        return foundDifferences;
    }

    private static bool grayImage(Bitmap image, Color participatorBackGroundColor, byte greyShadeToConvertToWhite)
    {
        int y;
        int x;
        byte B;
        byte G;
        byte R;
        // Recolours the bitmap in place and returns true if any pixel's original RGB differs from
        // the given background colour; alpha is ignored in that comparison.
        bool flag = false;
        for (y = 0; y < image.Height; ++y)
        {
            for (x = 0; x < image.Width; ++x)
            {
                Color pixel = image.GetPixel(x, y);
                // The comparison uses the pixel before recolouring, so the result reflects the
                // input image, not the output.
                if (participatorBackGroundColor.R != pixel.R || participatorBackGroundColor.G != pixel.G || participatorBackGroundColor.B != pixel.B)
                {
                    flag = true;
                }

                // Pure black becomes white, since 255 minus 0 is 255 in each channel.
                if (pixel.B == 0 && pixel.G == 0 && pixel.R == 0)
                {
                    R = (byte)(byte.MaxValue - pixel.R);
                    G = (byte)(byte.MaxValue - pixel.G);
                    B = (byte)(byte.MaxValue - pixel.B);
                }
                else if ((int)pixel.G - 200 > 0 && (int)pixel.B - 200 > 0 && (int)pixel.R - 200 > 0)
                {
                    // All three channels must be strictly above 200: (210, 220, 230) becomes the
                    // grey shade (235 from ComposeImage), while (200, 250, 250) becomes white.
                    B = R = G = greyShadeToConvertToWhite;
                }
                else
                {
                    // Every other colour, e.g. (100, 210, 210), becomes white, leaving only pure
                    // black as white and light pixels as the grey shade.
                    R = G = B = byte.MaxValue;
                }

                // FromArgb with three channels yields an opaque colour, so any transparency in the
                // decoded image is dropped.
                image.SetPixel(x, y, Color.FromArgb(R, G, B));
            }
        }
        return flag;
    }

    private void FixXObjectStreams()
    {
        INamedNodeCollection resources;

        // Nothing is rewritten when edits are not allowed.
        if (!CanModify())
        {
            return;
        }


        foreach (var page in SourceDocument.Pages)
        {
            resources = (INamedNodeCollection)page.Resources.GetResourceHandle();
            if (!resources.Contains(StringTable5.Lookup(-845037446)))
            {
                continue;
            }
            // Each value in the page's dictionary under this key is passed to FixXObject, which
            // decides whether it matches the array layout it rewrites.
            var xforms = resources[StringTable5.Lookup(-845037446)].__n60ce7a6f460d0f6727ed136b().Values();
            foreach (var xform in xforms)
            {
                FixXObject(xform);
            }
        }
        // After the pages, the dictionary from the document adapter is checked; when it lacks the
        // key the method ends with only the page forms rewritten.
        var lrcs = DocumentAdapter.__ncbd6926d3dff3920e619abe1().__n9f70412497db3faa6148f30a();
        if (!lrcs.Contains(StringTable5.Lookup(-844112592)))
        {
            return;
        }
        var ocgs = lrcs[StringTable5.Lookup(-844112592)].__n11a3872c28fcfe6b207b95d2();
        foreach (var ocg in ocgs)
        {
            INamedNodeCollection lp = ocg.__n60ce7a6f460d0f6727ed136b();
            // Array elements without a dictionary, or whose dictionary lacks the key, are skipped.
            if (lp is not null && lp.Contains(StringTable5.Lookup(-844112436)))
            {
                ReencodeStream(lp[StringTable5.Lookup(-844112436)].__n2ac0737d8fb08834d040709b());
            }
        }
    }
    private static void FixXObject(PdfObject v)
    {
        var resources = v.__n11a3872c28fcfe6b207b95d2();
        // Needs an array of at least two items whose first item is a specific name; anything else
        // is left unchanged.
        if (resources is null || resources.Count() <= 1)
        {
            return;
        }
        if (resources.Snapshot()[0].__n487f7410cdcd3a7db89440b4().ToString() != StringTable5.Lookup(-844112412))
        {
            return;
        }
        // The second item's stream is the one rewritten.
        Appearance data = resources.Snapshot()[1].__n2ac0737d8fb08834d040709b();
        ReencodeStream(data);
    }
    private static void ReencodeStream(Appearance resourceData)
    {
        INumericValue filter;
        var outputStreamm = new MemoryStream();
        try
        {
            var inStream = resourceData.__nb86fcbca087e7fd5a0207988().__n17cef8989d57d11ddcf4d48c();
            // The stream is passed through abgk.gzkh into a memory buffer, then stored back with a
            // FlateDecode filter.
            abgk.gzkh(inStream, outputStreamm);
            resourceData.__nb86fcbca087e7fd5a0207988().__n4be72720cc09fd5fa2d1daba(ArrayFactory.Create(FilterKind.FlateDecode), resourceData, outputStreamm);
        }
        catch (ArgumentException)
        {
            // On ArgumentException the buffer is closed and the stream keeps its original content.
            outputStreamm.Close();
        }
        catch (InvalidFormatError)
        {
            outputStreamm.Close();
            // On InvalidFormatError the integer under this key decides the outcome: 3 and 4 each
            // load a different embedded resource as the new FlateDecode content.
            filter = (((INamedNodeCollection)resourceData).Contains(StringTable5.Lookup(-844883899)) ? ((INamedNodeCollection)resourceData)[StringTable5.Lookup(-844883899)].__n7cd3014c58b48086f2484ecf() : null);
            if (filter is not null)
            {
                switch (filter.GetInt())
                {
                    case 3:
                        using (var errEffectImg = ConverterBase3.LoadEmbeddedResource(StringTable5.Lookup(-844112395)))
                        {
                            resourceData.__nb86fcbca087e7fd5a0207988().__n4be72720cc09fd5fa2d1daba(ArrayFactory.Create(FilterKind.FlateDecode), resourceData, new MemoryStream(PdfUtilities.ReadAllBytesFromStart(errEffectImg)));
                        }
                        break;
                    case 4:
                        using (var errEffectImg = ConverterBase3.LoadEmbeddedResource(StringTable5.Lookup(-844112494)))
                            resourceData.__nb86fcbca087e7fd5a0207988().__n4be72720cc09fd5fa2d1daba(ArrayFactory.Create(FilterKind.FlateDecode), resourceData, new MemoryStream(PdfUtilities.ReadAllBytesFromStart(errEffectImg)));
                        break;
                    default:
                        // Any other value, or a missing entry, rethrows the original
                        // InvalidFormatError to the caller.
                        throw;
                }
            }
            else
            {
                throw;
            }
        }
    }

    /// <summary>
    /// Holds one soft-masked image during composition: the XImage to replace, its decoded bitmap,
    /// and the background colour to compose it over.
    /// </summary>
    private sealed class ImageEntry
    {
        private XImage image;
        private Bitmap bitmap;
        private Color background;

        public XImage GetImage()
        {
            return image;
        }

        public void SetImage(XImage aimage)
        {
            image = aimage;
        }

        public Bitmap GetBitmap()
        {
            return bitmap;
        }

        public void SetBitmap(Bitmap a_bitmap)
        {
            bitmap = a_bitmap;
        }
        public Color GetBackground()
        {
            return background;
        }
        public void SetBackground(Color bitmapColor)
        {
            background = bitmapColor;
        }
    }
}
