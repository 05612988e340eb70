/*
 * Checks a loaded PDF against PDF/A rules and, where allowed, repairs it, by overriding the hooks
 * of DiagnosticContext2. Most overrides only return fixed rule, key or label strings from
 * StringDecoder2.GetString. The check overrides write report entries through WriteReportEntry and
 * change the document only when CanModify or ShouldDeleteInvalid allows it. The conversion
 * overrides rewrite embedded ICC profiles, strip embedded files and group entries, and replace
 * transparent images with flattened JPEG copies. Pages with more than 4095 image placements are
 * rendered to a JPEG and swapped for a single-image page. All of them share the inherited
 * SourceDocument, Catalog, TargetFormat and conformance state.
 */
using System;
using System.IO;
using System.Text;
using System.Collections.Generic;
using System.Drawing;
using DraneZo;
using DraneZo.Annotations;
using DraneZo.Devices;
using Color = System.Drawing.Color;
using Graphics = System.Drawing.Graphics;
using ImageFormat = System.Drawing.Imaging.ImageFormat;
using Rectangle = DraneZo.Rectangle;

/// <summary>
/// Also serves as its own IRange and IFontDescriptor, so every member of those interfaces returns a
/// constant rather than reading document data.
/// </summary>
internal sealed class PdfComplianceFixer : DiagnosticContext2, IRange, IFontDescriptor
{
    public string FamilyName()
    {
        // ProcessContents uses this string as the rule name when it reports content that is nested
        // too deeply.
        return StringDecoder2.GetString(1581144442);
    }

    /// <summary>
    /// Lower bound for IsInRange; together with Descent() it gives the inclusive range -32767 to
    /// 32767.
    /// </summary>
    public float MinimumValue()
    {
        return -32_767;
    }

    public float Descent()
    {
        // Used by IsInRange as the upper bound, not as a font metric.
        return 32_767;
    }

    public int Weight()
    {
        return 65_535;
    }

    public int Stretch()
    {
        // ProcessContents compares the content nesting depth against this value, so depth 29 is
        // reported and depth 28 is not.
        return 28;
    }

    public int Style()
    {
        return 127;
    }

    public bool IsInRange(double value)
    {
        // Both bounds are inclusive: 32767 and -32767 pass, while 32767.5 and -32768 fail.
        return MinimumValue() <= value && value <= Descent();
    }

    public int GetStart()
    {
        return 8191;
    }

    public int GetEnd()
    {
        return 4095;
    }

    /// <summary>
    /// Adds one rule to the list the base returns rather than to a copy, so the extra rule sits
    /// after all base rules.
    /// </summary>
    protected override List<string> GetExtraRules()
    {
        var rules = base.GetExtraRules();
        rules.Add(StringDecoder2.GetString(1581160553));
        return rules;
    }

    protected override List<string> GetDefaultRules()
    {
        // A new list is built on each call, so callers may change it without affecting later
        // calls.
        return new List<string>
        {
            StringDecoder2.GetString(1581144329),
            StringDecoder2.GetString(1581144349),
            StringDecoder2.GetString(1581144337)
        };
    }

    protected override bool IsOptional()
    {
        return false;
    }

    protected override bool SupportsEmbeddedFiles()
    {
        // Embedded files are accepted only for conformance level A; any other level reports them
        // as unsupported.
        return conformance == PdfaConformance.A;
    }

    protected override string OutputIntentName()
    {
        return StringDecoder2.GetString(1581144357);
    }

    protected override string MetadataRootName()
    {
        return StringDecoder2.GetString(1581144376);
    }

    protected override string XmpPacketName()
    {
        return StringDecoder2.GetString(1581144524);
    }

    protected override string InfoDictionaryName()
    {
        return StringDecoder2.GetString(1581144512);
    }

    protected override string FileRelationshipLabel()
    {
        return StringDecoder2.GetString(1581144532);
    }

    protected override string TransparencyRuleName()
    {
        return StringDecoder2.GetString(1581144555);
    }

    protected override string CatalogKeyName()
    {
        return StringDecoder2.GetString(1581144573);
    }

    protected override string TrailerKeyName()
    {
        return StringDecoder2.GetString(1581144563);
    }

    protected override string EmbeddedFilesKeyName()
    {
        return StringDecoder2.GetString(1581144449);
    }

    protected override string NoLanguageTag()
    {
        return StringDecoder2.GetString(1581144469);
    }

    protected override string ColorSpaceName()
    {
        return StringDecoder2.GetString(1581144489);
    }

    protected override string ExtGStateName()
    {
        return StringDecoder2.GetString(1581144508);
    }

    protected override string GraphicsStateName()
    {
        return StringDecoder2.GetString(1581144469);
    }

    protected override string FontDictionaryName()
    {
        return StringDecoder2.GetString(1581144496);
    }

    protected override string PageTreeName()
    {
        return StringDecoder2.GetString(1581144132);
    }

    protected override string ResourcesName()
    {
        return StringDecoder2.GetString(1581144152);
    }

    protected override string AlternateRuleName()
    {
        // No alternate rule name applies, so this returns null.
        return default;
    }

    protected override string ActionName()
    {
        return StringDecoder2.GetString(1581144172);
    }

    protected override string OpenActionName()
    {
        return StringDecoder2.GetString(1581142269);
    }

    protected override string PagesName()
    {
        return StringDecoder2.GetString(1581144162);
    }

    protected override string StructTreeName()
    {
        return StringDecoder2.GetString(1581144176);
    }

    protected override string MarkInfoName()
    {
        return StringDecoder2.GetString(1581144068);
    }

    protected override string FontRuleName()
    {
        return StringDecoder2.GetString(1581144088);
    }

    protected override string ViewerPreferencesName()
    {
        return StringDecoder2.GetString(1581144108);
    }

    protected override string RoleMapName()
    {
        return StringDecoder2.GetString(1581144096);
    }

    protected override string AuxiliaryRuleName()
    {
        return StringDecoder2.GetString(1581144116);
    }

    protected override string NameTreeName()
    {
        return StringDecoder2.GetString(1581144267);
    }

    protected override string NumberTreeName()
    {
        return StringDecoder2.GetString(1581144287);
    }

    protected override string OutlineName()
    {
        return StringDecoder2.GetString(1581144275);
    }

    protected override string PageLabelsName()
    {
        return StringDecoder2.GetString(1581144295);
    }

    protected override string AcroFormName()
    {
        return StringDecoder2.GetString(1581144315);
    }

    protected override string SignatureFieldName()
    {
        return StringDecoder2.GetString(1581144207);
    }

    internal override string NeedsAppearanceName()
    {
        return StringDecoder2.GetString(1581144193);
    }

    protected override string PermissionsName()
    {
        return StringDecoder2.GetString(1581144212);
    }

    protected override string EncryptionName()
    {
        // Returns null, so no encryption rule name is supplied.
        return default;
    }

    protected override string PrimaryKeyName()
    {
        return StringDecoder2.GetString(1581144232);
    }

    protected override string SecondaryKeyName()
    {
        return StringDecoder2.GetString(1581144254);
    }

    internal override string ProfileName()
    {
        return StringDecoder2.GetString(1581144908);
    }

    protected override void CollectMarkedContent(List<IChannelState>
                                                     states)
    {
        // Runs the base collection first, then adds marked-content states taken from the catalog
        // root and the document info value under the file-relationship label.
        base.CollectMarkedContent(states);
        ProcessMarkedContent(Catalog.GetRoot(), Catalog.GetDocument().GetInfo().GetValue(), FileRelationshipLabel(),
                             StringDecoder2.GetString(1581159624), states);
    }

    protected override void ProcessFileAttachment(FileAttachmentAnnotation annotation)
    {
        // A null annotation is skipped. The entry is removed from the attached file's dictionary
        // only when invalid content may be deleted.
        if (annotation != null && ShouldDeleteInvalid())
        {
            annotation.File.GetEngineDictionary().RemoveChild(StringDecoder2.GetString(1581204485));
        }
    }

    protected override void AddConformanceMetadata(XmpDictionary
                                                       metadata)
    {
        // After the base metadata is written, the XMP property is set to the conformance name
        // derived from TargetFormat.
        base.AddConformanceMetadata(metadata);
        EnsureXmpProperty(metadata, StringDecoder2.GetString(1581158342), StringDecoder2.GetString(1581158357),
                          PdfConverter2.GetConformanceName(TargetFormat));
    }

    protected override bool RemoveXmpExtension(XmpPdfAExtensionSchema schema, string
                                                   location)
    {
        // FindIndex returns -1 when the schema holds no matching entry, and nothing is reported in
        // that case.
        var index = schema.FindIndex(StringDecoder2.GetString(1581142101));
        if (index == -1)
        {
            return false;
        }

        // The entry is reported before the modify check, so in report-only mode the method still
        // returns true while the schema stays unchanged.
        WriteReportEntry(StringDecoder2.GetString(1580487510), PageTreeName(), location, default(string),
                         StringDecoder2.GetString(1581144896), true, default(string));
        if (CanModify())
        {
            schema.Objects.RemoveAt(index);
        }

        return true;
    }

    /// <summary>
    /// Ignored page objects need no handling here, so the base hook is overridden with an empty
    /// body.
    /// </summary>
    protected override void OnPageObjectIgnored(SignatureSlot slot)
    {
    }

    protected override void ProcessContentOperator(TextCollector2 collector, int index, EntryCache cache,
                                                   ScriptSession session, FontFile fontFile,
                                                   PdfFontWrapper font)
    {
        // Only PDF/A-1b takes the glyph branch. Every other target format, and PDF/A-1b without a
        // locked session or font data, goes to ProcessOutlineDestination under the open-action
        // name.
        if (TargetFormat == PdfFormat.PDF_A_1B)
        {
            if (session != null && session.IsLocked() && fontFile != null && fontFile.GetFontData() != null)
            {
                UpdateUsedGlyphs(font, session);
                return;
            }

            ProcessOutlineDestination(collector, index, cache, OpenActionName());
            return;
        }

        ProcessOutlineDestination(collector, index, cache, OpenActionName());
    }

    protected override void OnAnnotationIgnored(TextMeasurer7 measurer)
    {
    }

    protected override bool CheckFontResource(FontResource font, string name, int pageNumber, int objectNumber,
                                              SignatureSlot slot)
    {
        // The base rules run first, and a failure there is passed on without the descriptor check.
        if (!base.CheckFontResource(font, name, pageNumber, objectNumber, slot))
        {
            return false;
        }

        // A font with no font data or no descriptor dictionary passes, as does a descriptor
        // without the looked-up entry.
        if (font.GetFontData() == null || font.GetFontData().GetDescriptorObject() == null)
        {
            return true;
        }

        var entry = ((INamedValueMap) font.GetFontData().GetDescriptorObject())[StringDecoder2.GetString(1580230355)];
        if (entry == null)
        {
            return true;
        }

        // The descriptor entry's text must match the resource name exactly; any difference falls
        // through to the report below.
        if (entry.GetYuv().GetText() == name)
        {
            return true;
        }

        // The message names the font kind, which depends on whether the font is a TextMeasurer7,
        // and gives the description of the font object from the default settings.
        WriteReportEntry(StringDecoder2.GetString(1580487510), FontRuleName(), pageNumber.ToString(),
                         objectNumber.ToString(),
                         string.Format(StringDecoder2.GetString(1581144946),
                                       font is TextMeasurer7
                                           ? StringDecoder2.GetString(1580665695)
                                           : StringDecoder2.GetString(1580228608),
                                       DocumentAccess.GetDefaultSettings().DescribeObject(font)), true,
                         default(string));
        if (CanModify())
        {
            // The fix resets the signature slot through ApplyChangesCommand. The method returns
            // false either way, so the font counts as failing even after it is changed.
            new ApplyChangesCommand(slot).Reset();
        }

        return false;
    }

    /// <summary>
    /// Makes sure the font's glyph-id collection covers every glyph in the session mapping. A
    /// missing collection is created from the wrapped FontFile and filled; an existing one that
    /// lacks glyphs is extended with the whole mapping. Both cases are reported even when CanModify
    /// is false, and the font is changed only when it is true.
    /// </summary>
    private void UpdateUsedGlyphs(PdfFontWrapper font, ScriptSession session)
    {
        var glyphs = session.GetMapping();
        if (font.GetFontData().GetGlyphIds() == null)
        {
            WriteReportEntry(StringDecoder2.GetString(1580487510), OpenActionName(), default(string),
                             default(string),
                             string.Format(StringDecoder2.GetString(1581144885),
                                           DocumentAccess.GetDefaultSettings()
                                                         .DescribeObject(font.GetWrappedTarget())), true,
                             default(string));
            if (!CanModify())
            {
                return;
            }

            // The collection is built from the wrapped target cast to FontFile; the as-cast yields
            // null when the target is some other type.
            var fontFile = font.GetWrappedTarget() as FontFile;
            font.GetFontData().SetGlyphIds(new GlyphIdCollection(fontFile));
            font.GetFontData().GetGlyphIds().AddGlyphs(glyphs);
            return;
        }

        // An existing collection that already holds every mapped glyph needs no report and no
        // change.
        if (!font.GetFontData().GetGlyphIds().ContainsAllGlyphs(glyphs))
        {
            WriteReportEntry(StringDecoder2.GetString(1580487510), OpenActionName(), default(string),
                             default(string),
                             string.Format(StringDecoder2.GetString(1581144885), font.GetFontName()), true,
                             default(string));
            if (!CanModify())
            {
                return;
            }

            font.GetFontData().GetGlyphIds().AddGlyphs(glyphs);
        }
    }

    protected override void CollectOptionalContent(List<IChannelState>
                                                       states)
    {
    }

    protected override bool IsCompliantFormat(Document document, PdfFormat?
                                                  format)
    {
        // Whatever document and format are passed, none is treated as already compliant.
        return false;
    }

    protected override void AddHandlers(INamedValueMap
                                            map)
    {
        // Registers the base handlers first, then the static DiagnosticContext2.AddHandlers
        // registers this instance's handlers into the same map.
        base.AddHandlers(map);
        DiagnosticContext2.AddHandlers(map, this);
    }

    protected override void CheckPageContent(Page page, int
                                                 pageNumber)
    {
        // The page group is removed before the report entry is written. The entry's fixed flag is
        // ShouldDeleteInvalid(), so the report matches what was done.
        if (ShouldDeleteInvalid())
        {
            page.RemoveGroup();
        }

        WriteReportEntry(StringDecoder2.GetString(1580487510), TransparencyRuleName(), default(string),
                         pageNumber.ToString(),
                         string.Format(StringDecoder2.GetString(1581145056), StringDecoder2.GetString(1581210437)),
                         ShouldDeleteInvalid(), default(string));
    }

    protected override void CheckResourceEntry(int
                                                   objectNumber, INamedValueMap map, IStreamObject value)
    {
        // Reports on the object number, then removes the entry that the message names from the map
        // when deletion is allowed.
        WriteReportEntry(StringDecoder2.GetString(1580487510), StringDecoder2.GetString(1581144555),
                         objectNumber.ToString(), default(string),
                         string.Format(StringDecoder2.GetString(1581145056), StringDecoder2.GetString(1581210437)),
                         ShouldDeleteInvalid(), default(string));
        if (ShouldDeleteInvalid())
        {
            map.RemoveChild(StringDecoder2.GetString(1581210437));
        }
    }

    protected override bool IsPdfaFlavorKey(string
                                                key)
    {
        // Only one exact key string counts as the flavor key; the comparison is ordinal and
        // case-sensitive.
        return key == StringDecoder2.GetString(1580449318);
    }

    protected override void CheckColorSpaces(IPropertyBag
                                                 state, string page, string objectId)
    {
        // A null state is skipped before the base checks run.
        if (state == null)
        {
            return;
        }

        base.CheckColorSpaces(state, page, objectId);

        if (state.GetPrimaryNode() != null)
        {
            // A primary-node precision that is not 1 within the helper's epsilon is reported; a
            // secondary node is checked the same way below.
            if (!CommonHelpers.IsWithinEpsilon(state.GetPrimaryNode().Precision(), 1d))
            {
                WriteReportEntry(StringDecoder2.GetString(1580487510), TransparencyRuleName(), page, objectId,
                                 string.Format(StringDecoder2.GetString(1581144979),
                                               StringDecoder2.GetString(1580644808)), true,
                                 default(string));
            }
        }

        if (state.GetSecondaryNode() != null &&
            !CommonHelpers.IsWithinEpsilon(state.GetSecondaryNode().Precision(), 1d))
        {
            WriteReportEntry(StringDecoder2.GetString(1580487510), TransparencyRuleName(), page, objectId,
                             string.Format(StringDecoder2.GetString(1581144979), StringDecoder2.GetString(1580205998)),
                             true,
                             default(string));
        }

        // The tertiary node passes only when its text equals one of two allowed strings, and the
        // quaternary node only when it equals one string.
        if (state.GetTertiaryNode() != null && state.GetTertiaryNode().ToString() !=
            StringDecoder2.GetString(1580714667) &&
            state.GetTertiaryNode().ToString() !=
            StringDecoder2.GetString(1581144650))
        {
            WriteReportEntry(StringDecoder2.GetString(1580487510), TransparencyRuleName(), page, objectId,
                             StringDecoder2.GetString(1581144661), true, default(string));
        }

        if (state.GetQuaternaryNode() != null && state.GetQuaternaryNode().ToString() !=
            StringDecoder2.GetString(1580497591))
        {
            WriteReportEntry(StringDecoder2.GetString(1580487510), TransparencyRuleName(), page, objectId,
                             StringDecoder2.GetString(1581144600), true, default(string));
        }

        if (CanModify())
        {
            // Whenever modification is allowed, the state is reset, whether or not any entry above
            // was reported.
            state.Reset();
        }
    }

    protected override void CheckDocumentLanguage(INamedValueMap catalog)
    {
        // Catalogs without the checked key are left alone and not reported.
        if (!catalog.ContainsKey(StringDecoder2.GetString(1581156712)))
        {
            return;
        }

        WriteReportEntry(StringDecoder2.GetString(1580487510), OutputIntentName(), default(string), default(string),
                         StringDecoder2.GetString(1581144782), ShouldDeleteInvalid(), default(string));
        if (ShouldDeleteInvalid())
        {
            catalog.RemoveChild(StringDecoder2.GetString(1581156712));
        }
    }

    protected override void ConvertBody()
    {
        // ICC profiles are rewritten after the base body conversion, so they also cover color
        // spaces the base step left in place.
        base.ConvertBody();
        RewriteIccProfiles();
    }

    protected override bool ProcessContents(OperatorCollection operators, Resources resources, Stream
                                                stream)
    {
        // Only the nesting depth is checked here. The report is written with fixed=false, and the
        // method returns false every time.
        if (AnalyzeContents(this, operators, resources, stream).GetMaxNestingDepth() > Stretch())
        {
            WriteReportEntry(StringDecoder2.GetString(1580487510), FamilyName(), default(string), default(string),
                             StringDecoder2.GetString(1581144827), false, default(string));
        }

        return false;
    }

    protected override void ConvertImagePlacement(string pageText, string objectText, ImagePlacement placement,
                                                  Page page,
                                                  Stream stream)
    {
        base.ConvertImagePlacement(pageText, objectText, placement, page, stream);
        // When the image dictionary has the color-space key, that entry is rewritten as an
        // ICC-based color space, using the same key that RewriteIccProfiles looks up in page
        // resources.
        if (((INamedValueMap) placement.Image.EngineObject).ContainsKey(StringDecoder2.GetString(1580231921)))
        {
            RewriteIccBasedColorSpace(((INamedValueMap) placement.Image.EngineObject)[StringDecoder2.GetString(1580231921)]);
        }
    }

    protected override void ConvertSoftMasks()
    {
        // Alpha masks are applied only when the options ask for stencil masks, while highlight
        // annotations are flattened whenever modification is allowed, whatever the option is.
        if (ConversionOptions.ConvertSoftMaskAction ==
            ConvertSoftMaskAction.ConvertToStencilMask)
        {
            ApplyAlphaMasks();
        }

        if (CanModify())
        {
            FlattenHighlightAnnotations();
        }
    }

    protected override void RemoveEmbeddedFiles()
    {
        base.RemoveEmbeddedFiles();
        // After the base removal, the keyed entry is also stripped from each form XObject in every
        // page's resources, and then the document's embedded-file collection is deleted.
        foreach (var page in SourceDocument.Pages)
        {
            foreach (var form in page.Resources.Forms)
            {
                if (form.EngineObject.GetDictionary().ContainsKey(StringDecoder2.GetString(1581160866)))
                {
                    form.EngineObject.GetDictionary().RemoveChild(StringDecoder2.GetString(1581160866));
                }
            }
        }

        SourceDocument.EmbeddedFiles.Delete();
    }

    /// <summary>
    /// Works in two passes: it first walks all pages and only records the pages to rasterize, then
    /// replaces them after the walk. Replacing pages during the walk would change the collection
    /// being walked.
    /// </summary>
    protected override void RasterizeImageHeavyPages(Stream
                                                         stream)
    {
        base.RasterizeImageHeavyPages(stream);
        // Maps page numbers to their rendered JPEG streams; numbering starts at 1 and goes up once
        // per page visited.
        var renderedPages = new Dictionary<int, MemoryStream>();
        var pageNumber    = 1;
        try
        {
            foreach (var page in SourceDocument.Pages)
            {
                var absorber = new ImagePlacementAbsorber();
                // Contents are normalized before the absorber visits the page, so the placement
                // count comes from the normalized content.
                page.Contents.NormalizeContents(LowMemoryMode);
                page.Accept(absorber);
                // A page with 4096 or more placements is rendered whole to JPEG, while a page with
                // fewer has only its transparent images replaced.
                if (absorber.ImagePlacements.Count > 4095)
                {
                    var device = new JpegDevice();
                    var image  = new MemoryStream();
                    device.Process(page, image);
                    renderedPages.Add(pageNumber, image);
                }
                else
                {
                    ReplaceTransparentImages(page, absorber.ImagePlacements, stream);
                }

                pageNumber++;
                // Each page's memory is released once the page is processed, so the pages are not
                // all held at once.
                page.FreeMemory();
            }
        }
        catch (Exception)
        {
            // Any exception ends the method before the replacement pass, so pages rendered before
            // the failure are not replaced either.
            return;
        }

        foreach (var entry in renderedPages)
        {
            ReplacePageWithImage(entry.Key, entry.Value);
        }
    }

    /// <summary>
    /// Renders every transparent placement on the page and puts a flattened JPEG composite in its
    /// place in the page resources. The page rotation and all processed bitmaps are restored or
    /// disposed in the finally block, even when rendering or composing throws.
    /// </summary>
    private void ReplaceTransparentImages(Page page, ImagePlacementCollection placements, Stream stream)
    {
        var states   = new List<ImageState>();
        var rotation = page.Rotate;
        try
        {
            foreach (var placement in placements)
            {
                if (placement.Image.HasTransparency())
                {
                    // Rotation is cleared before each transparent image is rendered, so the
                    // rendering does not include the page rotation; the original value is put back
                    // in the finally block.
                    page.Rotate = Rotation.None;
                    states.Add(RenderPlacement(placement, stream));
                }
            }

            foreach (var state in states)
            {
                // The target bitmap takes the size of the processed bitmap that existed before
                // ComposeImage, which may replace that bitmap with a new one.
                using (var bitmap = new Bitmap(state.GetProcessedBitmap().Width, state.GetProcessedBitmap().Height))
                {
                    if (!ComposeImage(bitmap, state))
                    {
                        // A placement that cannot be composed on either background keeps its
                        // original image.
                        continue;
                    }

                    using (var jpeg = new MemoryStream())
                    {
                        bitmap.Save(jpeg, ImageFormat.Jpeg);
                        // The mask kind follows the background that was finally used: white gives
                        // 1, and the black fallback from ComposeImage gives 2.
                        var maskKind = state.GetBackgroundColor() == Color.White ? (byte) 1 : (byte) 2;
                        PdfConverter2.ReplaceImageInResources(page, state.GetOriginalImage(), jpeg, maskKind, true);
                    }
                }
            }
        }
        finally
        {
            page.Rotate = rotation;
            foreach (var state in states)
            {
                // Null-conditional because ComposeImage disposes a processed bitmap before it sets
                // the new one.
                state.GetProcessedBitmap()?.Dispose();
            }
        }
    }

    /// <summary>
    /// Swaps the page for a new page holding only the rendered image, with the same rectangle and
    /// the old font resources.
    /// </summary>
    private void ReplacePageWithImage(int pageNumber, MemoryStream image)
    {
        var            rect  = SourceDocument.Pages[pageNumber].Rect;
        // Fonts are carried over only when the old page has a non-empty font collection; they are
        // read from the raw document before the page is deleted.
        INamedValueMap fonts = null;
        if (SourceDocument.Pages[pageNumber].Resources.Fonts != null)
        {
            if (SourceDocument.Pages[pageNumber].Resources.Fonts.Count > 0)
            {
                fonts = SourceDocument.rawDocument.GetRoot().GetPage(pageNumber).GetResources().GetFonts()
                                      .GetEntries();
            }
        }

        // The new page is inserted at the same number, so the page order stays the same.
        SourceDocument.Pages.Delete(pageNumber);
        var newPage = SourceDocument.Pages.Insert(pageNumber);
        if (fonts != null)
        {
            ((INamedValueMap) newPage.Resources.GetEngineDictionary())
                .SetChild(StringDecoder2.GetString(1580727635), (IStreamObject) fonts);
        }

        // The rectangle is set before the image is added, and the image is then placed to fill
        // that rectangle.
        newPage.Rect = rect;
        newPage.AddImage(image, rect, (Rectangle) null, true);
    }

    /// <summary>
    /// Tries to draw the rendered image on its current white background first. If that fails, the
    /// original image is saved as PNG and decoded into a fresh processed bitmap, the background
    /// becomes black, and the drawing is tried once more.
    /// </summary>
    private bool ComposeImage(Bitmap target, ImageState state)
    {
        var composed = DrawOnBackground(target, state);
        if (!composed)
        {
            using (var png = new MemoryStream())
            {
                state.GetOriginalImage().Save(png, ImageFormat.Png);
                png.Seek(0L, SeekOrigin.Begin);
                // The old processed bitmap is disposed here, because the setter below replaces it
                // and nothing else would release it.
                state.GetProcessedBitmap().Dispose();
                using (var decoded = new Bitmap(png))
                {
                    // The decoded image is copied into a separate Bitmap so that the stored bitmap
                    // does not depend on the PNG stream, which is closed when the using block
                    // ends; a GDI+ Bitmap built from a stream needs that stream to stay open.
                    state.SetProcessedBitmap(new Bitmap(decoded));
                }
                state.SetBackgroundColor(Color.Black);
                composed = DrawOnBackground(target, state);
            }
        }

        return composed;
    }

    /// <summary>
    /// Renders the placement's image into memory with 300 and the given stream, and wraps it in an
    /// ImageState with a white background for ComposeImage.
    /// </summary>
    private static ImageState RenderPlacement(ImagePlacement placement, Stream stream)
    {
        using (var rendered = new MemoryStream())
        {
            placement.Image.SaveRendered(rendered, 300, stream);
            rendered.Seek(0L, SeekOrigin.Begin);
            Bitmap bitmap;
            // Copied for the same reason as in ComposeImage: the rendered stream is closed when
            // the method returns.
            using (var decoded = new Bitmap(rendered))
            {
                bitmap = new Bitmap(decoded);
            }
            var state  = new ImageState();
            state.SetOriginalImage(placement.Image);
            state.SetProcessedBitmap(bitmap);
            state.SetBackgroundColor(Color.White);
            return state;
        }
    }

    private void ApplyAlphaMasks()
    {
        foreach (var page in SourceDocument.Pages)
        {
            foreach (var image in page.Resources.Images)
            {
                // Every image in every page's resources gets the alpha mask. The resources are
                // refreshed once per page, after that page's images are done.
                ImageEncoder.ApplyAlphaMask(image);
            }

            page.Resources.Refresh();
        }
    }

    /// <summary>
    /// Fills the target with the background color, then draws the processed bitmap when
    /// XImage.IsAboveThreshold accepts a copy of it at 235. Otherwise the original image is decoded
    /// from JPEG, its pixels are normalized and it is drawn anyway; in that case the result only
    /// says whether any pixel differed from the background.
    /// </summary>
    private bool DrawOnBackground(Bitmap target, ImageState state)
    {
        var drawn  = false;
        var source = state.GetProcessedBitmap();
        using (var graphics = Graphics.FromImage(target))
        {
            using (var brush = new SolidBrush(state.GetBackgroundColor()))
            {
                // The fill uses the source size, which matches the target size set up by
                // ReplaceTransparentImages.
                graphics.FillRectangle(brush,
                                       new System.Drawing.Rectangle(0, 0, source.Width, source.Height));
            }
            float width  = source.Width;
            float height = source.Height;
            using (var copy = new Bitmap((int) width, (int) height))
            {
                using (var copyGraphics = Graphics.FromImage(copy))
                {
                    var sourceRect = new RectangleF(0f, 0f, width, height);
                    var targetRect = new RectangleF(0f, 0f, width, height);
                    copyGraphics.DrawImage(source, targetRect, sourceRect, GraphicsUnit.Pixel);
                    // The copy is at the source size, so the source and target rectangles are
                    // equal and the copy is drawn at 1:1 scale.
                    if (XImage.IsAboveThreshold(copy, 235))
                    {
                        graphics.DrawImage(copy, sourceRect, targetRect, GraphicsUnit.Pixel);
                        drawn = true;
                    }
                }
            }

            // The fallback draws the normalized JPEG whatever NormalizePixels returns, so the
            // target may have changed even when false is returned.
            if (!drawn)
            {
                width  = source.Width;
                height = source.Height;
                var fullRect   = new RectangleF(0f, 0f, width, height);
                var targetRect = new RectangleF(0f, 0f, width, height);
                using (var jpeg = new MemoryStream())
                {
                    state.GetOriginalImage().Save(jpeg, ImageFormat.Jpeg);
                    jpeg.Seek(0L, SeekOrigin.Begin);
                    using (var decoded = new Bitmap(jpeg))
                    {
                        // The background comparison inside NormalizePixels uses each pixel before
                        // it is changed.
                        drawn = NormalizePixels(decoded, state.GetBackgroundColor(), 235);
                        graphics.DrawImage(decoded, fullRect, targetRect, GraphicsUnit.Pixel);
                    }
                }
            }
        }

        return drawn;
    }

    /// <summary>
    /// Rewrites every pixel in place to one of three colors and returns true when any pixel's RGB
    /// differed from the background before the change. Alpha is ignored both in the comparison and
    /// in the rewritten color.
    /// </summary>
    private static bool NormalizePixels(Bitmap bitmap, Color background, byte lightValue)
    {
        var differs = false;
        for (var y = 0; y < bitmap.Height; y++)
        {
            for (var x = 0; x < bitmap.Width; x++)
            {
                var pixel = bitmap.GetPixel(x, y);
                if (background.R != pixel.R || background.G != pixel.G || background.B != pixel.B)
                {
                    differs = true;
                }

                // Pure black (0,0,0) becomes white (255,255,255). Pixels whose channels are all
                // above 200 become the light value, so (210,220,230) with 235 gives (235,235,235).
                // Everything else, such as (100,0,0) or (201,201,200), becomes white.
                byte red, green, blue;
                if (pixel.B == 0 && pixel.G == 0 && pixel.R == 0)
                {
                    red   = (byte) (255 - pixel.R);
                    green = (byte) (255 - pixel.G);
                    blue  = (byte) (255 - pixel.B);
                }
                else if (pixel.G - 200 > 0 && pixel.B - 200 > 0 && pixel.R - 200 > 0)
                {
                    red   = lightValue;
                    green = lightValue;
                    blue  = lightValue;
                }
                else
                {
                    red   = 255;
                    green = 255;
                    blue  = 255;
                }

                bitmap.SetPixel(x, y, Color.FromArgb(red, green, blue));
            }
        }

        return differs;
    }

    private void RewriteIccProfiles()
    {
        // In report-only mode no profile is touched. Otherwise the color-space entries of every
        // page's resources are rewritten first, then the catalog's output intents.
        if (!CanModify())
        {
            return;
        }

        foreach (var page in SourceDocument.Pages)
        {
            if (!((INamedValueMap) page.Resources.GetEngineDictionary()).ContainsKey(StringDecoder2.GetString(1580231921)))
            {
                continue;
            }

            foreach (var colorSpace in ((INamedValueMap) page.Resources.GetEngineDictionary())[StringDecoder2.GetString(1580231921)]
                                       .GetDictionary().GetValues())
            {
                RewriteIccBasedColorSpace(colorSpace);
            }
        }

        {
            // The early return only skips the output intents, because page color spaces have
            // already been handled by this point.
            var catalog = Catalog.GetDocument().GetCatalogDictionary();
            if (!catalog.ContainsKey(StringDecoder2.GetString(1581144761)))
            {
                return;
            }

            foreach (var intent in catalog[StringDecoder2.GetString(1581144761)].GetSdl())
            {
                var intentDictionary = intent.GetDictionary();
                // Intents that are not dictionaries, or that lack the profile key, are skipped.
                if (intentDictionary != null && intentDictionary.ContainsKey(StringDecoder2.GetString(1581098309)))
                {
                    RewriteIccProfile(intentDictionary[StringDecoder2.GetString(1581098309)].GetAbma());
                }
            }
        }
    }

    private static void RewriteIccBasedColorSpace(IStreamObject colorSpace)
    {
        // Only arrays with at least two items are considered: the first item is a name checked
        // against one string, and the second holds the profile stream.
        var items = colorSpace.GetSdl();
        if (items == null || items.GetCount() <= 1)
        {
            return;
        }

        if (items.GetSnapshot()[0].GetYuv().ToString() != StringDecoder2.GetString(1581098349))
        {
            return;
        }

        RewriteIccProfile(items.GetSnapshot()[1].GetAbma());
    }

    /// <summary>
    /// Decodes the profile and writes it back through IccProfile.Rewrite. An ArgumentException
    /// leaves the stream unchanged. An InvalidFormatException falls back to a bundled profile
    /// picked by the stream's component count, 3 or 4. A missing count or any other value rethrows
    /// the original exception.
    /// </summary>
    private static void RewriteIccProfile(PdfStream stream)
    {
        var output = new MemoryStream();
        try
        {
            var input = stream.GetData().GetDecodedStream();
            IccProfile.Rewrite(input, output);
            // The rewritten data replaces the stream contents only after the rewrite finishes
            // without an exception.
            stream.GetData().SetData(ResultFactory3.CreateByKind(ObjectKind3.Default), stream, output);
        }
        catch (ArgumentException)
        {
            output.Close();
        }
        catch (InvalidFormatException)
        {
            output.Close();
            // The count is null when the key is absent, or when its value gives no number through
            // GetSm.
            var components = ((INamedValueMap) stream).ContainsKey(StringDecoder2.GetString(1580565994))
                                 ? ((INamedValueMap) stream)[StringDecoder2.GetString(1580565994)].GetSm()
                                 : null;
            if (components == null)
            {
                throw;
            }

            Stream profile;
            // For example, a count of 3 loads the first bundled resource and 4 the second, while 1
            // rethrows.
            switch (components.IntValue())
            {
                case 3:
                    profile = PdfConverter2.LoadEmbeddedResource(StringDecoder2.GetString(1581098338));
                    break;
                case 4:
                    profile = PdfConverter2.LoadEmbeddedResource(StringDecoder2.GetString(1581098271));
                    break;
                default:
                    throw;
            }

            using (profile)
            {
                // The whole bundled profile is read from the start and replaces the stream data;
                // the resource stream is disposed by the using block.
                stream.GetData().SetData(ResultFactory3.CreateByKind(ObjectKind3.Default), stream,
                                         new MemoryStream(CommonHelpers.ReadAllBytesFromStart(profile)));
            }
        }
    }

    /// <summary>
    /// Carries one transparent image through rendering and composing: the source XImage, the bitmap
    /// currently being drawn, and the background color it is drawn on. ReplaceTransparentImages
    /// owns the bitmap and disposes it.
    /// </summary>
    private sealed class ImageState
    {
        private XImage originalImage;
        private Bitmap processedBitmap;
        private Color  backgroundColor;

        public XImage GetOriginalImage()
        {
            return originalImage;
        }

        public void SetOriginalImage(XImage image)
        {
            originalImage = image;
        }

        public Bitmap GetProcessedBitmap()
        {
            return processedBitmap;
        }

        public void SetProcessedBitmap(Bitmap bitmap)
        {
            processedBitmap = bitmap;
        }

        public Color GetBackgroundColor()
        {
            return backgroundColor;
        }

        public void SetBackgroundColor(Color color)
        {
            backgroundColor = color;
        }
    }
}
