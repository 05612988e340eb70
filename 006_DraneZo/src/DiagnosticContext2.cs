/*
 * Checks a loaded PDF document against a PDF/A-style target format and, when modification is
 * allowed, rewrites it toward that target, writing each finding to an XML report. OnInitialized
 * picks the conformance level and loads an ICC profile, which also fixes the source and target
 * device colour spaces. RequiresContentPass then runs a fixed order of passes: form and language
 * checks, structure cleanup, resource checks, annotations, fonts, encryption, pages, mark info,
 * metadata, and finally an object-by-object pass in ApplyFormat. Subclasses supply report labels
 * and behaviour through the abstract and virtual members. The passes share lazily built caches:
 * image placements per page, one text collector per font, processed content streams and font
 * replacement lists. The ICC profile stream stays open across all passes and is disposed when
 * either Initialize overload returns.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Xml;
using DraneZo;
using DraneZo.Annotations;
using DraneZo.Facades;
using DraneZo.Forms;
using DraneZo.Optimization;
using DraneZo.Text;

internal abstract partial class DiagnosticContext2 : PdfConverter2
{
    /// <summary>
    /// CheckStreamObject tests stream dictionaries for these three keys and reports each one it
    /// finds. It never removes them.
    /// </summary>
    private readonly string[] externalStreamKeys = new string[3] { StringDecoder2.GetString(1581100320), StringDecoder2.GetString(1580565794), StringDecoder2.GetString(1581100342) };

    /// <summary>
    /// CheckImages tests XObjects that are not images for these keys and reports each one present
    /// with isRemoved set, but removes nothing. The first entry has the same key as the first entry
    /// of forbiddenImageKeys.
    /// </summary>
    private readonly string[] formOnlyKeys = new string[3] { StringDecoder2.GetString(1581160866), StringDecoder2.GetString(1581141386), StringDecoder2.GetString(1581206222) };

    /// <summary>
    /// Keys that CheckImages reports on image XObjects and deletes when modification is allowed.
    /// The third key is the same one that ClassifyObject compares types against to detect metadata
    /// streams.
    /// </summary>
    private readonly string[] forbiddenImageKeys = new string[3] { StringDecoder2.GetString(1581160866), StringDecoder2.GetString(1581160460), StringDecoder2.GetString(1581192042) };

    /// <summary>
    /// Rendering intents accepted for image XObjects and inline images. The first entry is also the
    /// value written in place of any intent outside this list, so it must stay first.
    /// </summary>
    private readonly List<string> allowedIntents = new List<string> { StringDecoder2.GetString(1580222403), StringDecoder2.GetString(1580222391), StringDecoder2.GetString(1580222255), StringDecoder2.GetString(1580222339) };

    /// <summary>
    /// CheckForbiddenObjects leaves an object alone when its resolved type or subtype name equals
    /// one of these four strings; every other forbidden object is reported and can be deleted.
    /// </summary>
    private readonly string[] allowedSubtypes = new string[4]
    {
        StringDecoder2.GetString(1580290926),
        StringDecoder2.GetString(1580290942),
        StringDecoder2.GetString(1580290905),
        StringDecoder2.GetString(1580290888)
    };

    /// <summary>
    /// Set once in OnInitialized from the target format. HasPendingState reads it to decide whether
    /// the mark-info and tagging pass runs.
    /// </summary>
    protected PdfaConformance conformance;

    /// <summary>
    /// Created in InitializeState only when modifying with the RestoreSegmentBounds strategy.
    /// ProcessOperators registers every text segment with it, and AlignSegments replays all pages
    /// once font processing is finished. A null value disables both steps.
    /// </summary>
    private TextLayoutBase2 segmentAligner;

    /// <summary>
    /// Filled on first use from the virtual GetAllowedKeys, so an override runs once per instance.
    /// The same applies to the next two lists.
    /// </summary>
    private List<string> allowedKeys;

    private List<string> extraRules;

    private List<string> defaultRules;

    /// <summary>
    /// Lazily built replacement ICC colour space object. It is created once and reused, so every
    /// replacement made during one run points at the same indirect object.
    /// </summary>
    private IChannelState colorSpaceObject;

    /// <summary>
    /// Image placements per one-based page number. Built on first access and shared by colour-space
    /// detection, inline-image repair and image conversion, so the pages are visited only once for
    /// this.
    /// </summary>
    private Dictionary<int, ICollection<ImagePlacement>> imagePlacements;

    /// <summary>
    /// The ICC profile stream, opened by whichever loader InitializeIccProfile picks.
    /// ApplyOutputIntent rewinds it before embedding it, and both Initialize overloads dispose it
    /// in their finally blocks.
    /// </summary>
    private Stream iccProfileStream;

    private IccProfile iccProfile;

    /// <summary>
    /// True only when the profile came from the file named in the options. It decides whether the
    /// stream is passed to ProcessPages and, for CMYK profiles, to RasterizeImageHeavyPages.
    /// </summary>
    private bool iccProfileFromFile;

    /// <summary>
    /// Set by DetectColorSpace or LoadIccProfileFile. ConvertImages does nothing while it is false.
    /// </summary>
    private bool needsImageConversion;

    /// <summary>
    /// Optional exporter. ProcessMetadata uses it to validate or update metadata, and skips that
    /// step when the exporter is null.
    /// </summary>
    private readonly IPdfExporter exporter;

    /// <summary>
    /// Optional auto-tagger. HasPendingState checks whether it is null, and EnsureMarkInfo applies
    /// it to the document.
    /// </summary>
    protected readonly IAutoTagger pdfaValidator;

    protected AutoTaggingSettings autoTaggingSettings;

    /// <summary>
    /// Validation results of file specifications, keyed by their indirect object id, so a
    /// specification reached both from the embedded-files tree and from the object scan is
    /// validated once.
    /// </summary>
    private Dictionary<int, bool> fileSpecValidity;

    /// <summary>
    /// Maps each content stream already extracted to the font dictionary of the resources it was
    /// first seen with. When a stream is shared by several pages or forms, the later occurrences
    /// only merge fonts and are not extracted again.
    /// </summary>
    private Dictionary<IStreamObject, INamedValueMap> processedContents;

    /// <summary>
    /// Allocated only when OptimizeFileSize is set. It holds the fonts converted so far, which
    /// EnsureFontEmbedded compares with every new font to reuse a matching one.
    /// </summary>
    private List<IFontHost> uniqueFonts;

    /// <summary>
    /// Allocated only when OptimizeFileSize is set. Maps an original font object id to the font
    /// chosen to replace it, so later segments using that font are redirected without comparing
    /// again.
    /// </summary>
    private Dictionary<int, IFontHost> fontReplacements;

    /// <summary>
    /// The source and target colour space names are always set as a pair by the loaders, one being
    /// the other's opposite. ReplaceColorSpace matches names against the source.
    /// </summary>
    private string sourceColorSpace;

    private string targetColorSpace;

    /// <summary>
    /// Vertical-layout subset fonts, keyed by the id of the font returned from EnsureFontEmbedded.
    /// Unlike most caches it is initialised here, so it is never null even before InitializeState
    /// runs.
    /// </summary>
    private Dictionary<int, IFontHost> verticalFonts = new Dictionary<int, IFontHost>();

    /// <summary>
    /// Most string members below supply the label passed as the second argument of WriteReportEntry
    /// or cache.AddEntry; a few are also passed to factories such as CreateWriter, CreateHandler or
    /// ProcessMarkedContent. A concrete profile overrides them to name its own rules.
    /// </summary>
    protected abstract bool SupportsEmbeddedFiles();

    protected abstract string PrimaryKeyName();

    protected abstract string DeviceColorRuleName();

    internal abstract string ProfileName();

    protected abstract string OutputIntentName();

    protected abstract string MetadataRootName();

    protected abstract string XmpPacketName();

    protected abstract string InfoDictionaryName();

    protected abstract string FileRelationshipLabel();

    protected abstract string ReservedRuleName();

    protected abstract string CatalogKeyName();

    protected abstract string TrailerKeyName();

    protected abstract string EmbeddedFilesKeyName();

    protected abstract string NoLanguageTag();

    protected abstract string ColorSpaceName();

    protected abstract string ExtGStateName();

    protected abstract string GraphicsStateName();

    protected abstract string FontDictionaryName();

    protected abstract string PageTreeName();

    protected abstract string ResourcesName();

    protected abstract string PageObjectRuleName();

    protected abstract string ActionName();

    protected abstract string OpenActionName();

    protected abstract string PagesName();

    protected abstract string StructTreeName();

    protected abstract string MarkInfoName();

    protected abstract string FontProgramRuleName();

    protected abstract string ViewerPreferencesName();

    protected abstract string RoleMapName();

    protected abstract string FilterRuleName();

    protected abstract string NameTreeName();

    protected abstract string NumberTreeName();

    protected abstract string OutlineName();

    protected abstract string PageLabelsName();

    protected abstract string AcroFormName();

    protected abstract string SignatureFieldName();

    internal abstract string NeedsAppearanceName();

    protected abstract string PermissionsName();

    protected abstract string EncryptionName();

    /// <summary>
    /// ProcessAnnotations calls this for every annotation with an `as` cast, so implementations
    /// receive null for annotations that are not file attachments.
    /// </summary>
    protected abstract void ProcessFileAttachment(FileAttachmentAnnotation annotation);

    protected abstract void ProcessAssociatedFiles(List<IChannelState> files);

    /// <summary>
    /// Used by ValidateEmbeddedDocument to decide whether an embedded document's own declared
    /// format is acceptable before validating it.
    /// </summary>
    protected abstract bool IsCompliantFormat(Document document, PdfFormat? format);

    /// <summary>
    /// Decides whether a key of a graphics-state dictionary is reported by CheckExtGState and
    /// CheckImages.
    /// </summary>
    protected abstract bool IsPdfaFlavorKey(string key);

    /// <summary>
    /// Either argument may be null; both fields are null-checked at every use in this class.
    /// </summary>
    protected DiagnosticContext2(IPdfExporter exporter, IAutoTagger validator)
    {
        this.exporter = exporter;
        pdfaValidator = validator;
    }

    /// <summary>
    /// Returns the same key that ApplyOutputIntent passes to AddOutputIntentProfile when it creates
    /// a new output intent.
    /// </summary>
    protected override string GetIntentKey()
    {
        return StringDecoder2.GetString(1581100482);
    }

    /// <summary>
    /// The order matters. The conformance level must be known before the PUA strategy default is
    /// chosen, and FindOutputIntent must run before InitializeIccProfile, which reads
    /// HasOutputIntent and OutputIntentDict.
    /// </summary>
    protected override void OnInitialized(PdfFormatConversionOptions options)
    {
        conformance = GetConformance(options.Format);
        // A strategy the caller set explicitly is kept. Only an unset one is replaced by the
        // conformance-based default.
        if (!options.IsPuaStrategySet)
        {
            options.PuaTextProcessingStrategy = GetPuaStrategy(conformance);
        }

        autoTaggingSettings = options.AutoTaggingSettings;
        FindOutputIntent();
        InitializeIccProfile();
    }

    /// <summary>
    /// Only the 1B level gets no PUA processing. Every other level, including NONE, gets the
    /// strategy that surrounds PUA text with empty actual text.
    /// </summary>
    protected virtual PdfFormatConversionOptions.PuaProcessingStrategy GetPuaStrategy(PdfaConformance value)
    {
        return value switch
        {
            PdfaConformance.PDF_A_1B => PdfFormatConversionOptions.PuaProcessingStrategy.None,
            _ => PdfFormatConversionOptions.PuaProcessingStrategy.SurroundPuaTextWithEmptyActualText,
        };
    }

    /// <summary>
    /// The A-level formats map to NONE, the B formats and ZUGFeRD to PDF_A_1B, the U formats to
    /// PDF_A_2U, and each of the three part-4 formats to its own level. Any other format, such as a
    /// plain PDF version, throws ArgumentOutOfRangeException.
    /// </summary>
    private static PdfaConformance GetConformance(PdfFormat format)
    {
        return format switch
        {
            PdfFormat.PDF_A_1A => PdfaConformance.NONE,
            PdfFormat.PDF_A_2A => PdfaConformance.NONE,
            PdfFormat.PDF_A_3A => PdfaConformance.NONE,
            PdfFormat.PDF_A_1B => PdfaConformance.PDF_A_1B,
            PdfFormat.PDF_A_2B => PdfaConformance.PDF_A_1B,
            PdfFormat.PDF_A_3B => PdfaConformance.PDF_A_1B,
            PdfFormat.ZUGFeRD => PdfaConformance.PDF_A_1B,
            PdfFormat.PDF_A_2U => PdfaConformance.PDF_A_2U,
            PdfFormat.PDF_A_3U => PdfaConformance.PDF_A_2U,
            PdfFormat.PDF_A_4 => PdfaConformance.PDF_A_4,
            PdfFormat.PDF_A_4E => PdfaConformance.PDF_A_4E,
            PdfFormat.PDF_A_4F => PdfaConformance.PDF_A_4F,
            _ => throw new ArgumentOutOfRangeException(StringDecoder2.GetString(1581100498), string.Format(StringDecoder2.GetString(1581138414), format)),
        };
    }

    /// <summary>
    /// Maps a format to its part number. ZUGFeRD counts as part 3. MatchesTargetFormat uses this
    /// only to accept part-3 documents when ZUGFeRD is the target.
    /// </summary>
    private PdfaPart GetPart(PdfFormat format)
    {
        return format switch
        {
            PdfFormat.PDF_A_1A => PdfaPart.PDF_A_1,
            PdfFormat.PDF_A_2A => PdfaPart.PDF_A_2,
            PdfFormat.PDF_A_3A => PdfaPart.PDF_A_3,
            PdfFormat.ZUGFeRD => PdfaPart.PDF_A_3,
            PdfFormat.PDF_A_1B => PdfaPart.PDF_A_1,
            PdfFormat.PDF_A_2B => PdfaPart.PDF_A_2,
            PdfFormat.PDF_A_3B => PdfaPart.PDF_A_3,
            PdfFormat.PDF_A_2U => PdfaPart.PDF_A_2,
            PdfFormat.PDF_A_3U => PdfaPart.PDF_A_3,
            PdfFormat.PDF_A_4 => PdfaPart.PDF_A_4,
            PdfFormat.PDF_A_4E => PdfaPart.PDF_A_4,
            PdfFormat.PDF_A_4F => PdfaPart.PDF_A_4,
            _ => throw new ArgumentOutOfRangeException(StringDecoder2.GetString(1581100519), string.Format(StringDecoder2.GetString(1581138414), format)),
        };
    }

    private Dictionary<int, ICollection<ImagePlacement>> GetImagePlacements()
    {
        if (imagePlacements == null)
        {
            imagePlacements = CollectImagePlacements();
        }

        return imagePlacements;
    }

    /// <summary>
    /// Runs an ImagePlacementAbsorber over each page and stores its placements by page number. Page
    /// memory is freed after each page to keep memory flat on large documents. The finally block
    /// also stores an empty array when nothing was recorded for the page, so lookups by page number
    /// can find an entry.
    /// </summary>
    private Dictionary<int, ICollection<ImagePlacement>> CollectImagePlacements()
    {
        Dictionary<int, ICollection<ImagePlacement>> dictionary = new Dictionary<int, ICollection<ImagePlacement>>();
        foreach (Page page in SourceDocument.Pages.EnumeratePages())
        {
            ImagePlacementAbsorber imagePlacementAbsorber = new ImagePlacementAbsorber();
            try
            {
                imagePlacementAbsorber.Visit(page);
                dictionary[page.Number] = imagePlacementAbsorber.ImagePlacements;
            }
            finally
            {
                page.FreeMemory();
                if (!dictionary.ContainsKey(page.Number))
                {
                    dictionary[page.Number] = Array.Empty<ImagePlacement>();
                }
            }
        }

        return dictionary;
    }

    private List<string> GetAllowedKeysCached()
    {
        if (allowedKeys == null)
        {
            allowedKeys = GetAllowedKeys();
        }

        return allowedKeys;
    }

    /// <summary>
    /// IsForbiddenType returns true when a dictionary's value under its checked key is one of these
    /// eight strings. Such objects are collected as forbidden and then screened against
    /// allowedSubtypes in CheckForbiddenObjects.
    /// </summary>
    protected virtual List<string> GetAllowedKeys()
    {
        return new List<string>
        {
            StringDecoder2.GetString(1581208649),
            StringDecoder2.GetString(1581218486),
            StringDecoder2.GetString(1581208380),
            StringDecoder2.GetString(1581205613),
            StringDecoder2.GetString(1581219225),
            StringDecoder2.GetString(1581097568),
            StringDecoder2.GetString(1581097584),
            StringDecoder2.GetString(1581219205)
        };
    }

    private List<string> GetExtraRulesCached()
    {
        if (extraRules == null)
        {
            extraRules = GetExtraRules();
        }

        return extraRules;
    }

    /// <summary>
    /// Filter names that HasForbiddenFilter treats as not allowed. By default the list has one
    /// entry; subclasses can extend it.
    /// </summary>
    protected virtual List<string> GetExtraRules()
    {
        return new List<string> { StringDecoder2.GetString(1580223906) };
    }

    private List<string> GetDefaultRulesCached()
    {
        if (defaultRules == null)
        {
            defaultRules = GetDefaultRules();
        }

        return defaultRules;
    }

    /// <summary>
    /// Roles that CheckRoleMap follows through the role map. The default is empty, so unless a
    /// subclass overrides this, only structure elements with an empty role are reported.
    /// </summary>
    protected virtual List<string> GetDefaultRules()
    {
        return new List<string>();
    }

    private string GetSourceColorSpace()
    {
        return sourceColorSpace;
    }

    private void SetSourceColorSpace(string value)
    {
        sourceColorSpace = value;
    }

    private string GetTargetColorSpace()
    {
        return targetColorSpace;
    }

    private void SetTargetColorSpace(string value)
    {
        targetColorSpace = value;
    }

    /// <summary>
    /// With the default of true, ValidateResources uses its own cleanup instead of the base
    /// implementation.
    /// </summary>
    protected virtual bool IsOptional()
    {
        return true;
    }

    /// <summary>
    /// Chooses one of two embedded ICC resources depending on whether the source space equals one
    /// specific name, builds an ICC-based colour space from it and wraps it in a new indirect
    /// object numbered with the next free object number, generation 0. The resource stream is
    /// disposed right after the colour space is built.
    /// </summary>
    private IChannelState GetReplacementColorSpace()
    {
        if (colorSpaceObject == null)
        {
            string name = ((GetSourceColorSpace() == StringDecoder2.GetString(1580633129)) ? StringDecoder2.GetString(1581100120) : StringDecoder2.GetString(1581100536));
            IDocumentNode document = SourceDocument.rawDocument.AcroForm();
            IMutableNodeList colorSpace;
            using (Stream stream = PdfConverter2.LoadEmbeddedResource(name))
            {
                colorSpace = PdfConverter2.CreateIccColorSpace(GetSourceColorSpace(), document, stream);
            }

            colorSpaceObject = PdfObjectFactory.CreateDictionaryWithParent((DocumentContext)document, document.GetObjectTable().NextObjectNumber(), 0, (IStreamObject)colorSpace);
        }

        return colorSpaceObject;
    }

    /// <summary>
    /// Created on first use. Shared by ValidateFileSpec for the whole run and visible to
    /// subclasses.
    /// </summary>
    protected Dictionary<int, bool> GetFileSpecCache()
    {
        if (fileSpecValidity == null)
        {
            fileSpecValidity = new Dictionary<int, bool>();
        }

        return fileSpecValidity;
    }

    protected virtual void ProcessFileSpecifications(List<IChannelState> fileSpecifications)
    {
    }

    /// <summary>
    /// Hands the embedded-file objects found by ApplyFormat, together with the embedded-files rule
    /// label and a fixed key, to ProcessMarkedContent. ApplyFormat calls this only when the
    /// document has a names dictionary.
    /// </summary>
    protected virtual void OnPreprocess(List<IChannelState> embeddedFiles)
    {
        ProcessMarkedContent(Catalog.FontCache(), Catalog.AcroForm().GetEvents().GetStructure(), EmbeddedFilesKeyName(), StringDecoder2.GetString(1581218486), embeddedFiles);
    }

    /// <summary>
    /// Keeps only one allowed key inside an annotation's appearance dictionary. Every other key is
    /// reported and, when modification is allowed, removed. For fields of one particular type, it
    /// also checks whether the remaining normal entry is a state dictionary, and wraps it in one
    /// when it is not. pageIndex is zero-based and is reported one-based.
    /// </summary>
    private void ValidateAppearance(INamedValueMap dictionary, int pageIndex, int objectId)
    {
        if (!dictionary.ContainsKey(StringDecoder2.GetString(1580665644)))
        {
            return;
        }

        if (dictionary[StringDecoder2.GetString(1580665644)].GetDictionary() == null)
        {
            return;
        }

        INamedValueMap appearance = dictionary[StringDecoder2.GetString(1580665644)].GetDictionary();
        // Keys are collected first and removed after the loop, so the dictionary is not changed
        // while its keys are being enumerated.
        List<string> removedKeys = new List<string>();
        string objectText = objectId.ToString();
        string pageText = (pageIndex + 1).ToString();
        foreach (string key in appearance.Keys())
        {
            if (!(key == StringDecoder2.GetString(1580565994)))
            {
                WriteReportEntry(StringDecoder2.GetString(1580487510), XmpPacketName(), objectText, pageText, string.Format(StringDecoder2.GetString(1581100236), key));
                removedKeys.Add(key);
            }
        }

        if (CanModify())
        {
            foreach (string key in removedKeys)
            {
                appearance.RemoveChild(key);
            }
        }

        // The field-type check runs even when no keys were removed.
        if (dictionary.ContainsKey(StringDecoder2.GetString(1581196324)))
        {
            INamedValue fieldType = dictionary[StringDecoder2.GetString(1581196324)].GetYuv();
            if (fieldType != null && fieldType.GetValue() == StringDecoder2.GetString(1581216402))
            {
                // A plain stream is wrapped in a new dictionary under a single state key, and that
                // dictionary replaces the normal entry, so the appearance becomes a state
                // dictionary.
                IStreamObject normal = appearance[StringDecoder2.GetString(1580565994)];
                if (!NodeTraversal2.GetOwnerOrSelf(normal).HasOsu())
                {
                    WriteReportEntry(StringDecoder2.GetString(1580487510), XmpPacketName(), objectText, pageText, StringDecoder2.GetString(1581100282));
                    if (CanModify())
                    {
                        INamedValueMap states = PdfObjectFactory.CreateStreamDictionary((DocumentContext)dictionary, default(bool?));
                        states.SetChild(StringDecoder2.GetString(1581156694), normal);
                        appearance.AddChild(StringDecoder2.GetString(1580565994), (IStreamObject)states);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Runs for annotation dictionaries and also for page dictionaries, as ProcessAnnotations
    /// shows. Annotations of one type with either of two subtypes get the popup-only key check.
    /// Then any dictionary holding a second key is reported, and that key is deleted only when
    /// ShouldDeleteInvalid allows it.
    /// </summary>
    protected virtual void CheckAnnotation(INamedValueMap dictionary, int objectId)
    {
        if (dictionary.ContainsKey(StringDecoder2.GetString(1580725613)) && dictionary.ContainsKey(StringDecoder2.GetString(1580230355)))
        {
            INamedValue type = dictionary[StringDecoder2.GetString(1580725613)].GetYuv();
            INamedValue subtype = dictionary[StringDecoder2.GetString(1580230355)].GetYuv();
            if (type != null && subtype != null && type.GetValue() == StringDecoder2.GetString(1581216303) && (subtype.GetValue() == StringDecoder2.GetString(1581219144) || subtype.GetValue() == StringDecoder2.GetString(1581097767)))
            {
                RemoveAnnotationPopupOnly(dictionary, objectId);
            }
        }

        if (dictionary[StringDecoder2.GetString(1580446593)] != null)
        {
            // The removal flag in the report is true in inspect-only mode as well, so an
            // inspection report states what a deleting run would remove.
            WriteReportEntry(StringDecoder2.GetString(1580487510), MetadataRootName(), objectId.ToString(), null, string.Format(StringDecoder2.GetString(1581100866)), InspectOnly || ShouldDeleteInvalid());
            if (ShouldDeleteInvalid())
            {
                dictionary.RemoveChild(StringDecoder2.GetString(1580446593));
            }
        }
    }

    /// <summary>
    /// Reports a single key on the dictionary and removes it only when invalid entries are to be
    /// deleted. Nothing else in the annotation changes.
    /// </summary>
    protected void RemoveAnnotationPopupOnly(INamedValueMap dictionary, int objectId)
    {
        if (dictionary.ContainsKey(StringDecoder2.GetString(1580727373)))
        {
            WriteReportEntry(StringDecoder2.GetString(1580487510), SignatureFieldName(), objectId.ToString(), null, StringDecoder2.GetString(1581100819), InspectOnly || ShouldDeleteInvalid());
            if (ShouldDeleteInvalid())
            {
                dictionary.RemoveChild(StringDecoder2.GetString(1580727373));
            }
        }
    }

    /// <summary>
    /// Exactly fifteen annotation classes are allowed. ProcessAnnotations flattens every other kind
    /// when modification is allowed; subclasses can widen or narrow the list.
    /// </summary>
    protected virtual bool IsAnnotationAllowed(Annotation annotation)
    {
        if (annotation is TextAnnotation || annotation is LinkAnnotation || annotation is FreeTextAnnotation || annotation is LineAnnotation || annotation is SquareAnnotation || annotation is CircleAnnotation || annotation is HighlightAnnotation || annotation is UnderlineAnnotation || annotation is SquigglyAnnotation || annotation is StrikeOutAnnotation || annotation is StampAnnotation || annotation is InkAnnotation || annotation is PopupAnnotation || annotation is PrinterMarkAnnotation || annotation is WidgetAnnotation)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Walks pages from 1 to Count. For each page it checks the page dictionary, then each
    /// annotation: flags, appearance rebuild, appearance keys, annotation keys, allowed type, and
    /// file attachment handling. All findings go into one report element.
    /// </summary>
    private void ProcessAnnotations(PageCollection pages)
    {
        ReportWriter.WriteStartElement(StringDecoder2.GetString(1581101039));
        int pageLimit = pages.Count + 1;
        for (int i = 1; i < pageLimit; i++)
        {
            Page page = pages.GetPage(i);
            if (page.PageNode is PageTreeNode pageNode)
            {
                CheckAnnotation(pageNode.GetDictionary(), pageNode.GetWav().GetObjectId());
            }

            // Annotations are visited from the last one down to index 1. That keeps the indexes of
            // the ones not yet visited valid if an annotation leaves the collection during the
            // pass, for example through Flatten.
            for (int index = page.Annotations.Count; index >= 1; index--)
            {
                Annotation annotation = page.Annotations[index];
                ProcessAnnotationFlags(annotation, i);
                // An appearance is rebuilt when the appearance key is missing or is not a
                // dictionary, when it has no normal entry, or when the normal appearance is null
                // or has empty contents. A rebuild happens only when modification is allowed.
                if (CanModify() && (!annotation.GetEngineObject().ContainsKey(StringDecoder2.GetString(1580665644)) || annotation.GetEngineObject()[StringDecoder2.GetString(1580665644)].GetDictionary() == null || !annotation.GetEngineObject()[StringDecoder2.GetString(1580665644)].GetDictionary().ContainsKey(StringDecoder2.GetString(1580565994)) || annotation.NormalAppearance == null || annotation.NormalAppearance.Contents.IsEmpty()))
                {
                    annotation.SetNeedsRebuild(true);
                    annotation.RebuildAppearance();
                }

                int objectId = annotation.GetEngineReference().GetObjectId();
                INamedValueMap dictionary = annotation.GetEngineObject().GetDictionary();
                // ValidateAppearance expects a zero-based page index, while i is one-based.
                ValidateAppearance(dictionary, i - 1, objectId);
                CheckAnnotation(dictionary, objectId);
                if (!IsAnnotationAllowed(annotation))
                {
                    WriteReportEntry(StringDecoder2.GetString(1580487510), InfoDictionaryName(), annotation.GetEngineReference().GetObjectId().ToString(), page.ToString(), string.Format(StringDecoder2.GetString(1581101049), annotation.GetEngineObject()[StringDecoder2.GetString(1580230355)]));
                    if (CanModify())
                    {
                        annotation.Flatten();
                    }
                }

                ProcessFileAttachment(annotation as FileAttachmentAnnotation);
                // Releases the annotation's cached data before moving on, so memory does not grow
                // with the number of annotations.
                annotation.ReleaseCache();
            }
        }

        ReportWriter.WriteEndElement();
    }

    /// <summary>
    /// Keeps only the eleven listed top-level XMP keys and drops the rest. In inspect mode it
    /// returns at once, so unknown keys are neither removed nor reported here.
    /// </summary>
    private void RemoveUnknownXmpKeys(XmpDictionary xmp)
    {
        if (!CanModify())
        {
            return;
        }

        HashSet<string> hashSet = new HashSet<string>
        {
            StringDecoder2.GetString(1580465516),
            StringDecoder2.GetString(1580465420),
            StringDecoder2.GetString(1580465449),
            StringDecoder2.GetString(1580247053),
            StringDecoder2.GetString(1580247318),
            StringDecoder2.GetString(1580247070),
            StringDecoder2.GetString(1580247420),
            StringDecoder2.GetString(1580247307),
            StringDecoder2.GetString(1580247898),
            StringDecoder2.GetString(1581100947),
            StringDecoder2.GetString(1581100989)
        };
        // The keys are copied before the loop because removing entries while enumerating the live
        // key collection would break the enumeration.
        List<string> keys = new List<string>(xmp.Keys);
        foreach (string key in keys)
        {
            if (!hashSet.Contains(key))
            {
                xmp.Remove(key);
            }
        }
    }

    /// <summary>
    /// The metadata key is built as prefix, a fixed separator, then name. If an extension schema
    /// for the prefix already declares the property, its value is captured and overwritten. A
    /// missing key is then added and reported unless the schema already held the same value; an
    /// existing key is overwritten silently. For example, if the schema held "2" and value is "3",
    /// the schema is set to "3" and a missing key is added and reported. If the schema already held
    /// "3", the key is added without a report.
    /// </summary>
    protected void EnsureXmpProperty(XmpDictionary xmp, string prefix, string name, string value)
    {
        string text = prefix + StringDecoder2.GetString(1580706436) + name;
        string previousValue = null;
        if (xmp.GetExtensionSchemas().ContainsKey(prefix))
        {
            XmpPdfAExtensionSchema schema = xmp.GetExtensionSchemas()[prefix];
            if (schema != null)
            {
                XmpPdfAExtensionProperty property = schema.GetProperty(name);
                if (property != null)
                {
                    previousValue = property.Value.ToString();
                    if (CanModify())
                    {
                        property.Value = value;
                    }
                }
            }
        }

        if (xmp[text] == null)
        {
            if (CanModify())
            {
                xmp.Add(text, new XmpValue(value, shouldBeDeletedIfUnregistered: true));
            }

            if (previousValue == null || previousValue != value)
            {
                WriteReportEntry(StringDecoder2.GetString(1580487510), ColorSpaceName(), null, null, string.Format(StringDecoder2.GetString(1581100622), text));
            }
        }
        else if (CanModify())
        {
            xmp[text] = new XmpValue(value, shouldBeDeletedIfUnregistered: true);
        }
    }

    /// <summary>
    /// Registers the namespace for the prefix only if it is absent, then writes the part number of
    /// the target format through EnsureXmpProperty. Subclasses can extend this to add more
    /// conformance properties.
    /// </summary>
    protected virtual void AddConformanceMetadata(XmpDictionary xmp)
    {
        if (xmp.FindNamespace(StringDecoder2.GetString(1581158342)) == null)
        {
            xmp.RegisterNamespace(StringDecoder2.GetString(1581158342), StringDecoder2.GetString(1581100656));
        }

        EnsureXmpProperty(xmp, StringDecoder2.GetString(1581158342), StringDecoder2.GetString(1580465573), PdfConverter2.GetPdfaPartName(TargetFormat));
    }

    /// <summary>
    /// Embeds fresh XMP metadata for the target format when modification is allowed and always
    /// reports it. It also closes the report element that ProcessMetadata opened, which is why
    /// ProcessMetadata returns right after calling it.
    /// </summary>
    protected virtual void AddXmpMetadata()
    {
        if (CanModify())
        {
            XmpMetadataHelper.EmbedXmpMetadata(Catalog, TargetFormat);
        }

        WriteReportEntry(StringDecoder2.GetString(1580487510), ExtGStateName(), null, null, StringDecoder2.GetString(1581100590));
        ReportWriter.WriteEndElement();
    }

    /// <summary>
    /// Handles the catalog's metadata stream. If there is none, or it has no schemas, fresh
    /// metadata is embedded. Otherwise existing metadata is repaired, empty extension schemas are
    /// pruned, the optional exporter runs, unknown keys are dropped, and, if the run has succeeded
    /// so far, conformance data is added.
    /// </summary>
    private void ProcessMetadata()
    {
        ReportWriter.WriteStartElement(StringDecoder2.GetString(1581192042));
        if (Catalog.AcroForm().GetLayout() == null)
        {
            AddXmpMetadata();
            return;
        }

        XmpDictionary xmp = Catalog.AcroForm().GetXmp();
        if (xmp.GetSchemaCount() == 0)
        {
            AddXmpMetadata();
            return;
        }

        FixXmpMetadata(xmp, GraphicsStateName(), null);
        RemoveEmptyExtensionSchemas(xmp.GetExtensionSchemas(), null);
        if (exporter != null)
        {
            EntryCache cache = new EntryCache();
            // The exporter only validates in inspect mode and updates otherwise. Its entries are
            // then copied into the report, with a line or column of zero or less written as null.
            if (InspectOnly)
            {
                exporter.Validate(SourceDocument, cache, NoLanguageTag());
            }
            else
            {
                exporter.Update(SourceDocument, cache, NoLanguageTag());
            }

            foreach (RecordDescriptor2 value in cache.Entries.Values)
            {
                WriteReportEntry(value.Title, value.Path, (value.Line > 0) ? value.Line.ToString() : null, (value.Column > 0) ? value.Column.ToString() : null, value.Message, value.IsValid);
            }
        }

        RemoveUnknownXmpKeys(xmp);
        // Conformance metadata and its extension schema are added only when no earlier check has
        // marked the run as failed. Otherwise the output would claim a conformance it does not
        // have.
        if (Succeeded)
        {
            AddConformanceMetadata(xmp);
            RegisterExtensionSchema(xmp);
        }

        ReportWriter.WriteEndElement();
    }

    /// <summary>
    /// Does nothing when there is no value for the given prefix and property, or when the prefix
    /// already has a registered extension schema. Otherwise it maps the prefix to a namespace in
    /// the current schema and registers an internal extension property that describes it.
    /// </summary>
    private void RegisterExtensionSchema(XmpDictionary xmp)
    {
        if (xmp.GetExtensionValue(StringDecoder2.GetString(1581158192), StringDecoder2.GetString(1580465573)) == null || xmp.GetExtensionSchemas().ContainsKey(StringDecoder2.GetString(1581158192)))
        {
            return;
        }

        ((INamespaceResolver2)xmp.GetCurrentSchema()).AddMappingWithScope(StringDecoder2.GetString(1581158192), StringDecoder2.GetString(1581100747), StringDecoder2.GetString(1581100768));
        XmpPdfAExtensionProperty property = new XmpPdfAExtensionProperty(StringDecoder2.GetString(1580465573), StringDecoder2.GetString(1580726572), StringDecoder2.GetString(1581100681), XmpPdfAExtensionCategoryType.Internal, StringDecoder2.GetString(1581100703));
        xmp.AddExtension(StringDecoder2.GetString(1581158192), property);
    }

    /// <summary>
    /// The keys are copied first because schemas can be removed inside the loop. One particular
    /// prefix is first handed to RemoveXmpExtension. A schema left without objects is removed when
    /// modification is allowed, and reported unless that hook already reported its removal.
    /// </summary>
    private void RemoveEmptyExtensionSchemas(IDictionary<string, XmpPdfAExtensionSchema> schemas, string objectId)
    {
        List<string> list = new List<string>(schemas.Keys);
        foreach (string item in list)
        {
            XmpPdfAExtensionSchema schema = schemas[item];
            bool removed = false;
            if (item == StringDecoder2.GetString(1581142081))
            {
                removed = RemoveXmpExtension(schema, objectId);
            }

            if (schema.Objects.Count == 0)
            {
                if (!removed)
                {
                    WriteReportEntry(StringDecoder2.GetString(1580487510), FontDictionaryName(), objectId, null, StringDecoder2.GetString(1581100733));
                }

                if (CanModify())
                {
                    schemas.Remove(item);
                }
            }
        }
    }

    /// <summary>
    /// Default hook: never removes anything and returns false, so the generic report entry for an
    /// empty schema is written.
    /// </summary>
    protected virtual bool RemoveXmpExtension(XmpPdfAExtensionSchema schema, string objectId)
    {
        return false;
    }

    protected virtual void RemoveInfoEntries()
    {
    }

    /// <summary>
    /// Font pass. InitializeState must run first because it allocates the collectors, text handler
    /// and processed-content map that page processing uses. Each page's text and annotation forms
    /// feed one collector per font; each collector is then validated; pending changes, glyph
    /// mappings, optimisation and segment alignment follow. The collected entries are written last.
    /// </summary>
    private void ProcessFonts()
    {
        ReportWriter.WriteStartElement(StringDecoder2.GetString(1580464254));
        EntryCache cache = new EntryCache();
        InitializeState(cache);
        // The loop bound comes from this catalog value and is used as the page count;
        // AlignSegments and CheckPageExtGStates use the same bound.
        int pageCount = Catalog.FontCache().GetValue().IntValue();
        for (int number = 1; number <= pageCount; number++)
        {
            Page page = SourceDocument.Pages.GetPage(number);
            ProcessPageText(page, cache);
            ProcessAnnotationForms(page, number, cache);
            page.FreeMemory();
            if (page.LoadedResources != null)
            {
                page.LoadedResources.FreeMemory();
            }
        }

        // A ConversionAbortException, thrown by CheckEncodingEntry after it removes a font's uses,
        // ends processing of that font only. The remaining fonts are still processed.
        foreach (int key in GetPageItems().Keys)
        {
            try
            {
                ProcessFontEntry(GetPageItems()[key], cache);
            }
            catch (ConversionAbortException)
            {
            }
        }

        if (CanModify())
        {
            ApplyPendingFixes();
        }

        List<int> list = GetPagesNeedingUpdate();
        ProcessPagesWith(cache, list);
        CompleteGlyphMappings(list);
        if (ConversionOptions.OptimizeFileSize && !InspectOnly)
        {
            ObjectFactory7.CreateContext(SourceDocument, GetPageItems(), cache).Apply(fontReplacements);
        }

        // Detaches the cache from the text handler before the second page pass in AlignSegments,
        // so alignment does not add entries to it.
        TextHandler.SetLogger(null);
        AlignSegments();
        foreach (RecordDescriptor2 value in cache.Entries.Values)
        {
            // Unlike ProcessMetadata, line and column are written as text even when they are zero.
            WriteReportEntry(value.Title, value.Path, value.Line.ToString(), value.Column.ToString(), value.Message, value.IsValid);
        }

        if (CanModify())
        {
            ResourceCache5.GetInstance(Catalog.AcroForm()).ReleaseUnused();
            DowngradeIfNeeded();
        }

        ReportWriter.WriteEndElement();
    }

    /// <summary>
    /// For each listed font, fills its glyph collection up to the glyph count given by the metrics
    /// depth. Glyphs 1 to Depth-1 not yet present get an identity entry in the glyph mapping. With
    /// Depth 5 and a collection holding {1, 3}, glyphs 2 and 4 are added and mapped 2→2 and 4→4. A
    /// font whose collection is null or already holds Depth-1 ids is skipped.
    /// </summary>
    private void CompleteGlyphMappings(List<int> pages)
    {
        if (InspectOnly)
        {
            return;
        }

        foreach (int item in pages)
        {
            PdfFontWrapper font = GetPageItems()[item].GetTaggedElement();
            GlyphIdCollection glyphs = font.GetDescriptor().GetFormat();
            if (glyphs == null || glyphs.GetGlyphIds().Count == font.GetMetrics().Depth() - 1)
            {
                continue;
            }

            List<ushort> list = new List<ushort>();
            GlyphMapping mapping = font.GetWrappedTarget().GetGlyphMapping();
            // Updates to the mapping are suspended during the loop. The finally block resumes and
            // saves it and adds the collected ids, even if the loop throws partway through.
            mapping.Suspend();
            try
            {
                for (int i = 1; i < font.GetMetrics().Depth(); i++)
                {
                    if (!glyphs.HasGlyph(i))
                    {
                        list.Add((ushort)i);
                        mapping.SetMapping(i, i);
                    }
                }
            }
            finally
            {
                mapping.Resume();
                mapping.Save();
                glyphs.AddGlyphs(list.ToArray());
            }
        }
    }

    /// <summary>
    /// When the raw document value read here is at least 1.3, nothing happens. Otherwise, if any
    /// collected font has a tagged element, the whole document is converted to the 1.3 format, with
    /// the conversion's stream output discarded into Stream.Null.
    /// </summary>
    private void DowngradeIfNeeded()
    {
        if (SourceDocument.rawDocument.Zoom() >= 1.3)
        {
            return;
        }

        bool flag = false;
        foreach (TextCollector2 value in GetPageItems().Values)
        {
            if (value.GetTaggedElement() != null)
            {
                flag = true;
                break;
            }
        }

        if (flag)
        {
            SourceDocument.Convert(Stream.Null, PdfFormat.v_1_3, ConvertErrorAction.None);
        }
    }

    /// <summary>
    /// The collector's code list holds the page numbers where the font was used, in the order
    /// recorded, so element 0 is the first page. A collector with no pages is skipped. When
    /// optimising with subsetting allowed, a font with a tagged element only gets its glyph
    /// collection reset and returns early, skipping all later validation.
    /// </summary>
    private void ProcessFontEntry(TextCollector2 collector, EntryCache cache)
    {
        IFontHost font = collector.GetContent();
        if (collector.GetCodeList().Length == 0)
        {
            return;
        }

        int firstPage = collector.GetCodeList()[0];
        SignatureSlot slot = new SignatureSlot(collector, firstPage, cache, Context);
        if (ConversionOptions.OptimizeFileSize && ConversionOptions.CanSubsetFonts() && !InspectOnly)
        {
            // Only fonts that report IsSubset and are not symbolic are handed to the subsetting
            // handler.
            if (font.IsSubset() && !font.IsSymbolic())
            {
                ObjectFactory7.CreateHandler(slot).Subset();
            }

            if (collector.GetTaggedElement() != null)
            {
                IContentNode node = collector.GetTaggedElement().GetWrappedTarget();
                if (node.GetDescriptor().GetFormat() == null)
                {
                    node.GetDescriptor().SetFormat(new GlyphIdCollection(node as FontFile));
                }

                node.GetDescriptor().GetFormat().ResetGlyphs(collector.GetTaggedElement().GetMetrics().Depth());
                return;
            }
        }

        // Fonts whose text was never processed skip validation, Unicode rules and rebuilding.
        if (!collector.IsTextProcessed())
        {
            return;
        }

        // The order matters. Validation may replace the encoding or program, the Unicode rules
        // work on the result, and the rebuild reads the collector's resources and flags that the
        // earlier steps may have set.
        ValidateFont(collector, cache, font, firstPage, slot);
        ApplyUnicodeRules(collector, slot);
        RebuildFontIfNeeded(collector, font, slot);
        if (ConversionOptions.OptimizeFileSize && font is SpectrumChannel)
        {
            UnitMath.ApplyGlyphAdjustments(font as BoundElement, collector.GetPlainText());
        }

        ResourceCleanupHandler handler = HandlerFactory2.CreateHandler(slot, ResourcesName());
        if (handler != null)
        {
            handler.Execute();
        }

        OnPageObjectIgnored(slot);
    }

    /// <summary>
    /// Default hook: runs the descriptor created for the page-object rule label. Subclasses can
    /// replace or extend it.
    /// </summary>
    protected virtual void OnPageObjectIgnored(SignatureSlot slot)
    {
        ObjectFactory7.CreateDescriptor(slot, PageObjectRuleName()).Execute();
    }

    /// <summary>
    /// Non-symbolic fonts are treated as covering all glyphs. For symbolic fonts, composite and
    /// simple types use their own glyph check, and any other font type counts as complete.
    /// </summary>
    private static bool HasAllGlyphs(IFontHost font, IEnumerable<string> texts)
    {
        if (!font.IsSymbolic())
        {
            return true;
        }

        if (font is TextMeasurer7 measurer)
        {
            return HasAllCompositeGlyphs(measurer, texts);
        }

        if (font is SpectrumChannel channel)
        {
            return HasAllSimpleGlyphs(channel, texts);
        }

        return true;
    }

    /// <summary>
    /// Each distinct character is tested once, because HashSet.Add returns false for repeats, and
    /// character 0 is skipped. The first character whose glyph is missing or blank makes the result
    /// false. For the strings "aab" and "ba", only 'a' and 'b' are tested.
    /// </summary>
    private static bool HasAllSimpleGlyphs(SpectrumChannel font, IEnumerable<string> texts)
    {
        HashSet<char> hashSet = new HashSet<char>();
        foreach (string item in texts)
        {
            for (int i = 0; i < item.Length; i++)
            {
                char c = item[i];
                if (hashSet.Add(c) && c != 0 && GlyphHelper.IsMissingOrBlank(font.GetTextLayout().GetSpan((int)c)))
                {
                    return false;
                }
            }
        }

        return true;
    }

    /// <summary>
    /// Each distinct character is mapped through the encoding's key table to a glyph name. One
    /// specific name returned by the table means no glyph, so the result is false at once. Names
    /// absent from the registry are looked up in the glyph table. A missing shape, or an empty
    /// shape for a character that is not whitespace, means false; a space may therefore have an
    /// empty shape.
    /// </summary>
    private static bool HasAllCompositeGlyphs(TextMeasurer7 font, IEnumerable<string> texts)
    {
        CustomEncoding encoding = (CustomEncoding)(object)font.GetTextLayout();
        IntRegistry registry = ((IResourceProvider2)(object)font.GetMetrics().Encoding()).GetNameRegistry();
        HashSet<char> hashSet = new HashSet<char>();
        foreach (string item in texts)
        {
            for (int i = 0; i < item.Length; i++)
            {
                char c = item[i];
                if (!hashSet.Add(c))
                {
                    continue;
                }

                string glyphName = encoding.GetKeyTable().GetName(c);
                if (glyphName == StringDecoder2.GetString(1580668227))
                {
                    return false;
                }

                if (!registry.ContainsKey(glyphName))
                {
                    ShapeContainer shape = font.GetMetrics().GetGlyphTable().Find(new LabelValue2(glyphName));
                    if (shape == null || (shape.IsEmpty() && !char.IsWhiteSpace(c)))
                    {
                        return false;
                    }
                }
            }
        }

        return true;
    }

    /// <summary>
    /// Chooses a table from the font info when present, otherwise from the resources context when
    /// the metrics have a context. The font is rebuilt when that table is a SizedEntry or the
    /// collector is flagged as clipped. The rebuilt stream replaces the collector's font, and both
    /// filled flags are set so later steps treat it as filled.
    /// </summary>
    private static void RebuildFontIfNeeded(TextCollector2 collector, IFontHost font, SignatureSlot slot)
    {
        IDocumentNode3 resources = collector.GetResources();
        if (resources == null)
        {
            return;
        }

        ResourceKey5 table = null;
        if (font.GetFontInfo() != null)
        {
            table = font.GetFontInfo().GetTables()[0];
        }
        else if (font.GetMetrics().Context() != null)
        {
            table = resources.Context().GetTables()[0];
        }

        if (table is SizedEntry || collector.GetFeatureFlags().GetClipped())
        {
            PdfStream rebuilt = slot.Layout.GetProgressReporter().RebuildFont(font, resources);
            collector.SetFont(rebuilt);
            slot.Layout.GetFontCache().SetFilled(true);
            slot.Collector.GetFeatureFlags().SetFilled(true);
        }
    }

    /// <summary>
    /// Returns early when there is no embedded-file support, the PUA strategy is not substitution
    /// and there are no Unicode rules, since none of the reader's steps would apply. Otherwise
    /// validation, character-code mapping, PUA substitution and the optional rules are applied in
    /// that order through one reader.
    /// </summary>
    private void ApplyUnicodeRules(TextCollector2 collector, SignatureSlot slot)
    {
        bool supportsEmbedded = SupportsEmbeddedFiles();
        if (!supportsEmbedded && ConversionOptions.PuaTextProcessingStrategy != PdfFormatConversionOptions.PuaProcessingStrategy.SubstitutePuaSymbols && ConversionOptions.UnicodeProcessingRules == null)
        {
            return;
        }

        IStateToggle reader = ObjectFactory7.CreateReader(slot);
        if (supportsEmbedded)
        {
            reader.ValidateAndFix();
        }

        if (collector.IsPuaInitialized())
        {
            reader.ApplyCharCodeMapping();
            FixPuaGlyphs(collector.GetContent() as BoundElement, slot, collector.GetPuaCharacters());
        }

        if (collector.NeedsPuaSubstitution())
        {
            reader.SubstitutePuaSymbols();
        }

        // The optional Unicode rules change the font program, so they are skipped in inspect mode.
        if (ConversionOptions.UnicodeProcessingRules != null && !InspectOnly)
        {
            if (ConversionOptions.UnicodeProcessingRules.RemoveSpacesFromCMapNames)
            {
                reader.ApplySpacedNameFix();
            }

            if (ConversionOptions.UnicodeProcessingRules.MapNonLinkedSymbolsOnSpace)
            {
                reader.RebuildFontProgram();
            }
        }
    }

    /// <summary>
    /// For each collected PUA character, looks up the codes mapped to its font id. Only an
    /// unambiguous single code is considered. When the glyph is missing or blank both at that code
    /// and at the font id itself, the whole element is converted and rendered by GlyphHelper.
    /// </summary>
    private void FixPuaGlyphs(BoundElement element, SignatureSlot slot, SortedDictionary<char, FontCharacterKey> characters)
    {
        if (!CanModify() || element == null)
        {
            return;
        }

        foreach (char item in characters.Keys)
        {
            FontCharacterKey key = characters[item];
            List<int> codes = element.GetOwner().GetContext().FindCodes(key.GetFontId());
            if (codes.Count != 1)
            {
                continue;
            }

            if (GlyphHelper.IsMissingOrBlank(element.GetTextLayout().GetSpan(codes[0])) && GlyphHelper.IsMissingOrBlank(element.GetTextLayout().GetSpan((int)key.GetFontId())))
            {
                GlyphHelper.ConvertAndRender(element, slot);
            }
        }
    }

    /// <summary>
    /// Dispatches on the font's class. Wrapper or font-file fonts take the composite path,
    /// SpectrumChannel the simple path, TextMeasurer7 the remaining path. A font of any other class
    /// is not validated here.
    /// </summary>
    private void ValidateFont(TextCollector2 collector, EntryCache cache, IFontHost font, int pageNumber, SignatureSlot slot)
    {
        if (font is PdfFontWrapper || font is FontFile)
        {
            ValidateCompositeFont(collector, pageNumber, cache, slot);
            return;
        }

        if (font is SpectrumChannel channel)
        {
            ValidateSimpleFont(channel, font.GetObjectId(), pageNumber, cache, slot);
            return;
        }

        if (font is TextMeasurer7 measurer)
        {
            ValidateOtherFont(measurer, font.GetObjectId(), pageNumber, cache, slot);
        }
    }

    /// <summary>
    /// Extracts the text segments of one content stream and feeds them to per-font collectors,
    /// substituting or embedding fonts on the way. A null or empty operator collection is ignored.
    /// </summary>
    protected override void ProcessOperators(Page page, OperatorCollection operators, Resources resources, int pageNumber, EntryCache cache)
    {
        if (operators == null || operators.IsEmpty())
        {
            return;
        }

        INamedValueMap fonts = resources.Fonts?.GetDictionary();
        // A stream already processed is not extracted again. Its first font dictionary is merged
        // into the current resources' fonts, adding only missing keys, so names used by the shared
        // stream resolve in both places.
        if (processedContents.ContainsKey(operators.GetStreamObject()))
        {
            MergeFontResources(processedContents[operators.GetStreamObject()], fonts);
            return;
        }

        processedContents[operators.GetStreamObject()] = fonts;
        // Font errors in the resources are ignored so that one broken font does not stop
        // extraction of the whole stream. The extractor is run with an empty phrase, and its
        // results' items are treated as the stream's segments.
        TextSearchOptions searchOptions = new TextSearchOptions(false)
        {
            IgnoreResourceFontErrors = true
        };
        TextExtractor extractor = new TextExtractor(page, searchOptions, resources, operators);
        QueryState[] results = extractor.SearchText(string.Empty, false);
        // An owner name starts with an integer id followed by '|'. The first full owner name seen
        // for an id is kept, and later segments with the same id but a different full name are
        // skipped. For example, after "12|a", a segment owned by "12|b" is skipped.
        Dictionary<int, string> owners = new Dictionary<int, string>();
        // Exactly one operator collection has updates suppressed at a time. Switching to another
        // segment's collection resumes the previous one, and the finally block resumes whichever
        // is current, even on exceptions.
        ColorTypes currentOperators = extractor.GetEngine();
        try
        {
            currentOperators.SuppressUpdates();
            foreach (QueryState result in results)
            {
                for (int i = 0; i < result.Items.Length; i++)
                {
                    TextSegment3 segment = result.Items[i];
                    if (!string.IsNullOrEmpty(segment.Operators.GetOwnerName()))
                    {
                        int ownerId = int.Parse(segment.Operators.GetOwnerName().Split('|')[0]);
                        if (!owners.TryGetValue(ownerId, out var knownOwner))
                        {
                            owners[ownerId] = segment.Operators.GetOwnerName();
                        }
                        else if (knownOwner != segment.Operators.GetOwnerName())
                        {
                            continue;
                        }
                    }

                    IFontHost font = segment.GetGraphicsState().GetFont();
                    if (CanModify() && segmentAligner != null)
                    {
                        segmentAligner.RegisterSegment(page, segment);
                    }

                    if (segment.Operators != currentOperators)
                    {
                        currentOperators.ResumeUpdates();
                        currentOperators = segment.Operators;
                        currentOperators.SuppressUpdates();
                    }

                    // Rendering mode 3 is invisible text in PDF, so such segments are not
                    // substituted. Low-memory mode skips substitution as well.
                    if (segment.GetGraphicsState().GetRenderingMode() != 3 && !LowMemoryMode)
                    {
                        font = ApplyPendingSubstitution(segment, font);
                    }

                    // Vertical layout is read before EnsureFontEmbedded because that call may
                    // return a different font. The returned font is remembered when it is a
                    // subset, and EnsureFontEmbedded later redirects vertical segments whose font
                    // id is found in the map.
                    bool vertical = font.IsVerticalLayout();
                    font = EnsureFontEmbedded((FontResource)font, font.GetObjectId().ToString(), segment, pageNumber.ToString());
                    if (vertical && !verticalFonts.ContainsKey(font.GetObjectId()) && font.IsSubset())
                    {
                        verticalFonts.Add(font.GetObjectId(), font);
                    }

                    // One collector per font object id, created with the page where the font was
                    // first seen.
                    if (!GetPageItems().ContainsKey(font.GetObjectId()))
                    {
                        GetPageItems()[font.GetObjectId()] = new TextCollector2(font, TextHandler, page.Number);
                    }

                    TextCollector2 collector = GetPageItems()[font.GetObjectId()];
                    // Only simple fonts with a custom encoding have their codes rewritten. The
                    // owner's context is kept in an update bracket so it is consistent when the
                    // mapping ends, even if remapping throws.
                    if (font is SpectrumChannel channel && channel.GetTextLayout() is CustomEncoding)
                    {
                        try
                        {
                            if (channel.GetOwner() != null)
                            {
                                channel.GetOwner().GetContext().BeginUpdate();
                            }

                            RemapCharCodes(segment, channel, collector);
                        }
                        finally
                        {
                            if (channel.GetOwner() != null)
                            {
                                channel.GetOwner().GetContext().EndUpdate();
                            }
                        }
                    }

                    collector.ProcessPage(segment, page);
                    // A page number is added only when it differs from the last one recorded, so
                    // consecutive segments on the same page record it once. Segments on pages 1,
                    // 1, 2 give the list [1, 2].
                    if (collector.GetCodeList()[collector.GetCodeList().Length - 1] != page.Number)
                    {
                        collector.RecordCode(page.Number);
                    }
                }
            }
        }
        finally
        {
            currentOperators.ResumeUpdates();
        }
    }

    /// <summary>
    /// Rewrites the character codes of one text operator through the font's key table and a handler
    /// map. An operand array has each string operand replaced in place, and a single-string writer
    /// is chained with the remapped string. Other writer kinds are left untouched. The rewritten
    /// operator is inserted at the old operator's index so the content order is kept.
    /// </summary>
    private static void RemapCharCodes(TextSegment3 segment, SpectrumChannel font, TextCollector2 collector)
    {
        TextKeyResolver resolver = (TextKeyResolver)(object)font.GetTextLayout();
        // Fonts whose resolver does not have the use flag set are left with their original codes.
        if (!resolver.GetUseFlag())
        {
            return;
        }

        BaseMap map = HandlerRegistry2.GetOrCreateHandler(((ResourceMapper)(object)resolver.GetKeyTable()).resourceType);
        IContentWriter2 writer = segment.TextOperator.Source.GetWriter();
        IContentWriter2 rewritten;
        if (writer is GlyphPositionOperand operand)
        {
            PdfValue[] operands = operand.GetOperands();
            for (int i = 0; i < operands.Length; i++)
            {
                PdfValue value = operands[i];
                if (value.Kind == ValueKind.String)
                {
                    SignatureKey key = RemapString(value.GetReference(), resolver, map, font.GetOwner(), collector);
                    operands[i] = new PdfValue(key);
                }
            }

            rewritten = writer;
        }
        else if (writer is IChainable chainable)
        {
            SignatureKey key = RemapString(chainable.GetValue(), resolver, map, font.GetOwner(), collector);
            rewritten = chainable.Chain(key) as IContentWriter2;
        }
        else
        {
            return;
        }

        segment.Operators.RemoveOperator(segment.TextOperator);
        segment.TextOperator = segment.Operators.InsertOperator(segment.TextOperator.GetIndex(), rewritten.GetOperator(-1));
    }

    /// <summary>
    /// Each code is translated through its glyph name into the map's code. The first time the
    /// collector sees a source code, a mapping from the new code to the resolver's character is
    /// added to the owner context, unless that new code is already mapped. For example, if code 65
    /// resolves to a name the map assigns code 200, code 200 is written and, once, linked to the
    /// character for 65.
    /// </summary>
    private static SignatureKey RemapString(SignatureKey key, TextKeyResolver resolver, BaseMap map, ChartHost owner, TextCollector2 collector)
    {
        StringBuilder stringBuilder = new StringBuilder(key.Name.Length);
        string name = key.Name;
        for (int i = 0; i < name.Length; i++)
        {
            char code = name[i];
            string glyphName = resolver.GetKeyTable().GetName(code);
            char mapped = (char)map.GetCode(glyphName);
            stringBuilder.Append(mapped);
            if (owner != null && collector.SeenChars.Add(code) && !owner.GetContext().ContainsCode(mapped))
            {
                owner.GetContext().AddMapping((uint)mapped, resolver.GetCharAt(code, true));
            }
        }

        // Only the text changes; the escape flag, owner and start and end indexes are copied from
        // the original key.
        return new SignatureKey(stringBuilder.ToString(), key.IsEscaped, key.GetOwner(), key.StartIndex, key.EndIndex);
    }

    /// <summary>
    /// Adds source entries whose keys the target lacks; existing target entries are never
    /// overwritten. A null source or target makes this a no-op, which covers resources without a
    /// font dictionary.
    /// </summary>
    private void MergeFontResources(INamedValueMap source, INamedValueMap target)
    {
        if (source == null || target == null)
        {
            return;
        }

        foreach (string item in source.Keys())
        {
            if (!target.ContainsKey(item))
            {
                target.SetChild(item, source[item]);
            }
        }
    }

    /// <summary>
    /// Resets per-run font state. The collectors, context, text handler, image registry, flags,
    /// patch tracker and processed-content map are recreated. The font reuse lists exist only when
    /// optimising for size, and the ICC cache only when not, so code using one set must check the
    /// same option.
    /// </summary>
    private void InitializeState(EntryCache cache)
    {
        PageItems = new Dictionary<int, TextCollector2>();
        Context = new ConverterContext(this);
        TextHandler = new TextShowHandler(this, Context);
        TextHandler.SetLogger(cache);
        if (CanModify())
        {
            if (ConversionOptions.AlignText && ConversionOptions.AlignStrategy == PdfFormatConversionOptions.SegmentAlignStrategy.RestoreSegmentBounds)
            {
                segmentAligner = ObjectFactory7.WrapDocument(cache);
            }
        }

        if (ConversionOptions.OptimizeFileSize)
        {
            uniqueFonts = new List<IFontHost>();
            fontReplacements = new Dictionary<int, IFontHost>();
        }
        else
        {
            IccCache = new Dictionary<string, ResourceEntry>();
        }

        ImageRegistry = HandlerFactory2.CreateContainer(GetResourceStore());
        ConversionFlags = new PaintFlags();
        PatchTracker = new FlowGraphBuilder(Context, GetPageItems());
        processedContents = new Dictionary<IStreamObject, INamedValueMap>();
    }

    /// <summary>
    /// A second pass over all pages, run after every font is final. It applies the segment
    /// positions registered during ProcessOperators, freeing page memory as it goes.
    /// </summary>
    private void AlignSegments()
    {
        if (CanModify() && segmentAligner != null)
        {
            for (int number = 1; number <= Catalog.FontCache().GetValue().IntValue(); number++)
            {
                Page page = SourceDocument.Pages.GetPage(number);
                segmentAligner.AlignPage(page);
                page.FreeMemory();
                if (page.LoadedResources != null)
                {
                    page.LoadedResources.FreeMemory();
                }
            }
        }
    }

    /// <summary>
    /// When modification is allowed and the font needs substitution, the segment's text is re-set
    /// with the substitute font file, and the font now in the graphics state is returned. Otherwise
    /// the input font is returned unchanged.
    /// </summary>
    private IFontHost ApplyPendingSubstitution(TextSegment3 segment, IFontHost font)
    {
        OptionsBase options = ObjectFactory7.CreateTyped(font);
        if (CanModify() && options.NeedsSubstitution())
        {
            FontSubstitution substitution = FontResolver8.GetSubstitutionForFont(font);
            string text = options.ResolveName(segment.GetCharacters().GetText());
            segment.CreateStyledRun(PdfObjectFactory.LoadFont(font.GetDocument(), substitution.GetFontFile()), true, true, text, FontFlags3.Default, font, null);
            font = segment.GetGraphicsState().GetFont();
        }

        return font;
    }

    private static bool HasPendingSubstitution(IFontHost font)
    {
        return ObjectFactory7.CreateTyped(font).NeedsSubstitution();
    }

    /// <summary>
    /// Validates a composite font: file specification, names at both levels, the CMap when the
    /// encoding entry is not a name, symbolic descriptor handling, CID-to-GID coverage, and finally
    /// the font program. Either a wrapper or a bare font file reaches this method.
    /// </summary>
    private void ValidateCompositeFont(TextCollector2 collector, int pageNumber, EntryCache cache, SignatureSlot slot)
    {
        IFontHost font = collector.GetContent();
        ProcessFileSpecification((FontResource)font, font.GetObjectId(), pageNumber, cache, ActionName());
        PdfFontWrapper wrapper = font as PdfFontWrapper;
        // ValidateFont only sends wrappers and font files here, so when wrapper is null the font
        // itself is the FontFile and fontFile is not null.
        FontFile fontFile = ((wrapper == null) ? (font as FontFile) : (wrapper.GetWrappedTarget() as FontFile));
        if (wrapper != null)
        {
            FixFontName(wrapper, pageNumber, cache, EncryptionName());
        }
        else
        {
            FixFontName((IFontHost)fontFile, fontFile.GetObjectId(), pageNumber, cache, EncryptionName());
        }

        INamedValueMap dictionary = font.GetDictionary();
        if (dictionary.ContainsKey(StringDecoder2.GetString(1580571784)) && dictionary[StringDecoder2.GetString(1580571784)].GetYuv() == null)
        {
            CheckCMap(fontFile, pageNumber, cache, slot);
        }

        // For symbolic fonts with an actual-text record, the content-operator hook runs. Without
        // one, a descriptor entry and its format are dropped, but only when deleting invalid
        // entries and the descriptor's value is not a ValueProvider2.
        if ((fontFile != null && fontFile.IsSymbolic()) || (wrapper != null && wrapper.IsSymbolic()))
        {
            ScriptSession resources = collector.GetResources() as ScriptSession;
            if (collector.HasActualTextRecord())
            {
                ProcessContentOperator(collector, pageNumber, cache, resources, fontFile, wrapper);
            }
            else if (ShouldDeleteInvalid())
            {
                AnnotationWrapper2 descriptor = font.GetDescriptor() as AnnotationWrapper2;
                if (descriptor != null && !(descriptor.Value() is ValueProvider2))
                {
                    descriptor.GetDictionary().RemoveChild(StringDecoder2.GetString(1581146954));
                    font.GetDescriptor().SetFormat(null);
                }
            }
        }

        // A bare font file is traced to its parent wrapper for the CID-to-GID check. The check is
        // skipped when there is no wrapper.
        if (collector.HasSpanRecord())
        {
            if (wrapper == null && fontFile != null)
            {
                wrapper = fontFile.ParentFont() as PdfFontWrapper;
            }

            if (wrapper != null)
            {
                CheckCidToGid(collector, wrapper, pageNumber, cache);
            }
        }

        if (wrapper != null && wrapper.GetDescriptor() != null)
        {
            CheckFontProgram(wrapper, StringDecoder2.GetString(1581146281), font.GetObjectId(), pageNumber, slot);
        }
        else
        {
            CheckFontProgram(fontFile, StringDecoder2.GetString(1581146281), font.GetObjectId(), pageNumber, slot);
        }
    }

    /// <summary>
    /// An empty rule name disables the check. The font's name is replaced when it does not survive
    /// a round trip, and the descriptor's root name is then set from that name. The order matters:
    /// the font is renamed first so the descriptor copies the new value.
    /// </summary>
    private void FixFontName(IFontHost font, int objectId, int pageNumber, EntryCache cache, string ruleName)
    {
        if (string.IsNullOrEmpty(ruleName))
        {
            return;
        }

        if (!CommonHelpers.IsRoundTripSafe(font.GetLayer()))
        {
            cache.AddEntry(StringDecoder2.GetString(1580487510), ruleName, font.GetObjectId(), pageNumber, string.Format(StringDecoder2.GetString(1581099387), StringDecoder2.GetString(1580230312), font.GetLayer()), true);
            if (CanModify())
            {
                font.GetLayer().SetValue(BuildFontName(font, objectId));
            }
        }

        if (font.GetDescriptor() != null && font.GetDescriptor().GetRoot() != null && !CommonHelpers.IsRoundTripSafe(font.GetDescriptor().GetRoot()))
        {
            cache.AddEntry(StringDecoder2.GetString(1580487510), ruleName, font.GetDescriptor().GetObjectId(), pageNumber, string.Format(StringDecoder2.GetString(1581099387), StringDecoder2.GetString(1580571882), font.GetDescriptor().GetRoot()), true);
            if (CanModify())
            {
                font.GetDescriptor().GetRoot().SetValue(font.GetLayer().GetValue());
            }
        }
    }

    /// <summary>
    /// Builds a replacement name: the full name plus a fixed separator when a full name exists,
    /// then the metrics author. Without metrics or an author, a fixed text and the object id are
    /// used instead. For example, with no full name and no metrics, the result is that text
    /// followed by "17" for object 17.
    /// </summary>
    private static string BuildFontName(IFontHost font, int objectId)
    {
        string text = ((!string.IsNullOrEmpty(font.GetFullName())) ? (font.GetFullName() + StringDecoder2.GetString(1580665414)) : string.Empty);
        if (font.GetMetrics() == null || string.IsNullOrEmpty(font.GetMetrics().Author()))
        {
            return text + StringDecoder2.GetString(1581099324) + objectId;
        }

        return text + font.GetMetrics().Author();
    }

    /// <summary>
    /// Both the wrapped target and the wrapper use the target's object id, so any fallback name
    /// built from the id is the same at both levels.
    /// </summary>
    private void FixFontName(PdfFontWrapper font, int pageNumber, EntryCache cache, string ruleName)
    {
        FixFontName((IFontHost)font.GetWrappedTarget(), font.GetWrappedTarget().GetObjectId(), pageNumber, cache, ruleName);
        FixFontName((IFontHost)font, font.GetWrappedTarget().GetObjectId(), pageNumber, cache, ruleName);
    }

    /// <summary>
    /// Only font files with a TextFontHandler layout are checked. A CMap with an empty registry or
    /// ordering is reported, and the font is converted and rendered, but only when the font file
    /// has a descriptor.
    /// </summary>
    private void CheckCMap(FontFile fontFile, int pageNumber, EntryCache cache, SignatureSlot slot)
    {
        if (fontFile == null)
        {
            return;
        }

        TextFontHandler handler = fontFile.GetTextLayout() as TextFontHandler;
        if (handler == null)
        {
            return;
        }

        FontBase cmap = handler.GetEncoding().GetCMap();
        if (string.IsNullOrEmpty(cmap.GetSource().GetRegistry()) || string.IsNullOrEmpty(cmap.GetSource().GetOrdering()))
        {
            if (fontFile.FontDescriptor() != null)
            {
                cache.AddEntry(StringDecoder2.GetString(1580487510), StructTreeName(), fontFile.GetObjectId(), pageNumber, string.Format(StringDecoder2.GetString(1581099461), DocumentAccess.GetDefaultSettings().DescribeFont(fontFile)), true);
                if (CanModify())
                {
                    GlyphHelper.ConvertAndRender(fontFile, slot);
                }
            }
        }
    }

    /// <summary>
    /// Default hook: checks the outline destination under the open-action label. Subclasses replace
    /// this for their own content rules.
    /// </summary>
    protected virtual void ProcessContentOperator(TextCollector2 collector, int pageNumber, EntryCache cache, ScriptSession resources, FontFile fontFile, PdfFontWrapper wrapper)
    {
        ProcessOutlineDestination(collector, pageNumber, cache, OpenActionName());
    }

    /// <summary>
    /// Reports missing glyph mappings. When modification is allowed, an unmapped font is always
    /// marked for patching. A mapped font is marked only when its mapping is not passthrough and
    /// its target already has branch targets that do not yet include this wrapper. For example,
    /// with target 10 holding {5} and wrapper 7, 7 is added and flags are set.
    /// </summary>
    private void CheckCidToGid(TextCollector2 collector, PdfFontWrapper wrapper, int pageNumber, EntryCache cache)
    {
        bool mapped = AreGlyphsMapped(wrapper, collector.GetActualTextRecord(), collector.GetGlyphs());
        int objectId = wrapper.GetObjectId();
        if (!mapped)
        {
            cache.AddEntry(StringDecoder2.GetString(1580487510), PagesName(), objectId, pageNumber, string.Format(StringDecoder2.GetString(1581099108), DocumentAccess.GetDefaultSettings().DescribeFont(collector.GetContent())), true);
        }

        if (!CanModify())
        {
            return;
        }

        int targetId = wrapper.GetWrappedTarget().GetObjectId();
        if (mapped)
        {
            if (wrapper.GetWrappedTarget().GetGlyphMapping().IsPassthrough())
            {
                return;
            }

            if (!PatchTracker.BranchTargets.TryGetValue(targetId, out List<int> targets) || targets.Contains(objectId))
            {
                return;
            }
        }

        ConversionFlags.SetModified(true);
        PatchTracker.AddBranchTarget(targetId, objectId);
        collector.GetFeatureFlags().SetModified(true);
    }

    /// <summary>
    /// Without a glyph mapping the result is false. A glyph collection that is fully mapped gives
    /// true; otherwise the glyph ids of the recorded characters are checked instead.
    /// </summary>
    private static bool AreGlyphsMapped(PdfFontWrapper wrapper, GlyphIdCollection glyphs, FontCharacterKey[] characters)
    {
        if (wrapper.GetWrappedTarget().GetGlyphMapping() == null)
        {
            return false;
        }

        if (glyphs != null && wrapper.GetWrappedTarget().GetGlyphMapping().AreAllMapped(glyphs.GetGlyphIds()))
        {
            return true;
        }

        List<int> list = new List<int>();
        foreach (FontCharacterKey key in characters)
        {
            list.Add((int)key.GetGlyphId());
        }

        return wrapper.GetWrappedTarget().GetGlyphMapping().AreAllMapped(list);
    }

    /// <summary>
    /// The font's text run must contain every key of the collector's PUA collection. If it does
    /// not, or is missing, it is reported and replaced by that collection when modification is
    /// allowed.
    /// </summary>
    private void CheckToUnicode(TextMeasurer7 font, TextCollector2 collector, int pageNumber, EntryCache cache)
    {
        if (font.GetDescriptor().GetTextRun() == null || !font.GetDescriptor().GetTextRun().ContainsAllKeysOf(collector.GetPuaCollection()))
        {
            cache.AddEntry(StringDecoder2.GetString(1580487510), ProfileName(), font.GetObjectId(), pageNumber, string.Format(StringDecoder2.GetString(1581099050), DocumentAccess.GetDefaultSettings().DescribeFont(font)), true);
            if (CanModify())
            {
                font.GetDescriptor().SetTextRun(collector.GetPuaCollection());
            }
        }
    }

    /// <summary>
    /// Simple fonts get a name check, the mark-info writer, and a subtype entry when the container
    /// name equals one specific value; then the encoding checks run.
    /// </summary>
    private void ValidateSimpleFont(SpectrumChannel font, int objectId, int pageNumber, EntryCache cache, SignatureSlot slot)
    {
        FixFontName((IFontHost)font, objectId, pageNumber, cache, EncryptionName());
        ObjectFactory7.CreateWriter(slot, MarkInfoName()).Run();
        if (font.GetContainer().GetYuv().GetValue() == StringDecoder2.GetString(1581099230))
        {
            font.GetDictionary().AddChild(StringDecoder2.GetString(1580230355), (IStreamObject)PdfObjectFactory.CreateName(StringDecoder2.GetString(1580665631)));
        }

        CheckFontEncoding(font, pageNumber.ToString(), slot);
    }

    /// <summary>
    /// Non-symbolic fonts with a descriptor have their encoding entry checked and their glyph
    /// coverage tested on the collected text. Symbolic fonts with a descriptor lose their encoding.
    /// Fonts without a descriptor are reported and get a new descriptor; the encoding is then
    /// removed or checked depending on whether the font is device-ready.
    /// </summary>
    private void CheckFontEncoding(SpectrumChannel font, string pageNumber, SignatureSlot slot)
    {
        if (font.GetDescriptor() != null && (font.GetDescriptor().GetStyle() & FontFlags.Symbolic) == 0)
        {
            CheckEncodingEntry(font, pageNumber, slot);
            if (HasAllSimpleGlyphs(font, new string[] { slot.Collector.GetTextRun().ToString() }))
            {
                return;
            }

            WriteReportEntry(StringDecoder2.GetString(1580487510), ProfileName(), font.GetObjectId()
                .ToString(), pageNumber, string.Format(StringDecoder2.GetString(1581099050), DocumentAccess.GetDefaultSettings().DescribeFont(font)), font.HasStrikeout());
            // Conversion happens only for fonts without a tagged element and only when
            // HasStrikeout is true; the report's removal flag uses the same HasStrikeout value.
            if (CanModify() && slot.Collector.GetTaggedElement() == null && font.HasStrikeout())
            {
                GlyphHelper.ConvertAndRender(font, slot);
            }
        }
        else
        {
            if (font.GetDescriptor() != null)
            {
                RemoveEncoding(font, pageNumber, slot);
                return;
            }

            WriteReportEntry(StringDecoder2.GetString(1580487510), MarkInfoName(), font.GetObjectId()
                .ToString(), pageNumber, string.Format(StringDecoder2.GetString(1581099247), DocumentAccess.GetDefaultSettings().DescribeFont(font)));
            if (CanModify())
            {
                bool ready = font.IsDeviceReady();
                if (ready)
                {
                    ObjectFactory7.CreateWriter(slot, MarkInfoName()).Run();
                }

                IDocumentElement descriptor = GlyphHelper.CreateTextStyle(font, ready);
                if (descriptor != null)
                {
                    font.SetDescriptor(descriptor);
                    if (ready)
                    {
                        RemoveEncoding(font, pageNumber, slot);
                    }
                    else
                    {
                        CheckEncodingEntry(font, pageNumber, slot);
                    }
                }
            }
        }
    }

    /// <summary>
    /// A missing encoding gets MacRoman. A name must be WinAnsi or MacRoman, and any other name is
    /// replaced by MacRoman. A dictionary's base encoding must be one of the same two, else it is
    /// set to MacRoman. A second key in the dictionary is reported, and when deleting invalid
    /// entries, the font's uses are processed and a ConversionAbortException ends this font's
    /// processing in ProcessFonts.
    /// </summary>
    private void CheckEncodingEntry(SpectrumChannel font, string pageNumber, SignatureSlot slot)
    {
        if (font.GetEncoding() == null)
        {
            ReportAndSetEncoding(font, pageNumber, StringDecoder2.GetString(1581099157));
            return;
        }

        if (font.GetEncoding().HasYuv())
        {
            if (font.GetEncoding().ToString() != KeywordTable2.FormatName(ImageFormat2.WinAnsiEncoding) && font.GetEncoding().ToString() != KeywordTable2.FormatName(ImageFormat2.MacRomanEncoding))
            {
                ReportAndSetEncoding(font, pageNumber, StringDecoder2.GetString(1581099859));
            }
        }
        else
        {
            INamedValueMap encoding = font.GetEncoding().GetDictionary();
            if (encoding != null && (!encoding.ContainsKey(StringDecoder2.GetString(1581129906)) || (encoding.GetChild(StringDecoder2.GetString(1581129906)).ToString() != KeywordTable2.FormatName(ImageFormat2.WinAnsiEncoding) && encoding.GetChild(StringDecoder2.GetString(1581129906)).ToString() != KeywordTable2.FormatName(ImageFormat2.MacRomanEncoding))))
            {
                WriteReportEntry(StringDecoder2.GetString(1580487510), MarkInfoName(), font.GetObjectId()
                    .ToString(), pageNumber, string.Format(StringDecoder2.GetString(1581099859), DocumentAccess.GetDefaultSettings().DescribeFont(font)));
                if (CanModify())
                {
                    // The old base encoding is removed before the new one is set, so the
                    // dictionary never holds two values for that key.
                    if (encoding.ContainsKey(StringDecoder2.GetString(1581129906)))
                    {
                        encoding.RemoveChild(StringDecoder2.GetString(1581129906));
                    }

                    encoding.SetChild(StringDecoder2.GetString(1581129906), (IStreamObject)PdfObjectFactory.CreateName(KeywordTable2.FormatName(ImageFormat2.MacRomanEncoding)));
                }
            }

            if (encoding != null && encoding.ContainsKey(StringDecoder2.GetString(1580212074)))
            {
                WriteReportEntry(StringDecoder2.GetString(1580487510), MarkInfoName(), font.GetObjectId()
                    .ToString(), pageNumber, string.Format(StringDecoder2.GetString(1581099802), DocumentAccess.GetDefaultSettings().DescribeFont(font)), ErrorAction == ConvertErrorAction.Delete);
                if (ShouldDeleteInvalid())
                {
                    GlyphHelper.ProcessSelectedItems(slot, font, slot.Collector.GetResources(), MarkInfoName());
                    throw new ConversionAbortException();
                }
            }
        }
    }

    /// <summary>
    /// Reports with the caller's message format and, when modification is allowed, writes MacRoman
    /// as the font's encoding entry.
    /// </summary>
    private void ReportAndSetEncoding(SpectrumChannel font, string pageNumber, string format)
    {
        WriteReportEntry(StringDecoder2.GetString(1580487510), MarkInfoName(), font.GetObjectId()
            .ToString(), pageNumber, string.Format(format, DocumentAccess.GetDefaultSettings().DescribeFont(font)));
        if (CanModify())
        {
            font.GetDictionary().AddChild(StringDecoder2.GetString(1580571784), (IStreamObject)PdfObjectFactory.CreateName(KeywordTable2.FormatName(ImageFormat2.MacRomanEncoding)));
        }
    }

    /// <summary>
    /// Reports and removes the encoding entry, but only when the font has one.
    /// </summary>
    private void RemoveEncoding(SpectrumChannel font, string pageNumber, SignatureSlot slot)
    {
        if (font.GetEncoding() != null)
        {
            WriteReportEntry(StringDecoder2.GetString(1580487510), MarkInfoName(), font.GetObjectId()
                .ToString(), pageNumber, string.Format(StringDecoder2.GetString(1581099927), DocumentAccess.GetDefaultSettings().DescribeFont(font)));
            if (CanModify())
            {
                font.GetDictionary().RemoveChild(StringDecoder2.GetString(1580571784));
            }
        }
    }

    /// <summary>
    /// An embedded font whose substitute family name is a keyword is swapped for a fallback font
    /// when modification is allowed, and the method returns at once, skipping every later check.
    /// Otherwise the name is checked, symbolic fonts get a ToUnicode check or the ignore hook, and
    /// the font program is checked.
    /// </summary>
    private void ValidateOtherFont(TextMeasurer7 font, int objectId, int pageNumber, EntryCache cache, SignatureSlot slot)
    {
        if (font.IsEmbedded() && KeywordTable2.IsKeyword(font.GetSubstitution().GetFontFile().GetFamilyName()) && CanModify())
        {
            FontSubstitution substitution = FontResolver8.GetFallbackSubstitution(font.GetSubstitution().GetFontFile().GetFamilyName());
            GlyphHelper.ProcessSelectedItems(slot, font, PdfObjectFactory.LoadFontFromCache(substitution.GetFontFile()), ProfileName());
            return;
        }

        FixFontName((IFontHost)font, objectId, pageNumber, cache, EncryptionName());
        if (font.IsSymbolic())
        {
            if (slot.Collector.HasPuaCollection())
            {
                CheckToUnicode(font, slot.Collector, pageNumber, slot.Options);
            }
            else
            {
                OnAnnotationIgnored(font);
            }
        }

        CheckFontProgram(font, StringDecoder2.GetString(1581149645), objectId, pageNumber, slot);
    }

    /// <summary>
    /// Default hook: removes one descriptor key and clears the descriptor's text run, so no stale
    /// mapping remains for a symbolic font without PUA data.
    /// </summary>
    protected virtual void OnAnnotationIgnored(TextMeasurer7 font)
    {
        if (font.GetDescriptor() != null && font.GetDescriptor() is AnnotationWrapper2 descriptor && descriptor.GetDictionary().ContainsKey(StringDecoder2.GetString(1581149274)))
        {
            descriptor.GetDictionary().RemoveChild(StringDecoder2.GetString(1581149274));
            font.GetDescriptor().SetTextRun(null);
        }
    }

    /// <summary>
    /// Returns true, with no report, when the descriptor has no C-children or the metrics context
    /// is not a FontRequest. Otherwise the font program is reported and, when modification is
    /// allowed, converted and rendered, and the result is false.
    /// </summary>
    protected virtual bool CheckFontProgram(FontResource font, string fontType, int objectId, int pageNumber, SignatureSlot slot)
    {
        if (font.GetDescriptor() == null || font.GetDescriptor().GetChildrenC() == null)
        {
            return true;
        }

        if (!(font.GetMetrics().Context() is FontRequest))
        {
            return true;
        }

        WriteReportEntry(StringDecoder2.GetString(1580487510), FontProgramRuleName(), objectId.ToString(), pageNumber.ToString(), string.Format(StringDecoder2.GetString(1581144946), (font is TextMeasurer7) ? StringDecoder2.GetString(1580665695) : StringDecoder2.GetString(1580228608), DocumentAccess.GetDefaultSettings().DescribeFont(font)));
        if (CanModify())
        {
            GlyphHelper.ConvertAndRender(font, slot);
        }

        return false;
    }

    /// <summary>
    /// Returns the font that should carry the segment. Invisible text keeps its font. Vertical
    /// fonts are first redirected to a remembered vertical font. A font with its program present is
    /// checked for glyph coverage and substituted if needed; otherwise it is substituted, resolved,
    /// reused or converted, depending on the embedding and optimisation options.
    /// </summary>
    private IFontHost EnsureFontEmbedded(FontResource font, string objectId, TextSegment3 segment, string pageNumber)
    {
        if (segment.GetGraphicsState().GetRenderingMode() == 3)
        {
            return font;
        }

        if (font.IsVerticalLayout() && verticalFonts.TryGetValue(font.GetObjectId(), out var vertical))
        {
            string name = segment.ResourceMap.GetFontName(vertical).GetValue();
            segment.ApplyStyleChange(vertical, name, false);
            font = (FontResource)segment.GetGraphicsState().GetFont();
        }

        if (IsFontProgramPresent(font))
        {
            IList<string> shownStrings = segment.GetShownStrings();
            if (HasAllGlyphs(font, shownStrings))
            {
                return font;
            }

            // A missing glyph is reported with a removal flag that is true only when a substitute
            // exists. Without a substitute, or when modification is not allowed, the original font
            // is kept.
            FontSubstitution fontSubstitution = FontResolver8.GetSubstitutionForFont(font);
            WriteReportEntry(StringDecoder2.GetString(1580487510), ProfileName(), objectId, pageNumber, string.Format(StringDecoder2.GetString(1581099050), DocumentAccess.GetDefaultSettings().DescribeFont(font)), fontSubstitution != null);
            if (!CanModify() || fontSubstitution == null)
            {
                return font;
            }

            segment.CreateStyledRun(PdfObjectFactory.LoadFont(font.GetDocument(), fontSubstitution.GetFontFile()), true, true, segment.GetCharacters().GetText(), FontFlags3.Default, font, null);
            return segment.GetGraphicsState().GetFont();
        }

        // When modifying, the font's subset flag is cleared and its program is replaced with the
        // metrics context under the descriptor's root name, before the embedding checks below.
        if (CanModify() && font.IsSubset())
        {
            IDocumentNode3 metrics = font.GetMetrics();
            font.SetSubset(false);
            font.ReplaceProgram(metrics.Context(), font.GetDescriptor().GetRoot());
        }

        if (!font.HasStrikeout())
        {
            return SubstituteFont(font, objectId, segment, pageNumber);
        }

        WriteReportEntry(StringDecoder2.GetString(1580487510), ProfileName(), objectId, pageNumber, string.Format(StringDecoder2.GetString(1581099606), DocumentAccess.GetDefaultSettings().DescribeFont(font)), isRemoved: true);
        if (!IsFontEmbedded((IFontHost)font))
        {
            WriteReportEntry(StringDecoder2.GetString(1580487510), ProfileName(), objectId, pageNumber, string.Format(StringDecoder2.GetString(1581099633), font.GetPostScriptName()), isRemoved: false);
            return font;
        }

        if (!CanModify())
        {
            return font;
        }

        // This condition is true when not optimising, or when optimising with neither exact-match
        // nor similar-font matching. Those cases go to ResolveFont, which reads the collected page
        // items; the reuse lists below are used only otherwise.
        if (!ConversionOptions.OptimizeFileSize || (ConversionOptions.OptimizeFileSize && !ConversionOptions.RequiresExactFontMatch() && !ConversionOptions.AllowsSimilarFonts()))
        {
            return ResolveFont(font, GetPageItems());
        }

        if (fontReplacements.ContainsKey(font.GetObjectId()))
        {
            string replacementName = segment.ResourceMap.GetFontName(fontReplacements[font.GetObjectId()]).GetValue();
            segment.ApplyStyleChange(fontReplacements[font.GetObjectId()], replacementName, false);
            return fontReplacements[font.GetObjectId()];
        }

        // In exact mode a candidate must compare Same. Otherwise any result other than
        // NeedContinue counts as a match. The first match is stored as the replacement and applied
        // to the segment.
        foreach (IFontHost item in uniqueFonts)
        {
            if (ConversionOptions.RequiresExactFontMatch() ? (ShapeComparer.Compare((IFontHost)font, item) == ComparisonResult.Same) : (ShapeComparer.Compare((IFontHost)font, item) != ComparisonResult.NeedContinue))
            {
                fontReplacements[font.GetObjectId()] = item;
                string itemName = segment.ResourceMap.GetFontName(item).GetValue();
                segment.ApplyStyleChange(item, itemName, false);
                return item;
            }
        }

        // With no match, the font is converted and added to uniqueFonts, so later fonts can be
        // matched against it.
        font = ConvertFont((IFontHost)font, GetPageItems(), out int _) as FontResource;
        uniqueFonts.Add(font);
        return font;
    }

    /// <summary>
    /// A font that does not report IsSubset is treated as having no program present. Wrappers are
    /// unwrapped. One subtype always counts as present; two subtypes need the descriptor's A or C
    /// child, two others need B or C, and one more needs C. A font of any other subtype counts as
    /// present.
    /// </summary>
    private static bool IsFontProgramPresent(IFontHost font)
    {
        if (!font.IsSubset())
        {
            return false;
        }

        if (font is PdfFontWrapper wrapper)
        {
            font = wrapper.GetWrappedTarget();
        }

        string subtype = font.GetContainer().GetValue();
        if (subtype == StringDecoder2.GetString(1580665675))
        {
            return true;
        }

        if (subtype == StringDecoder2.GetString(1580665695) || subtype == StringDecoder2.GetString(1581149819))
        {
            if (font.GetDescriptor() != null)
            {
                return font.GetDescriptor().GetChildrenA() != null || font.GetDescriptor().GetChildrenC() != null;
            }

            return false;
        }

        if (subtype == StringDecoder2.GetString(1580665631) || subtype == StringDecoder2.GetString(1580229009))
        {
            if (font.GetDescriptor() != null)
            {
                return font.GetDescriptor().GetChildrenB() != null || font.GetDescriptor().GetChildrenC() != null;
            }

            return false;
        }

        if (subtype == StringDecoder2.GetString(1581146151))
        {
            if (font.GetDescriptor() != null)
            {
                return font.GetDescriptor().GetChildrenC() != null;
            }

            return false;
        }

        return true;
    }

    /// <summary>
    /// With default substitution enabled, the font's metrics are used, or a substitute file is
    /// loaded when there are none; load errors are ignored. After re-styling the segment, a result
    /// with HasStrikeout is reported and embedded. Otherwise the substitute found by PostScript
    /// name is applied. With none, the font is recorded as missing and returned unchanged.
    /// </summary>
    private IFontHost SubstituteFont(FontResource font, string objectId, TextSegment3 segment, string pageNumber)
    {
        if (ConversionOptions.FontEmbeddingOptions.UseDefaultSubstitution)
        {
            IDocumentNode3 metrics = font.GetMetrics();
            if (metrics == null)
            {
                FontFile2 fontFile = FontResolver8.GetSubstitutionForFont(font)?.GetFontFile();
                if (fontFile != null)
                {
                    try
                    {
                        metrics = PdfObjectFactory.LoadFont(font.GetDocument(), fontFile);
                    }
                    catch (Exception)
                    {
                    }
                }
            }

            if (metrics != null)
            {
                segment.CreateStyledRun(metrics, false, true, segment.GetCharacters().GetText(), FontFlags3.Default, font, null);
                if (segment.GetGraphicsState().GetFont().HasStrikeout())
                {
                    WriteReportEntry(StringDecoder2.GetString(1580487510), ProfileName(), objectId, pageNumber, string.Format(StringDecoder2.GetString(1581099606), DocumentAccess.GetDefaultSettings().DescribeFont(font)), isRemoved: true);
                    return EmbedSubstitutedFont(segment.GetGraphicsState().GetFont(), objectId, pageNumber);
                }
            }
        }

        FontSubstitution fontSubstitution = FontResolver8.FindSubstitution(font.GetPostScriptName(), true, true);
        if (fontSubstitution != null)
        {
            return ApplySubstitution(fontSubstitution, font, objectId, segment, pageNumber);
        }

        ConversionOptions.AddMissingFont(font.GetPostScriptName());
        WriteReportEntry(StringDecoder2.GetString(1580487510), ProfileName(), objectId, pageNumber, string.Format(StringDecoder2.GetString(1581099606), DocumentAccess.GetDefaultSettings().DescribeFont(font)), isRemoved: false);
        return font;
    }

    /// <summary>
    /// Reports the substitution as a removal before anything changes. Inspect mode returns the
    /// original font. A substitute that cannot be embedded is reported and recorded as missing;
    /// otherwise the segment is re-styled with it and the new font is registered through GetFontId.
    /// </summary>
    private IFontHost ApplySubstitution(FontSubstitution substitution, IFontHost font, string objectId, TextSegment3 segment, string pageNumber)
    {
        WriteReportEntry(StringDecoder2.GetString(1580487510), ProfileName(), objectId, pageNumber, string.Format(StringDecoder2.GetString(1581099606), DocumentAccess.GetDefaultSettings().DescribeFont(font)), isRemoved: true);
        if (InspectOnly)
        {
            return font;
        }

        IDocumentNode3 metrics = PdfObjectFactory.LoadFont(font.GetDocument(), substitution.GetFontFile());
        if (!IsFontEmbedded(metrics))
        {
            WriteReportEntry(StringDecoder2.GetString(1580487510), ProfileName(), objectId, pageNumber, string.Format(StringDecoder2.GetString(1581099633), metrics.Author()), isRemoved: false);
            ConversionOptions.AddMissingFont(font.GetPostScriptName());
            return font;
        }

        segment.CreateStyledRun(metrics, false, true, segment.GetCharacters().GetText(), FontFlags3.Default, font, null);
        GetFontId(segment.GetGraphicsState().GetFont());
        return segment.GetGraphicsState().GetFont();
    }

    /// <summary>
    /// Returns the given font in every case. It reports fonts that cannot be embedded and registers
    /// the others through GetFontId when modification is allowed.
    /// </summary>
    private IFontHost EmbedSubstitutedFont(IFontHost font, string objectId, string pageNumber)
    {
        if (!IsFontEmbedded(font))
        {
            WriteReportEntry(StringDecoder2.GetString(1580487510), ProfileName(), objectId, pageNumber, string.Format(StringDecoder2.GetString(1581099633), font.GetPostScriptName()), isRemoved: false);
            return font;
        }

        if (CanModify())
        {
            GetFontId(font);
        }

        return font;
    }

    /// <summary>
    /// Fonts in the page resources are visited from 1 to Count. Entries without a host, and fonts
    /// that are vertical or waiting for substitution, are skipped. A new font gets a collector, and
    /// its face use count is raised when it is a subset with HasOverline. A known font records this
    /// page again, without the last-page check used in ProcessOperators.
    /// </summary>
    private void RegisterPageFonts(FontCollection fonts, Page page)
    {
        if (fonts == null)
        {
            return;
        }

        int limit = fonts.Count + 1;
        for (int i = 1; i < limit; i++)
        {
            Font font = fonts[i];
            if (font?.GetFontHost() == null)
            {
                continue;
            }

            IFontHost host = font.GetFontHost();
            if (GetSubstitutionState(host) != GlyphResolver.NORMAL)
            {
                continue;
            }

            if (!GetPageItems().ContainsKey(host.GetObjectId()))
            {
                GetPageItems()[host.GetObjectId()] = new TextCollector2(host, TextHandler, page.Number);
                if (host.IsSubset() && host.HasOverline())
                {
                    PdfStream face = UnitMath.SelectFace(host, host.GetDescriptor());
                    int faceId = face.GetPdfValue().GetObjectId();
                    if (PatchTracker.UseCounts.ContainsKey(faceId))
                    {
                        PatchTracker.UseCounts[faceId]++;
                    }
                    else
                    {
                        PatchTracker.UseCounts[faceId] = 1;
                    }
                }
            }
            else
            {
                GetPageItems()[host.GetObjectId()].RecordCode(page.Number);
            }
        }
    }

    /// <summary>
    /// Pages without resources are skipped. Rotation is set to None while the operators are
    /// processed, then restored, so text is extracted in the page's unrotated coordinates.
    /// </summary>
    private void ProcessPageText(Page page, EntryCache cache)
    {
        if (page == null || page.Resources == null)
        {
            return;
        }

        RegisterPageFonts(page.Resources.Fonts, page);
        Rotation rotation = page.Rotate;
        if (page.Rotate != Rotation.None)
        {
            page.Rotate = Rotation.None;
        }

        ProcessOperators(page, page.Contents, page.Resources, page.Number, cache);
        page.Rotate = rotation;
    }

    /// <summary>
    /// Vertical fonts count as already substituted, and fonts needing substitution as waiting.
    /// RegisterPageFonts creates collectors only for fonts in the NORMAL state.
    /// </summary>
    private GlyphResolver GetSubstitutionState(IFontHost font)
    {
        if (font.IsVerticalLayout())
        {
            return GlyphResolver.HAD_SUBSTITUTION;
        }

        if (HasPendingSubstitution(font))
        {
            return GlyphResolver.WAITING_SUBSTITUTION;
        }

        return GlyphResolver.NORMAL;
    }

    /// <summary>
    /// Reports encryption and decrypts when modification is allowed. Each segment whose region
    /// lacks a particular key is reported and given default values. When the catalog was modified
    /// and there are exactly two segments both holding that key, their first two snapshot elements
    /// are compared, and at most one mismatch entry is written.
    /// </summary>
    private void CheckEncryption()
    {
        ReportWriter.WriteStartElement(StringDecoder2.GetString(1580248164));
        if (SourceDocument.IsEncrypted)
        {
            WriteReportEntry(StringDecoder2.GetString(1580487510), StringDecoder2.GetString(1581097951), null, null, StringDecoder2.GetString(1581099574));
            if (CanModify())
            {
                SourceDocument.Decrypt();
            }
        }

        List<IStreamSurface> sections = GetCatalog().GetSegments();
        foreach (IStreamSurface item in sections)
        {
            INamedValueMap region = item.GetRegion();
            if (region[StringDecoder2.GetString(1580231791)] != null)
            {
                continue;
            }

            WriteReportEntry(StringDecoder2.GetString(1580487510), StringDecoder2.GetString(1581097951), null, null, StringDecoder2.GetString(1581099750));
            if (CanModify())
            {
                EncryptionHandler2.EnsureDefaultRecipients(region);
            }
        }

        if (Catalog.IsModified() && sections.Count == 2)
        {
            INamedValueMap first = sections[0].GetRegion();
            INamedValueMap second = sections[1].GetRegion();
            if (first[StringDecoder2.GetString(1580231791)] != null && second[StringDecoder2.GetString(1580231791)] != null)
            {
                for (int i = 0; i <= 1; i++)
                {
                    if (first[StringDecoder2.GetString(1580231791)].GetSdl().GetSnapshot()[i].ToString() != second[StringDecoder2.GetString(1580231791)].GetSdl().GetSnapshot()[i].ToString())
                    {
                        WriteReportEntry(StringDecoder2.GetString(1580487510), StringDecoder2.GetString(1581097951), null, null, StringDecoder2.GetString(1581099667));
                        break;
                    }
                }
            }
        }

        ReportWriter.WriteEndElement();
    }

    /// <summary>
    /// The trailer label is trimmed when modifying. If the second-to-last character of the original
    /// text is not the separator, the label is cut to end one character after the last separator.
    /// For example, with the last separator at index 5, the first 7 characters are kept. The stream
    /// must start with '%', or a report entry is written.
    /// </summary>
    private void CheckTrailer(IWeighted trailer)
    {
        ReportWriter.WriteStartElement(StringDecoder2.GetString(1580673156));
        string text = trailer.ToString();
        if (CanModify())
        {
            trailer.SetLabel(text.Trim());
        }

        char separator = System.Convert.ToChar(StringDecoder2.GetString(1580704052));
        if (CanModify() && text.Length > 2 && text[text.Length - 2] != separator)
        {
            trailer.SetLabel(text.Substring(0, text.LastIndexOf(separator) + 2));
        }

        if (System.Convert.ToChar(trailer.GetStream().ReadByte(), CultureInfo.InvariantCulture) != '%')
        {
            WriteReportEntry(StringDecoder2.GetString(1580487510), StringDecoder2.GetString(1581100356), null, null, StringDecoder2.GetString(1581102429));
        }

        ReportWriter.WriteEndElement();
    }

    /// <summary>
    /// Skipped in read-only mode and for objects at offset 0. Reads the bytes starting one before
    /// the object's offset. For object 12, generation 0, that is 2+1+3 = 6 bytes, ideally "\n12 0
    /// ". Index 0 must be CR or LF, index 3 (numberLength+1) whitespace, and index 5
    /// (numberLength+generationLength+2) whitespace. Text without the object number gives a single
    /// entry and stops.
    /// </summary>
    private void CheckObjectHeader(PdfDocument2 document, IChannelState obj)
    {
        if (SourceDocument.IsReadOnlyMode())
        {
            return;
        }

        if (obj.GetXrefEntry().GetOffset() != 0)
        {
            string objectNumber = obj.GetObjectId().ToString();
            int numberLength = objectNumber.Length;
            int generationLength = obj.Generation().ToString().Length;
            int length = numberLength + generationLength + 3;
            string text = ReadText(document, System.Convert.ToInt32(obj.GetXrefEntry().GetOffset() - 1), length);
            if (!text.Contains(objectNumber))
            {
                WriteReportEntry(StringDecoder2.GetString(1580487510), null, objectNumber, null, StringDecoder2.GetString(1581102458));
                return;
            }

            if (text[0] != '\r' && text[0] != '\n')
            {
                WriteReportEntry(StringDecoder2.GetString(1580487510), ViewerPreferencesName(), objectNumber, null, StringDecoder2.GetString(1581102532));
            }

            if (!char.IsWhiteSpace(text[numberLength + 1]))
            {
                WriteReportEntry(StringDecoder2.GetString(1580487510), ViewerPreferencesName(), objectNumber, null, StringDecoder2.GetString(1581102581));
            }

            if (text.Length > numberLength + generationLength + 2 && !char.IsWhiteSpace(text[numberLength + generationLength + 2]))
            {
                WriteReportEntry(StringDecoder2.GetString(1580487510), ViewerPreferencesName(), objectNumber, null, StringDecoder2.GetString(1581102155));
            }
        }
    }

    /// <summary>
    /// The bytes are decoded with StreamReader's default UTF-8 encoding, which is enough for the
    /// ASCII header text that CheckObjectHeader compares.
    /// </summary>
    private static string ReadText(PdfDocument2 document, int offset, int length)
    {
        byte[] array = new byte[length];
        document.ReadBlock(array, offset, 0, length);
        using Stream stream = new MemoryStream(array);
        using StreamReader streamReader = new StreamReader(stream);
        return streamReader.ReadToEnd();
    }

    private bool IsForbiddenFilter(INamedValue filter)
    {
        string name = filter.GetValue();
        return GetExtraRulesCached().Contains(name);
    }

    /// <summary>
    /// An array of filters is forbidden if any of its elements is a forbidden name; a single entry
    /// is tested as a name.
    /// </summary>
    private bool HasForbiddenFilter(IStreamObject filter)
    {
        IMutableNodeList filters = filter.GetSdl();
        if (filters != null)
        {
            foreach (IStreamObject item in filters)
            {
                if (IsForbiddenFilter(item.GetYuv()))
                {
                    return true;
                }
            }

            return false;
        }

        return IsForbiddenFilter(filter.GetYuv());
    }

    /// <summary>
    /// Objects that are not layered-content streams only get their resources checked. Streams also
    /// get a length comparison between the numeric entry and the source's actual length, a filter
    /// check that re-encodes forbidden filters when modifying, and a report for each
    /// external-stream key present.
    /// </summary>
    private void CheckStreamObject(IChannelState obj)
    {
        if (!(obj.Value() is LayeredContent))
        {
            INamedValueMap plainDictionary = obj.GetDictionary();
            if (plainDictionary != null)
            {
                CheckResources(plainDictionary, obj.GetObjectId().ToString());
            }

            return;
        }

        PdfStream stream = (PdfStream)(object)obj.Value();
        INamedValueMap dictionary = obj.GetDictionary();
        string objectId = obj.GetObjectId().ToString();
        using (stream.GetStream())
        {
        }

        if (((INamedValueMap)stream)[StringDecoder2.GetString(1580350018)] != null && System.Convert.ToInt32(((NumericValue4)(object)((INamedValueMap)stream)[StringDecoder2.GetString(1580350018)]).Precision(), CultureInfo.InvariantCulture) != stream.Source().GetLength())
        {
            WriteReportEntry(StringDecoder2.GetString(1580487510), RoleMapName(), objectId, null, StringDecoder2.GetString(1581102087));
        }

        IStreamObject filter = dictionary[StringDecoder2.GetString(1580232699)];
        if (filter != null && HasForbiddenFilter(filter))
        {
            if (CanModify())
            {
                ReencodeImage(stream.Source(), dictionary);
            }

            WriteReportEntry(StringDecoder2.GetString(1580487510), FilterRuleName(), objectId, null, StringDecoder2.GetString(1581102134));
        }

        for (int i = 0; i < externalStreamKeys.Length; i++)
        {
            if (dictionary[externalStreamKeys[i]] != null)
            {
                WriteReportEntry(StringDecoder2.GetString(1580487510), RoleMapName(), objectId, null, string.Format(StringDecoder2.GetString(1581102313), externalStreamKeys[i]));
            }
        }

        CheckResources(dictionary, obj.GetObjectId().ToString());
    }

    /// <summary>
    /// Checks the graphics states and XObjects named in a dictionary's resources. A missing or
    /// non-dictionary resources entry ends the check.
    /// </summary>
    private void CheckResources(INamedValueMap dictionary, string objectId)
    {
        if (!dictionary.ContainsKey(StringDecoder2.GetString(1580206073)))
        {
            return;
        }

        INamedValueMap resources = dictionary[StringDecoder2.GetString(1580206073)].GetDictionary();
        if (resources == null)
        {
            return;
        }

        if (resources.ContainsKey(StringDecoder2.GetString(1580250524)))
        {
            INamedValueMap states = resources[StringDecoder2.GetString(1580250524)].GetDictionary();
            if (states != null)
            {
                CheckExtGStates(states, objectId);
            }
        }

        if (resources.ContainsKey(StringDecoder2.GetString(1580231889)))
        {
            INamedValueMap xobjects = resources[StringDecoder2.GetString(1580231889)].GetDictionary();
            if (xobjects != null)
            {
                CheckXObjects(xobjects);
            }
        }
    }

    /// <summary>
    /// Each graphics-state dictionary is wrapped in a RecordCache so CheckColorSpaces can read it
    /// as a property bag.
    /// </summary>
    private void CheckExtGStates(INamedValueMap states, string objectId)
    {
        foreach (string item in states.Keys())
        {
            INamedValueMap state = states[item].GetDictionary();
            if (state != null)
            {
                CheckColorSpaces(new RecordCache(state), objectId, null);
            }
        }
    }

    /// <summary>
    /// For each XObject whose dictionary has the colour-space key, that entry is checked for the
    /// source device space. Its object id is reported when the XObject is indirect.
    /// </summary>
    private void CheckXObjects(INamedValueMap xobjects)
    {
        foreach (string item in xobjects.Keys())
        {
            IStreamObject xobject = xobjects[item];
            INamedValueMap dictionary = xobject.GetDictionary();
            if (dictionary != null && dictionary.ContainsKey(StringDecoder2.GetString(1580231921)))
            {
                string objectId = (xobject.HasWav() ? xobject.GetWav().GetObjectId().ToString() : null);
                ReplaceColorSpace(dictionary, StringDecoder2.GetString(1580231921), objectId, null);
            }
        }
    }

    /// <summary>
    /// Despite the list's name, a dictionary counts as forbidden when its value under the checked
    /// key is in GetAllowedKeys; dictionaries without that key never do.
    /// </summary>
    private bool IsForbiddenType(INamedValueMap dictionary)
    {
        if (dictionary.ContainsKey(StringDecoder2.GetString(1580566002)))
        {
            return GetAllowedKeysCached().Contains(dictionary[StringDecoder2.GetString(1580566002)].ToString());
        }

        return false;
    }

    /// <summary>
    /// Returns null for a missing specification, missing contents, or any exception while opening
    /// the contents as a document.
    /// </summary>
    protected Document LoadDocument(FileSpecification fileSpecification)
    {
        Document result = null;
        if (fileSpecification != null && fileSpecification.Contents != null)
        {
            try
            {
                result = new Document(fileSpecification.Contents);
            }
            catch (Exception)
            {
                result = null;
            }
        }

        return result;
    }

    /// <summary>
    /// Loads every object in the resource store. Objects that fail to load are removed from the
    /// table and skipped. Each loaded object is validated and sorted into buckets; most
    /// dictionaries also get stream and header checks. The buckets are then processed in a fixed
    /// order, followed by graphics-state and inline-image checks.
    /// </summary>
    protected virtual void ApplyFormat()
    {
        ReportWriter.WriteStartElement(StringDecoder2.GetString(1580409332));
        List<IChannelState> xobjects = new List<IChannelState>();
        List<IChannelState> forbidden = new List<IChannelState>();
        List<IChannelState> widgets = new List<IChannelState>();
        List<IChannelState> embeddedFiles = new List<IChannelState>();
        List<IChannelState> fileSpecifications = new List<IChannelState>();
        List<IChannelState> functions = new List<IChannelState>();
        List<IChannelState> metadataStreams = new List<IChannelState>();
        List<IChannelState> associatedFiles = new List<IChannelState>();
        ConstraintValidator validator = new ConstraintValidator(this);
        foreach (RecordHeader6 header in GetResourceStore().GetEntries())
        {
            IChannelState obj;
            try
            {
                obj = Catalog.GetObjectTable().LoadObject(header);
            }
            catch (Exception)
            {
                Catalog.GetObjectTable().RemoveObject(header);
                continue;
            }

            if (obj != null)
            {
                validator.Validate(obj);
                // ClassifyObject returns false only for objects without a dictionary, so stream
                // and header checks run for every other object, including those it placed in a
                // bucket.
                if (ClassifyObject(obj, forbidden, xobjects, fileSpecifications, embeddedFiles, widgets, functions, metadataStreams, associatedFiles))
                {
                    CheckStreamObject(obj);
                    CheckObjectHeader(GetCatalog(), obj);
                }
            }
        }

        ReportWriter.WriteEndElement();
        CheckImages(xobjects);
        CheckForbiddenObjects(forbidden);
        ProcessFunctions(functions);
        ProcessMetadataStreams(metadataStreams);
        ReportWriter.WriteStartElement(StringDecoder2.GetString(1581159624));
        ValidateEmbeddedFiles(SourceDocument.EmbeddedFiles);
        ProcessAssociatedFiles(associatedFiles);
        // File specifications and the embedded-files preprocessing run only when the catalog has a
        // names dictionary.
        if (Catalog.AcroForm().GetNames(false) != null)
        {
            ProcessFileSpecifications(fileSpecifications);
            OnPreprocess(embeddedFiles);
        }

        ReportWriter.WriteEndElement();
        CheckPageExtGStates();
        FixInlineImages();
    }

    /// <summary>
    /// Inline image parameters are key/value pairs at even and odd indexes. One boolean key set to
    /// true is reported and set to false. An intent name outside allowedIntents is reported and
    /// replaced by the first allowed intent. Only changed operators are rebuilt, and each page's
    /// replacements are written in one batch with updates suppressed.
    /// </summary>
    private void FixInlineImages()
    {
        foreach (int key in GetImagePlacements().Keys)
        {
            Dictionary<int, Operator> dictionary = new Dictionary<int, Operator>();
            foreach (ImagePlacement item in GetImagePlacements()[key])
            {
                if (!item.HasInlineImage())
                {
                    continue;
                }

                Operators.ID id = item.Operator as Operators.ID;
                if (id == null)
                {
                    continue;
                }

                bool changed = false;
                for (int i = 0; i < id.Parameters.Count; i += 2)
                {
                    string text = id.Parameters[i].GetString();
                    PdfValue value = id.Parameters[i + 1];
                    if (text == StringDecoder2.GetString(1580727643))
                    {
                        if (value.Kind == ValueKind.Boolean && value.GetBool())
                        {
                            WriteReportEntry(StringDecoder2.GetString(1580487510), NameTreeName(), null, key.ToString(), StringDecoder2.GetString(1581102238));
                            if (CanModify())
                            {
                                id.Parameters[i + 1] = new PdfValue(false);
                                changed = true;
                            }
                        }
                    }
                    else if (text == StringDecoder2.GetString(1581160569))
                    {
                        string intent = ((value.Kind == ValueKind.Name) ? value.GetString() : null);
                        if (intent != null && !allowedIntents.Contains(intent))
                        {
                            WriteReportEntry(StringDecoder2.GetString(1580487510), NumberTreeName(), null, key.ToString(), string.Format(StringDecoder2.GetString(1581102258), intent));
                            if (CanModify())
                            {
                                id.Parameters[i + 1] = new PdfValue(StringDecoder2.GetString(1580222403));
                                changed = true;
                            }
                        }
                    }
                }

                if (changed)
                {
                    // Rebuilt operators are keyed by their index in the page contents, so each one
                    // replaces its original at the same position.
                    Operator op = id.Rebuild();
                    dictionary[id.Index] = op;
                }
            }

            if (dictionary.Count > 0)
            {
                using (OperatorCollection operatorCollection = SourceDocument.Pages.GetPage(key).Contents)
                {
                    try
                    {
                        operatorCollection.SuppressUpdate();
                        foreach (int index in dictionary.Keys)
                        {
                            operatorCollection[index] = dictionary[index];
                        }
                    }
                    finally
                    {
                        operatorCollection.ResumeUpdate();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Each XMP stream found by the object scan is parsed, repaired, stripped of empty extension
    /// schemas and unknown keys, and, when modification is allowed, written back with all its
    /// schemas saved one after another.
    /// </summary>
    private void ProcessMetadataStreams(List<IChannelState> streams)
    {
        ReportWriter.WriteStartElement(StringDecoder2.GetString(1581223629));
        foreach (IChannelState item in streams)
        {
            PdfStream stream = item.GetAbma();
            if (stream == null)
            {
                continue;
            }

            using (IStreamSession source = stream.Source())
            {
                XmpDictionary xmp = new XmpDictionary(stream.Source().GetReadStream());
                string objectId = item.GetObjectId().ToString();
                FixXmpMetadata(xmp, GraphicsStateName(), objectId);
                RemoveEmptyExtensionSchemas(xmp.GetExtensionSchemas(), objectId);
                RemoveUnknownXmpKeys(xmp);
                if (CanModify())
                {
                    MemoryStream memoryStream = new MemoryStream();
                    for (int i = 0; i < xmp.GetSchemaCount(); i++)
                    {
                        xmp.SaveSchema(memoryStream, i);
                    }

                    stream.Source().Write(ResultFactory3.CreateByKind(ObjectKind3.Default), stream, memoryStream);
                }
            }
        }

        ReportWriter.WriteEndElement();
    }

    /// <summary>
    /// Results are cached by the specification's indirect object id. Only files with one specific
    /// extension are opened and checked; any other file is reported and counts as invalid. A
    /// missing Unicode name is reported and copied from the plain name. The result is true only
    /// when a document was loaded and validated or converted.
    /// </summary>
    protected virtual bool ValidateFileSpec(FileSpecification fileSpecification)
    {
        if (fileSpecification.GetReference() != null && GetFileSpecCache().TryGetValue(fileSpecification.GetReference().GetObjectId(), out var value))
        {
            return value;
        }

        Document document = null;
        string objectId = GetFileObjectId(fileSpecification);
        string fileName = GetFileName(fileSpecification);
        if (string.Equals(Path.GetExtension(fileName), StringDecoder2.GetString(1580280408), StringComparison.InvariantCultureIgnoreCase))
        {
            document = ValidateEmbeddedDocument(fileSpecification, objectId, fileName);
        }
        else
        {
            WriteReportEntry(StringDecoder2.GetString(1580487510), FileRelationshipLabel(), objectId, null, string.Format(StringDecoder2.GetString(1581102899), fileName), ShouldDeleteInvalid());
        }

        if (string.IsNullOrEmpty(fileSpecification.UnicodeName))
        {
            WriteReportEntry(StringDecoder2.GetString(1580487510), FileRelationshipLabel(), objectId, null, string.Format(StringDecoder2.GetString(1581097473), fileName), isRemoved: true);
            if (CanModify())
            {
                fileSpecification.UnicodeName = fileSpecification.Name;
            }
        }

        bool valid = document != null;
        if (fileSpecification.GetReference() != null)
        {
            GetFileSpecCache().Add(fileSpecification.GetReference().GetObjectId(), valid);
        }

        return valid;
    }

    /// <summary>
    /// Prefers the Unicode name and falls back to the plain name when it is null or empty.
    /// </summary>
    protected static string GetFileName(FileSpecification fileSpecification)
    {
        if (string.IsNullOrEmpty(fileSpecification.UnicodeName))
        {
            return fileSpecification.Name;
        }

        return fileSpecification.UnicodeName;
    }

    protected static string GetFileObjectId(FileSpecification fileSpecification)
    {
        if (fileSpecification.GetReference() == null)
        {
            return null;
        }

        return fileSpecification.GetReference().GetObjectId().ToString();
    }

    /// <summary>
    /// Returns null when the document cannot be loaded. A document whose declared format is
    /// acceptable is validated against that format. On failure, one element of the validation XML
    /// is copied into the report with a fixed text substitution. A document that did not validate
    /// is then converted, and null is returned if conversion fails.
    /// </summary>
    private Document ValidateEmbeddedDocument(FileSpecification fileSpecification, string objectId, string fileName)
    {
        Document document = LoadDocument(fileSpecification);
        if (document == null)
        {
            WriteReportEntry(StringDecoder2.GetString(1580487510), FileRelationshipLabel(), objectId, null, string.Format(StringDecoder2.GetString(1581103075), fileName), ShouldDeleteInvalid());
            return null;
        }

        bool valid = false;
        PdfFormat? pdfFormat = document.GetPdfaFormat();
        if (pdfFormat.HasValue && IsCompliantFormat(document, pdfFormat))
        {
            MemoryStream memoryStream = new MemoryStream();
            valid = document.Validate(memoryStream, pdfFormat.Value);
            if (!valid)
            {
                WriteReportEntry(StringDecoder2.GetString(1580487510), FileRelationshipLabel(), objectId, null, string.Format(StringDecoder2.GetString(1581103037), fileName), isRemoved: true);
                memoryStream.Seek(0L, SeekOrigin.Begin);
                XmlDocument xmlDocument = new XmlDocument();
                xmlDocument.Load(memoryStream);
                XmlNode xmlNode = xmlDocument.GetElementsByTagName(StringDecoder2.GetString(1580459718))[0];
                ReportWriter.WriteRaw(xmlNode.OuterXml.Replace(StringDecoder2.GetString(1581102707), StringDecoder2.GetString(1581102613)));
            }
        }

        if (!valid && !ConvertEmbeddedDocument(document, fileSpecification, objectId, fileName))
        {
            return null;
        }

        return document;
    }

    /// <summary>
    /// Default: every embedded document is converted to PDF_A_2B, whatever its version.
    /// </summary>
    protected virtual PdfFormat SelectPdfFormat(double version)
    {
        return PdfFormat.PDF_A_2B;
    }

    /// <summary>
    /// The conversion log goes to a throwaway memory stream. On success the converted document is
    /// saved and replaces the specification's contents; on failure a report entry is written and
    /// the contents stay as they were.
    /// </summary>
    protected bool ConvertEmbeddedDocument(Document document, FileSpecification fileSpecification, string objectId, string fileName)
    {
        bool converted = document.Convert(new MemoryStream(), SelectPdfFormat(document.rawDocument.Zoom()), ErrorAction);
        if (converted)
        {
            MemoryStream memoryStream = new MemoryStream();
            document.Save(memoryStream);
            fileSpecification.Contents = memoryStream;
        }
        else
        {
            WriteReportEntry(StringDecoder2.GetString(1580487510), FileRelationshipLabel(), objectId, null, string.Format(StringDecoder2.GetString(1581102652), fileName), ShouldDeleteInvalid());
        }

        return converted;
    }

    /// <summary>
    /// Validates the named embedded files and the given file objects. Invalid ones are collected
    /// first and deleted afterwards, so neither collection changes while it is being enumerated.
    /// Deletion happens only when invalid entries are to be deleted.
    /// </summary>
    protected void ValidateAttachments(List<IChannelState> files)
    {
        List<string> invalidKeys = new List<string>();
        List<IChannelState> invalidObjects = new List<IChannelState>();
        if (SourceDocument.EmbeddedFiles.HasEntries())
        {
            foreach (string key in SourceDocument.EmbeddedFiles.Keys)
            {
                FileSpecification fileSpecification = SourceDocument.EmbeddedFiles[key];
                if (!ValidateFileSpec(fileSpecification))
                {
                    invalidKeys.Add(key);
                }
            }
        }

        foreach (IChannelState item in files)
        {
            FileSpecification fileSpecification = new FileSpecification((IStreamObject)item);
            if (!ValidateFileSpec(fileSpecification))
            {
                invalidObjects.Add(item);
            }
        }

        if (ShouldDeleteInvalid())
        {
            foreach (string key in invalidKeys)
            {
                SourceDocument.EmbeddedFiles.DeleteByKey(key);
            }

            foreach (IChannelState item in invalidObjects)
            {
                Catalog.AcroForm().GetObjectTable().RemoveObject(item);
            }
        }
    }

    /// <summary>
    /// The checks run in a fixed order: forbidden type first, then XObject, function and
    /// associated-file types, then widget-like annotations and metadata streams, which return at
    /// once. The remaining objects go to file specifications or embedded files by key. Objects
    /// without a dictionary return false, and every other object returns true.
    /// </summary>
    private bool ClassifyObject(IChannelState obj, List<IChannelState> forbidden, List<IChannelState> xobjects, List<IChannelState> fileSpecifications, List<IChannelState> embeddedFiles, List<IChannelState> widgets, List<IChannelState> functions, List<IChannelState> metadataStreams, List<IChannelState> associatedFiles)
    {
        INamedValueMap dictionary = obj.GetDictionary();
        if (dictionary == null)
        {
            return false;
        }

        string type = (dictionary.ContainsKey(StringDecoder2.GetString(1580725613)) ? dictionary[StringDecoder2.GetString(1580725613)].ToString() : string.Empty);
        if (IsForbiddenType(dictionary))
        {
            forbidden.Add(obj);
        }
        else if (type == StringDecoder2.GetString(1580250535))
        {
            xobjects.Add(obj);
        }
        else if (type == StringDecoder2.GetString(1580292658))
        {
            functions.Add(obj);
        }
        else if (type == StringDecoder2.GetString(1581204499))
        {
            associatedFiles.Add(obj);
        }
        else
        {
            if (type == StringDecoder2.GetString(1581216303) && (dictionary[StringDecoder2.GetString(1580727373)] != null || dictionary[StringDecoder2.GetString(1580446593)] != null) && dictionary[StringDecoder2.GetString(1580230355)] != null && (dictionary[StringDecoder2.GetString(1580230355)].ToString() == StringDecoder2.GetString(1581219144) || dictionary[StringDecoder2.GetString(1580230355)].ToString() == StringDecoder2.GetString(1581097767)))
            {
                widgets.Add(obj);
                return true;
            }

            if (type == StringDecoder2.GetString(1581192042))
            {
                // The metadata stream that the catalog itself points to is not added, since
                // ProcessMetadata handles it; every other metadata stream is.
                if (Catalog.AcroForm().GetLayout() == null || Catalog.AcroForm().GetLayout().GetPdfValue() == null || obj.GetObjectId() != Catalog.AcroForm().GetLayout().GetPdfValue().GetObjectId())
                {
                    metadataStreams.Add(obj);
                    return true;
                }
            }

            if (dictionary[StringDecoder2.GetString(1581159624)] != null)
            {
                fileSpecifications.Add(obj);
            }
            else if (dictionary[StringDecoder2.GetString(1581218486)] != null)
            {
                embeddedFiles.Add(obj);
            }
        }

        return true;
    }

    /// <summary>
    /// Skipped in inspect mode. Functions whose numeric entry under one key equals 2 are passed to
    /// the AddHandlers hook.
    /// </summary>
    private void ProcessFunctions(List<IChannelState> functions)
    {
        if (InspectOnly)
        {
            return;
        }

        foreach (IChannelState item in functions)
        {
            INamedValueMap dictionary = item.GetDictionary();
            if (dictionary != null && dictionary.ContainsKey(StringDecoder2.GetString(1580231879)) && dictionary[StringDecoder2.GetString(1580231879)].GetSm().IntValue() == 2)
            {
                this.AddHandlers(dictionary);
            }
        }
    }

    protected virtual void AddHandlers(INamedValueMap dictionary)
    {
    }

    /// <summary>
    /// Looks up an array inside a nested dictionary. Non-integer numbers that the descriptor does
    /// not allow are replaced with integers, rounding halves away from zero: 2.5 becomes 3 and -2.5
    /// becomes -3.
    /// </summary>
    protected static void AddHandlers(INamedValueMap dictionary, IFontDescriptor descriptor)
    {
        INamedValueMap xobjects = ((!dictionary.ContainsKey(StringDecoder2.GetString(1580231889))) ? null : (dictionary[StringDecoder2.GetString(1580231889)].GetDictionary()));
        if (xobjects == null)
        {
            return;
        }

        IMutableNodeList values = ((!xobjects.ContainsKey(StringDecoder2.GetString(1580231808))) ? null : (xobjects[StringDecoder2.GetString(1580231808)].GetSdl()));
        if (values == null)
        {
            return;
        }

        for (int i = 0; i < values.GetCount(); i++)
        {
            INumericValue number = values[i].GetSm();
            if (CommonHelpers.IsNonInteger(number.Precision()) && !descriptor.IsAllowedValue(number.Precision()))
            {
                values[i] = PdfObjectFactory.CreateNumber((int)Math.Round(number.Precision(), MidpointRounding.AwayFromZero));
            }
        }
    }

    /// <summary>
    /// Only pages whose group is a transparency group are passed to CheckPageContent.
    /// </summary>
    private void CheckTransparencyGroups()
    {
        int count = SourceDocument.Pages.Count;
        for (int number = 1; number <= count; number++)
        {
            Page page = SourceDocument.Pages.GetPage(number);
            if (page != null && page.Group != null && page.Group.IsTransparency())
            {
                CheckPageContent(page, number);
            }
        }
    }

    /// <summary>
    /// Default: the page resources' entry under a fixed key is checked for the source device colour
    /// space. Subclasses can add further checks.
    /// </summary>
    protected virtual void CheckPageContent(Page page, int pageNumber)
    {
        ReplaceColorSpace(page.PageNode.GetResources().ToDictionary(), StringDecoder2.GetString(1580271814), null, pageNumber.ToString());
    }

    protected virtual void CheckResourceEntry(int objectId, INamedValueMap dictionary, IStreamObject entry)
    {
        ReplaceColorSpace(entry.GetDictionary(), StringDecoder2.GetString(1580271814), objectId.ToString(), null);
    }

    /// <summary>
    /// For image XObjects, a boolean flag set to true is reported and cleared, forbidden keys are
    /// removed, a disallowed intent is replaced by the first allowed one, and the colour space is
    /// checked. Other XObjects only have their form-only keys reported. Every XObject then has one
    /// key reported and its graphics states, colour spaces and group entry checked.
    /// </summary>
    private void CheckImages(List<IChannelState> xobjects)
    {
        ReportWriter.WriteStartElement(StringDecoder2.GetString(1581102837));
        foreach (IChannelState item in xobjects)
        {
            INamedValueMap dictionary = item.GetDictionary();
            if (dictionary[StringDecoder2.GetString(1580230355)] != null && dictionary[StringDecoder2.GetString(1580230355)].GetYuv().GetKey() == StringDecoder2.GetString(1580461630))
            {
                if (dictionary[StringDecoder2.GetString(1580223422)] != null && dictionary[StringDecoder2.GetString(1580223422)].GetFwk().GetFlag())
                {
                    WriteReportEntry(StringDecoder2.GetString(1580487510), NameTreeName(), item.GetPdfValue().GetObjectId()
                        .ToString(), null, StringDecoder2.GetString(1581102238), isRemoved: true);
                    if (CanModify())
                    {
                        dictionary[StringDecoder2.GetString(1580223422)].GetFwk().SetFlag(false);
                    }
                }

                for (int i = 0; i < forbiddenImageKeys.Length; i++)
                {
                    if (dictionary[forbiddenImageKeys[i]] != null)
                    {
                        if (CanModify())
                        {
                            dictionary.RemoveChild(forbiddenImageKeys[i]);
                        }

                        WriteReportEntry(StringDecoder2.GetString(1580487510), NameTreeName(), item.GetPdfValue().GetObjectId()
                            .ToString(), null, string.Format(StringDecoder2.GetString(1581102730), forbiddenImageKeys[i]), isRemoved: true);
                    }
                }

                INamedValue intent = ((!dictionary.ContainsKey(StringDecoder2.GetString(1581160569))) ? null : (dictionary[StringDecoder2.GetString(1581160569)].GetYuv()));
                if (intent != null && !allowedIntents.Contains(intent.GetValue()))
                {
                    WriteReportEntry(StringDecoder2.GetString(1580487510), NumberTreeName(), item.GetPdfValue().GetObjectId()
                        .ToString(), null, string.Format(StringDecoder2.GetString(1581102258), intent), isRemoved: true);
                    if (CanModify())
                    {
                        dictionary.AddChild(StringDecoder2.GetString(1581160569), (IStreamObject)PdfObjectFactory.CreateName(StringDecoder2.GetString(1580222403)));
                    }
                }

                ReplaceColorSpace(dictionary, StringDecoder2.GetString(1580231921), item.GetObjectId()
                    .ToString(), null);
            }
            else
            {
                for (int i = 0; i < formOnlyKeys.Length; i++)
                {
                    if (dictionary[formOnlyKeys[i]] != null)
                    {
                        WriteReportEntry(StringDecoder2.GetString(1580487510), OutlineName(), item.GetObjectId()
                            .ToString(), null, string.Format(StringDecoder2.GetString(1581102782), formOnlyKeys[i]), isRemoved: true);
                    }
                }
            }

            if (dictionary[StringDecoder2.GetString(1581160872)] != null)
            {
                WriteReportEntry(StringDecoder2.GetString(1580487510), PageLabelsName(), item.GetObjectId().ToString(), null, StringDecoder2.GetString(1581101422));
            }

            INamedValueMap resources = (dictionary.ContainsKey(StringDecoder2.GetString(1580206073)) ? dictionary[StringDecoder2.GetString(1580206073)].GetDictionary() : null);
            if (resources != null)
            {
                if (resources.ContainsKey(StringDecoder2.GetString(1580250524)))
                {
                    INamedValueMap states = resources[StringDecoder2.GetString(1580250524)].GetDictionary();
                    foreach (string key in states.Keys())
                    {
                        if (IsPdfaFlavorKey(key))
                        {
                            WriteReportEntry(StringDecoder2.GetString(1580487510), AcroFormName(), item.GetObjectId().ToString(), null, string.Format(StringDecoder2.GetString(1581101315), key));
                        }
                        else if (key == StringDecoder2.GetString(1581159009) && states[StringDecoder2.GetString(1581159009)].GetYuv().GetKey() != StringDecoder2.GetString(1580712385))
                        {
                            WriteReportEntry(StringDecoder2.GetString(1580487510), AcroFormName(), item.GetObjectId().ToString(), null, StringDecoder2.GetString(1581101504));
                        }
                    }
                }

                if (resources.ContainsKey(StringDecoder2.GetString(1580231921)))
                {
                    INamedValueMap colorSpaces = resources[StringDecoder2.GetString(1580231921)].GetDictionary();
                    if (colorSpaces != null)
                    {
                        // The keys are copied first because ReplaceColorSpace can replace entries
                        // of this same dictionary.
                        foreach (string key in new List<string>(colorSpaces.Keys()))
                        {
                            ReplaceColorSpace(colorSpaces, key, item.GetObjectId().ToString(), null);
                        }
                    }
                }
            }

            IStreamObject group = dictionary[StringDecoder2.GetString(1581210437)];
            if (group != null)
            {
                // The group's own object id is used when it is indirect, otherwise the XObject's
                // id.
                int objectId = (group.HasWav() ? group.GetWav().GetObjectId() : item.GetObjectId());
                CheckResourceEntry(objectId, dictionary, group);
            }
        }

        ReportWriter.WriteEndElement();
    }

    /// <summary>
    /// Graphics states in each page's resources are checked with the page number and no object id,
    /// complementing the object-level checks done in CheckResources.
    /// </summary>
    private void CheckPageExtGStates()
    {
        for (int number = 1; number <= Catalog.FontCache().GetValue().IntValue(); number++)
        {
            Page page = SourceDocument.Pages.GetPage(number);
            if (page.Resources != null && page.Resources.GetDictionary() != null && page.Resources.GetDictionary().ContainsKey(StringDecoder2.GetString(1580250524)))
            {
                INamedValueMap states = page.Resources.GetDictionary()[StringDecoder2.GetString(1580250524)].GetDictionary();
                foreach (string item in states.Keys())
                {
                    INamedValueMap state = states[item].GetDictionary();
                    if (state != null)
                    {
                        CheckColorSpaces(new RecordCache(state), null, number.ToString());
                    }
                }
            }
        }
    }

    /// <summary>
    /// Default: a null state is ignored; otherwise the checks in CheckExtGState run. Subclasses can
    /// add more checks.
    /// </summary>
    protected virtual void CheckColorSpaces(IPropertyBag state, string objectId, string pageNumber)
    {
        if (state != null)
        {
            CheckExtGState(state, objectId, pageNumber);
        }
    }

    /// <summary>
    /// The keys are copied into an array before the loop because reported keys can be removed while
    /// iterating. An inherited value that is not a name, or a name other than one specific value,
    /// is reported and set to that value.
    /// </summary>
    private void CheckExtGState(IPropertyBag state, string objectId, string pageNumber)
    {
        string[] keys = new string[state.Keys().Count];
        state.Keys().CopyTo(keys, 0);
        foreach (string key in keys)
        {
            if (IsPdfaFlavorKey(key))
            {
                WriteReportEntry(StringDecoder2.GetString(1580487510), AcroFormName(), objectId, pageNumber, string.Format(StringDecoder2.GetString(1581101315), key), isRemoved: true);
                if (CanModify())
                {
                    ((INamedValueMap)state).RemoveChild(key);
                }
            }
        }

        if (state.GetInheritedValue() != null && (state.GetInheritedValue().GetYuv() == null || state.GetInheritedValue().GetYuv().GetValue() != StringDecoder2.GetString(1580712385)))
        {
            WriteReportEntry(StringDecoder2.GetString(1580487510), AcroFormName(), objectId, pageNumber, StringDecoder2.GetString(1581101504));
            if (CanModify())
            {
                ((INamedValueMap)state).AddChild(StringDecoder2.GetString(1581159009), (IStreamObject)PdfObjectFactory.CreateName(StringDecoder2.GetString(1580712385)));
            }
        }
    }

    /// <summary>
    /// The name compared is normally the type value. When that value equals the first entry of
    /// GetAllowedKeys and a second entry exists, the second entry's text is compared instead. Names
    /// in allowedSubtypes pass; others are reported and removed from the store when deleting
    /// invalid entries.
    /// </summary>
    private void CheckForbiddenObjects(List<IChannelState> forbidden)
    {
        ReportWriter.WriteStartElement(StringDecoder2.GetString(1581101448));
        foreach (IChannelState item in forbidden)
        {
            INamedValueMap dictionary = item.GetDictionary();
            string text = ((dictionary[StringDecoder2.GetString(1580566002)].ToString() == StringDecoder2.GetString(1581208649) && dictionary[StringDecoder2.GetString(1580565994)] != null) ? dictionary[StringDecoder2.GetString(1580565994)].ToString() : dictionary[StringDecoder2.GetString(1580566002)].ToString());
            foreach (string allowed in allowedSubtypes)
            {
                if (allowed == text)
                {
                    text = null;
                    break;
                }
            }

            if (text != null)
            {
                WriteReportEntry(StringDecoder2.GetString(1580487510), EmbeddedFilesKeyName(), item.GetObjectId()
                    .ToString(), null, string.Format(StringDecoder2.GetString(1581101470), text), ShouldDeleteInvalid());
                if (ShouldDeleteInvalid())
                {
                    GetResourceStore().RemoveObject(item);
                }
            }
        }

        ReportWriter.WriteEndElement();
    }

    protected virtual void ValidateEmbeddedFiles(EmbeddedFileCollection embeddedFiles)
    {
    }

    /// <summary>
    /// Cycles are stopped by remembering indirect object ids in visited. Direct objects have no
    /// reference and are always descended into. Dictionaries and arrays are walked recursively.
    /// </summary>
    private void CleanObject(IStreamObject obj, Dictionary<int, int> visited)
    {
        if (obj.GetWav() != null)
        {
            if (visited.ContainsKey(obj.GetWav().GetObjectId()))
            {
                return;
            }

            visited[obj.GetWav().GetObjectId()] = 1;
        }

        if (obj.GetDictionary() != null)
        {
            CleanDictionary(obj.GetDictionary(), visited);
        }

        if (obj.GetSdl() != null)
        {
            CleanArray(obj.GetSdl(), visited);
        }
    }

    /// <summary>
    /// The keys are copied before recursing so the dictionary can change during the walk. After the
    /// children are cleaned, one key whose value is neither text nor a name is removed.
    /// </summary>
    private void CleanDictionary(INamedValueMap dictionary, Dictionary<int, int> visited)
    {
        List<string> keys = new List<string>();
        foreach (string key in dictionary.Keys())
        {
            keys.Add(key);
        }

        foreach (string key in keys)
        {
            IStreamObject value = dictionary[key];
            CleanObject(value, visited);
        }

        if (dictionary.ContainsKey(StringDecoder2.GetString(1581149288)))
        {
            string text = null;
            if (dictionary[StringDecoder2.GetString(1581149288)].GetEpg() != null)
            {
                text = dictionary[StringDecoder2.GetString(1581149288)].GetEpg().ReadToken();
            }
            else if (dictionary[StringDecoder2.GetString(1581149288)].GetYuv() != null)
            {
                text = dictionary[StringDecoder2.GetString(1581149288)].GetYuv().ToString();
            }

            if (text == null)
            {
                dictionary.RemoveChild(StringDecoder2.GetString(1581149288));
            }
        }
    }

    private void CleanArray(IMutableNodeList array, Dictionary<int, int> visited)
    {
        foreach (IStreamObject item in array)
        {
            CleanObject(item, visited);
        }
    }

    /// <summary>
    /// Cleans the catalog's structure tree, but only when that entry is present and is a
    /// dictionary.
    /// </summary>
    private void CleanStructureTree()
    {
        if (Catalog.AcroForm().GetDictionary().ContainsKey(StringDecoder2.GetString(1580230644)) && Catalog.AcroForm().GetDictionary()[StringDecoder2.GetString(1580230644)].GetDictionary() != null)
        {
            Dictionary<int, int> visited = new Dictionary<int, int>();
            CleanDictionary(Catalog.AcroForm().GetDictionary()[StringDecoder2.GetString(1580230644)].GetDictionary(), visited);
        }
    }

    /// <summary>
    /// At the NONE level, which the A-level formats use, mark info is always ensured. At other
    /// levels it is ensured only when an auto-tagger was supplied.
    /// </summary>
    protected virtual bool HasPendingState()
    {
        if (conformance != PdfaConformance.NONE)
        {
            return pdfaValidator != null;
        }

        return true;
    }

    /// <summary>
    /// Creates a structure tree root when missing. Then it makes sure the mark-info dictionary
    /// exists with its flag set true: a missing dictionary is created, a missing flag added, and a
    /// wrong flag replaced. Finally the auto-tagger and the role-map check run.
    /// </summary>
    private void EnsureMarkInfo()
    {
        if (!Catalog.AcroForm().GetHost().ContainsKey(StringDecoder2.GetString(1580230644)))
        {
            WriteReportEntry(StringDecoder2.GetString(1580487510), CatalogKeyName(), null, null, StringDecoder2.GetString(1581101492));
            if (CanModify())
            {
                INamedValueMap structTree = new DictionaryNode((DocumentContext)Catalog.AcroForm());
                structTree.SetChild(StringDecoder2.GetString(1580725613), (IStreamObject)new PathReference(StringDecoder2.GetString(1580230644)));
                IChannelState reference = PdfObjectFactory.CreateDictionaryWithParent((DocumentContext)Catalog.AcroForm(), Catalog.AcroForm().GetObjectTable().NextObjectNumber(), 0, (IStreamObject)structTree);
                Catalog.AcroForm().GetHost().SetChild(StringDecoder2.GetString(1580230644), (IStreamObject)reference);
            }
        }

        IStreamObject markInfo = Catalog.AcroForm().GetHost().GetChild(StringDecoder2.GetString(1581158179));
        if (markInfo == null || markInfo.GetDictionary() == null)
        {
            // A mark-info entry that is not a dictionary but whose lowercase text equals one
            // specific value makes the method return here, skipping the auto-tagger and the
            // role-map check.
            if (markInfo != null && markInfo.ToString().ToLower() == StringDecoder2.GetString(1580669102))
            {
                return;
            }

            WriteReportEntry(StringDecoder2.GetString(1580487510), TrailerKeyName(), null, null, StringDecoder2.GetString(1581101156));
            if (CanModify())
            {
                INamedValueMap newMarkInfo = new DictionaryNode((DocumentContext)Catalog.AcroForm());
                newMarkInfo.SetChild(StringDecoder2.GetString(1581218088), (IStreamObject)new PdfBoolean(true));
                Catalog.AcroForm().GetHost().SetChild(StringDecoder2.GetString(1581158179), (IStreamObject)newMarkInfo);
            }
        }
        else if (markInfo.GetDictionary().GetChild(StringDecoder2.GetString(1581218088)) == null)
        {
            WriteReportEntry(StringDecoder2.GetString(1580487510), TrailerKeyName(), null, null, StringDecoder2.GetString(1581101084));
            if (CanModify())
            {
                markInfo.GetDictionary().AddChild(StringDecoder2.GetString(1581218088), (IStreamObject)new PdfBoolean(true));
            }
        }
        else if (markInfo.GetDictionary().GetChild(StringDecoder2.GetString(1581218088)).ToString().ToLower() != StringDecoder2.GetString(1580669102))
        {
            WriteReportEntry(StringDecoder2.GetString(1580487510), TrailerKeyName(), null, null, StringDecoder2.GetString(1581101261));
            if (CanModify())
            {
                markInfo.GetDictionary().AddChild(StringDecoder2.GetString(1581218088), (IStreamObject)new PdfBoolean(true));
            }
        }

        if (pdfaValidator != null)
        {
            pdfaValidator.Apply(SourceDocument, autoTaggingSettings);
        }

        CheckRoleMap();
    }

    /// <summary>
    /// Elements with an empty role are reported by title. Roles listed in the default rules are
    /// followed through the role map until the chain ends, or reaches a stop token that is not
    /// itself in the rules. A repeated role means a cycle, so A→B→A ends as unresolved and A is
    /// reported.
    /// </summary>
    private void CheckRoleMap()
    {
        if (!Catalog.AcroForm().GetHost().ContainsKey(StringDecoder2.GetString(1580230644)))
        {
            return;
        }

        DocumentWrapper wrapper = new DocumentWrapper(SourceDocument);
        if (wrapper.GetResources() == null)
        {
            return;
        }

        HashSet<string> reported = new HashSet<string>();
        foreach (IDocumentInfo item in wrapper.GetResources().GetElements())
        {
            string role = item.Author();
            if (string.IsNullOrEmpty(role))
            {
                ReportRoleMapping(item.Title(), reported);
                continue;
            }

            if (!GetDefaultRulesCached().Contains(role))
            {
                continue;
            }

            string mapped = role;
            HashSet<string> seen = new HashSet<string>();
            while (!string.IsNullOrEmpty(mapped) && (!TokenPredicates.IsStopToken(mapped) || GetDefaultRulesCached().Contains(mapped)))
            {
                if (!seen.Add(mapped))
                {
                    mapped = null;
                    break;
                }

                mapped = wrapper.GetResources().GetRoleMap()[mapped];
            }

            if (string.IsNullOrEmpty(mapped))
            {
                ReportRoleMapping(role, reported);
            }
        }
    }

    /// <summary>
    /// Each role is reported once per run. When modifying, a role-map dictionary is created in the
    /// structure tree if absent, and the role is mapped to one fixed name.
    /// </summary>
    private void ReportRoleMapping(string role, HashSet<string> reported)
    {
        if (reported.Contains(role))
        {
            return;
        }

        WriteReportEntry(StringDecoder2.GetString(1580487510), PrimaryKeyName(), null, null, string.Format(StringDecoder2.GetString(1581101307), role), CanModify());
        reported.Add(role);
        if (CanModify())
        {
            INamedValueMap structTree = SourceDocument.rawDocument.AcroForm().GetSelection().GetDictionary();
            if (!structTree.ContainsKey(StringDecoder2.GetString(1581101919)))
            {
                IChannelState roleMap = PdfObjectFactory.CreateDictionaryWithParent((DocumentContext)structTree, structTree.GetObjectTable().NextObjectNumber(), 0, (IStreamObject)PdfObjectFactory.CreateStreamDictionary((DocumentContext)structTree, default(bool?)));
                structTree.SetChild(StringDecoder2.GetString(1581101919), (IStreamObject)roleMap);
            }

            structTree[StringDecoder2.GetString(1581101919)].GetDictionary().SetChild(role, (IStreamObject)PdfObjectFactory.CreateName(StringDecoder2.GetString(1581101933)));
        }
    }

    protected void CheckLanguage()
    {
        INamedValueMap catalog = Catalog.AcroForm().GetDictionary();
        CheckDocumentLanguage(catalog);
    }

    /// <summary>
    /// Looks up one catalog entry. An optional order array is read from it; a single entry is
    /// validated with a fixed name, and each element of an array entry is validated with a fixed
    /// prefix followed by its zero-based index, such as prefix0 and prefix1.
    /// </summary>
    protected virtual void CheckDocumentLanguage(INamedValueMap catalog)
    {
        if (!catalog.ContainsKey(StringDecoder2.GetString(1581156712)))
        {
            return;
        }

        string objectId = (catalog[StringDecoder2.GetString(1581156712)].HasWav() ? catalog[StringDecoder2.GetString(1581156712)].GetWav().GetObjectId().ToString() : null);
        INamedValueMap collection = catalog[StringDecoder2.GetString(1581156712)].GetDictionary();
        IMutableNodeList order = ((!collection.ContainsKey(StringDecoder2.GetString(1581156701))) ? null : (collection[StringDecoder2.GetString(1581156701)].GetSdl()));
        IStreamObject entry;
        if (collection.ContainsKey(StringDecoder2.GetString(1580717241)))
        {
            entry = collection[StringDecoder2.GetString(1580717241)];
            ValidateEntry(entry, GetStringValue(entry, objectId), StringDecoder2.GetString(1581101949), StringDecoder2.GetString(1580712385), order);
        }

        if (!collection.ContainsKey(StringDecoder2.GetString(1581102016)))
        {
            return;
        }

        IMutableNodeList entries = collection[StringDecoder2.GetString(1581102016)].GetSdl();
        for (int i = 0; i < entries.GetCount(); i++)
        {
            string name = StringDecoder2.GetString(1581210529) + i;
            ValidateEntry(entries[i], GetStringValue(entries[i], objectId), StringDecoder2.GetString(1581102038), name, order);
        }
    }

    /// <summary>
    /// An entry without the name key is reported and given the supplied name as a text string.
    /// </summary>
    protected virtual void ValidateEntry(IStreamObject entry, string objectId, string message, string name, IMutableNodeList order)
    {
        INamedValueMap dictionary = entry.GetDictionary();
        if (!dictionary.ContainsKey(StringDecoder2.GetString(1580722739)))
        {
            WriteReportEntry(StringDecoder2.GetString(1580487510), OutputIntentName(), objectId, null, message);
            if (CanModify())
            {
                dictionary.SetChild(StringDecoder2.GetString(1580722739), (IStreamObject)PdfObjectFactory.CreateStringObjectFromText(name, (DocumentContext)dictionary));
            }
        }

        if (order != null && dictionary.ContainsKey(StringDecoder2.GetString(1580234158)))
        {
            IMutableNodeList current = dictionary[StringDecoder2.GetString(1580234158)].GetSdl();
            // An order array of a different length is replaced with the collection's order array.
            // This write happens only when modification is allowed.
            if (current == null || current.GetCount() != order.GetCount())
            {
                WriteReportEntry(StringDecoder2.GetString(1580487510), OutputIntentName(), objectId, null, StringDecoder2.GetString(1581101661));
                if (CanModify())
                {
                    dictionary.AddChild(StringDecoder2.GetString(1580234158), (IStreamObject)PdfObjectFactory.CreateArrayFromEnumerable((DocumentContext)dictionary, (IEnumerable<IStreamObject>)order));
                }
            }
        }
    }

    /// <summary>
    /// Returns the entry's own object id when it is indirect, otherwise the fallback.
    /// </summary>
    protected static string GetStringValue(IStreamObject entry, string fallback)
    {
        if (!entry.HasWav())
        {
            return fallback;
        }

        return entry.GetWav().GetObjectId().ToString();
    }

    /// <summary>
    /// The base body conversion runs first. The output intents are then pruned and the current ICC
    /// profile is applied, which needs the stream loaded during initialisation.
    /// </summary>
    protected override void ConvertBody()
    {
        base.ConvertBody();
        PruneOutputIntents(PermissionsName());
        ApplyOutputIntent(iccProfileStream);
    }

    /// <summary>
    /// Rewrites colour operators in the contents and always returns false.
    /// </summary>
    protected override bool ProcessContents(OperatorCollection operators, Resources resources, Stream stream)
    {
        RewriteColors(this, operators, resources, stream);
        return false;
    }

    /// <summary>
    /// Forms are tracked by object id, so each is handled once even when shared or nested in a
    /// cycle. A form without resources is reported and gets the parent's resources merged into it
    /// when modifying. Child forms are visited only the first time their resources object is seen.
    /// </summary>
    protected override void ProcessForm(HashSet<int> visitedForms, XForm form, Resources resources, HashSet<Resources> visitedResources, Stream stream)
    {
        if (!visitedForms.Add(form.FormObject.GetObjectId()))
        {
            return;
        }

        INamedValueMap dictionary = form.FormObject.GetDictionary();
        if (!dictionary.ContainsKey(StringDecoder2.GetString(1580206073)))
        {
            WriteReportEntry(StringDecoder2.GetString(1580487510), NeedsAppearanceName(), form.FormObject.GetObjectId().ToString(), null, StringDecoder2.GetString(1581101763));
            // A form without its own resources is reported, and the parent resources are merged
            // into it when modification is allowed.
            if (CanModify())
            {
                PdfObjectWriter.MergeInto(resources.GetPdfObject(), dictionary);
            }
        }

        Resources formResources = form.GetResources();
        if (visitedResources.Add(formResources))
        {
            foreach (XForm child in formResources.Forms)
            {
                ProcessForm(visitedForms, child, formResources, visitedResources, stream);
            }
        }
    }

    /// <summary>
    /// Chooses the converter by the source space: the grayscale converter when the source equals
    /// one specific name, otherwise the CMYK-to-RGB converter.
    /// </summary>
    protected OperatorRewriter2.RewriteResult RewriteColors(DiagnosticContext2 context, OperatorCollection operators, Resources resources, Stream stream)
    {
        if (GetSourceColorSpace() == StringDecoder2.GetString(1580633129))
        {
            return new OperatorRewriter2(context, resources, new GrayscaleConverter(null, stream), null, ColorSpaceKind.Unknown, ColorSpaceKind.Unknown).RewriteOperators(operators);
        }

        return new OperatorRewriter2(context, resources, null, new CmykToRgbConverter(null, stream), ColorSpaceKind.Unknown, ColorSpaceKind.Unknown).RewriteOperators(operators);
    }

    /// <summary>
    /// With IsOptional false the base validation runs. Otherwise, only when modifying, store
    /// entries whose kind is not Valid are removed and every catalog segment is normalised; inspect
    /// mode does nothing here.
    /// </summary>
    protected override void ValidateResources()
    {
        if (!IsOptional())
        {
            base.ValidateResources();
            return;
        }

        if (CanModify())
        {
            foreach (RecordHeader6 header in GetResourceStore().GetAllEntries())
            {
                if (header != null && header.GetValueKind() != CertificateStatus.Valid)
                {
                    GetResourceStore().RemoveEntry(header);
                }
            }

            foreach (IStreamSurface section in GetCatalog().GetSegments())
            {
                section.Normalize();
            }
        }
    }

    /// <summary>
    /// The profile stream is disposed in the finally block, so a file opened from the options is
    /// released even when conversion throws.
    /// </summary>
    public override bool Initialize(XmlTextWriter writer, PdfFormat format, Document document, bool inspectOnly, ConvertErrorAction errorAction)
    {
        try
        {
            base.Initialize(writer, format, document, inspectOnly, errorAction);
            return ExecuteConversion();
        }
        finally
        {
            if (iccProfileStream != null)
            {
                iccProfileStream.Dispose();
            }
        }
    }

    public override bool Initialize(PdfFormatConversionOptions options)
    {
        try
        {
            base.Initialize(options);
            return ExecuteConversion();
        }
        finally
        {
            if (iccProfileStream != null)
            {
                iccProfileStream.Dispose();
            }
        }
    }

    /// <summary>
    /// Concatenates a fixed prefix, the part name and the conformance name of the format.
    /// </summary>
    private string BuildVersionName(PdfFormat format)
    {
        return StringDecoder2.GetString(1581101726) + PdfConverter2.GetPdfaPartName(format) + PdfConverter2.GetConformanceName(format);
    }

    protected override string GetVersionName(PdfFormat format)
    {
        return BuildVersionName(format);
    }

    /// <summary>
    /// Runs the checks in the order they depend on each other; for example, fonts are processed
    /// before pages and metadata before the object-level ApplyFormat pass. Returns false only when
    /// the version state check fails, as it does for signed documents.
    /// </summary>
    protected override bool RequiresContentPass()
    {
        ReportWriter.WriteStartElement(StringDecoder2.GetString(1580205827));
        if (!ValidateVersionState())
        {
            return false;
        }

        if (CanModify())
        {
            ArgumentInvoker invoker = ResourceLoader7.CreateInvoker();
            invoker.Invoke(ResourceLoader7.GetResourceStream(), "EGK<)Ci+'F", new object[1] { SourceDocument.Pages });
        }

        CheckAcroForm();
        CheckLanguage();
        ReportWriter.WriteEndElement();
        ConvertSoftMasks();
        CleanStructureTree();
        ValidateResources();
        CheckTransparencyGroups();
        CheckTrailer(Catalog.Trailer());
        ProcessAnnotations(SourceDocument.Pages);
        ProcessFonts();
        CheckEncryption();
        // The profile stream is passed on only when it was loaded from a file; otherwise null is
        // passed.
        ProcessPages(iccProfileFromFile ? iccProfileStream : null);
        if (HasPendingState())
        {
            EnsureMarkInfo();
        }

        if (!SourceDocument.IsReadOnlyMode())
        {
            ProcessMetadata();
            RemoveInfoEntries();
        }

        if (CanModify())
        {
            // Image-heavy pages get the profile stream only for a CMYK profile loaded from a file.
            Stream stream = ((iccProfile.IsCmyk() && iccProfileFromFile) ? iccProfileStream : null);
            RasterizeImageHeavyPages(stream);
            FinalizeConversion();
        }

        WriteXmp();
        ApplyFormat();
        if (CanModify() && ConversionOptions.OptimizeFileSize)
        {
            SourceDocument.OptimizeResources(new OptimizationOptions
            {
                RemoveUnusedObjects = true,
                RemoveUnusedStreams = true
            });
        }

        // In inspect mode with a differing declared format, the run succeeds only if the declared
        // format matches the target.
        if (!CanModify() && SourceDocument.PdfFormat != TargetFormat)
        {
            Succeeded &= MatchesTargetFormat(TargetFormat);
        }

        return true;
    }

    /// <summary>
    /// For documents whose value read here is at most 1.2, each font that meets the wrapper,
    /// subtype and descriptor conditions runs a separate 1.3 compliance handler over the whole
    /// document, with its report discarded. The handler runs once for each such font.
    /// </summary>
    protected virtual void WriteXmp()
    {
        if (!(Catalog.Zoom() > 1.2))
        {
            foreach (Font item in SourceDocument.FontUtilities.GetAllFonts())
            {
                if (item.GetFontHost() is PdfFontWrapper wrapper && wrapper.GetDescriptor() != null && wrapper.GetWrappedTarget().GetContainer().GetValue() == StringDecoder2.GetString(1580229009) && wrapper.GetDescriptor() != null && item.GetFontHost().GetDescriptor().GetChildrenB() != null)
                {
                    IFormatConverter converter = PdfObjectFactory.CreateComplianceHandler(PdfFormat.v_1_3, null);
                    using XmlTextWriter writer = new XmlTextWriter(Stream.Null, null);
                    converter.Initialize(writer, PdfFormat.v_1_3, SourceDocument, InspectOnly, ErrorAction);
                }
            }
        }
    }

    protected virtual void ConvertSoftMasks()
    {
    }

    /// <summary>
    /// Inspect mode skips the signature check. Otherwise signed documents stop the pass.
    /// </summary>
    protected virtual bool ValidateVersionState()
    {
        if (InspectOnly)
        {
            return true;
        }

        return CheckSignatures();
    }

    /// <summary>
    /// A signed document is reported with its original id and makes RequiresContentPass return
    /// false before any change is made.
    /// </summary>
    private bool CheckSignatures()
    {
        PdfFileSignature signature = new PdfFileSignature(SourceDocument);
        if (!signature.ContainsSignature())
        {
            return true;
        }

        WriteReportEntry(StringDecoder2.GetString(1580487510), null, SourceDocument.Id.Original, null, StringDecoder2.GetString(1581101741), isRemoved: false);
        return false;
    }

    /// <summary>
    /// An exact match passes. For a ZUGFeRD target, any declared part-3 format passes too: PDF_A_3B
    /// is accepted, PDF_A_2B is not. A document with no declared format fails.
    /// </summary>
    private bool MatchesTargetFormat(PdfFormat format)
    {
        PdfFormat? currentFormat = SourceDocument.GetPdfaFormat();
        if (!(format == currentFormat.GetValueOrDefault() & currentFormat.HasValue))
        {
            if (!currentFormat.HasValue || format != PdfFormat.ZUGFeRD)
            {
                return false;
            }

            return GetPart(currentFormat.Value) == PdfaPart.PDF_A_3;
        }

        return true;
    }

    /// <summary>
    /// When the form has a non-empty fields array, every widget appearance is refreshed; a field
    /// with child widgets refreshes each child instead. A boolean form entry set true is reported
    /// and then removed or set false. A catalog entry under another key is reported and deleted
    /// when deleting invalid entries.
    /// </summary>
    private void CheckAcroForm()
    {
        if (Catalog.AcroForm().GetSibling() != null)
        {
            IMutableNodeList fields = ((!Catalog.AcroForm().GetSibling().ContainsKey(StringDecoder2.GetString(1581156606))) ? null : (Catalog.AcroForm().GetSibling()[StringDecoder2.GetString(1581156606)].GetSdl()));
            if (fields != null && fields.GetCount() > 0)
            {
                foreach (WidgetAnnotation widget in SourceDocument.Form)
                {
                    Field field = widget as Field;
                    if (field == null || field.Count == 0)
                    {
                        widget.RefreshAppearance();
                        continue;
                    }

                    foreach (WidgetAnnotation child in field)
                    {
                        child.RefreshAppearance();
                    }
                }
            }

            if (Catalog.AcroForm().GetSibling().ContainsKey(StringDecoder2.GetString(1581104463)))
            {
                IFlagValue flag = Catalog.AcroForm().GetSibling()[StringDecoder2.GetString(1581104463)].GetFwk();
                if (flag != null && flag.GetFlag())
                {
                    WriteReportEntry(StringDecoder2.GetString(1580487510), SignatureFieldName(), null, null, StringDecoder2.GetString(1581104469), isRemoved: true);
                    if (ShouldDeleteInvalid())
                    {
                        Catalog.AcroForm().GetSibling().RemoveChild(StringDecoder2.GetString(1581104463));
                    }
                    else if (CanModify())
                    {
                        flag.SetFlag(false);
                    }
                }
            }
        }

        if (Catalog.AcroForm().GetHost().ContainsKey(StringDecoder2.GetString(1581104416)))
        {
            WriteReportEntry(StringDecoder2.GetString(1580487510), SignatureFieldName(), Catalog.AcroForm().GetObjectId()
                .ToString(), null, StringDecoder2.GetString(1581104591), InspectOnly || ShouldDeleteInvalid());
            if (ShouldDeleteInvalid())
            {
                Catalog.AcroForm().GetHost().RemoveChild(StringDecoder2.GetString(1581104416));
            }
        }
    }

    protected virtual void FinalizeConversion()
    {
    }

    protected virtual void RasterizeImageHeavyPages(Stream profileStream)
    {
    }

    /// <summary>
    /// The stream is rewound because loading the profile read it. With an existing intent, a
    /// profile from a file is embedded with 4 or 3 components; without a file, the component count
    /// is checked. Without an intent, one is created and images and page colour spaces are
    /// converted; in inspect mode the run fails instead.
    /// </summary>
    private void ApplyOutputIntent(Stream profileStream)
    {
        profileStream.Seek(0L, SeekOrigin.Begin);
        if (HasOutputIntent())
        {
            if (CanModify() && !string.IsNullOrEmpty(ConversionOptions.IccProfileFileName))
            {
                EmbedIccProfile(OutputIntentDict, profileStream, iccProfile.IsCmyk() ? 4 : 3);
                if (ConversionOptions.OutputIntent != null)
                {
                    SetOutputIntentInfo(OutputIntentDict, ConversionOptions.OutputIntent);
                }
            }
            else
            {
                CheckOutputIntentComponents(OutputIntentDict, iccProfile);
            }
        }
        else if (CanModify())
        {
            int components;
            string identifier;
            if (iccProfile.IsCmyk())
            {
                components = 4;
                identifier = StringDecoder2.GetString(1581104633);
            }
            else
            {
                components = 3;
                identifier = StringDecoder2.GetString(1581104523);
            }

            AddOutputIntentProfile(StringDecoder2.GetString(1581100482), identifier, profileStream, components, true);
            ConvertImages(profileStream);
            CheckPageColorSpaces();
        }
        else
        {
            Succeeded = false;
        }
    }

    /// <summary>
    /// Runs only when initialisation decided images need converting. Every image placement on every
    /// page is converted from source to target space, and page memory is freed after each page.
    /// </summary>
    private void ConvertImages(Stream profileStream)
    {
        if (!needsImageConversion)
        {
            return;
        }

        foreach (Page page in SourceDocument.Pages)
        {
            try
            {
                GetImagePlacements().TryGetValue(page.Number, out var placements);
                if (placements == null)
                {
                    continue;
                }

                foreach (ImagePlacement placement in placements)
                {
                    ConvertImagePlacement(GetSourceColorSpace(), GetTargetColorSpace(), placement, page, profileStream);
                }
            }
            finally
            {
                page.FreeMemory();
            }
        }
    }

    /// <summary>
    /// The expected count is 3 for RGB, 4 for CMYK and 1 otherwise. A mismatch with the profile
    /// stream's entry is reported, using the intent's object id or the catalog's id, and corrected
    /// when modifying.
    /// </summary>
    private void CheckOutputIntentComponents(INamedValueMap outputIntent, IccProfile profile)
    {
        PdfStream stream = outputIntent[StringDecoder2.GetString(1581098309)].GetAbma();
        int components;
        if (profile.IsRgb())
        {
            components = 3;
        }
        else if (profile.IsCmyk())
        {
            components = 4;
        }
        else
        {
            components = 1;
        }

        if (((INamedValueMap)stream)[StringDecoder2.GetString(1580565994)].GetSm().IntValue() != components)
        {
            int objectId = ((outputIntent.GetPdfValue() != null) ? outputIntent.GetPdfValue().GetObjectId() : Catalog.AcroForm().GetObjectId());
            WriteReportEntry(StringDecoder2.GetString(1580487510), PermissionsName(), objectId.ToString(), null, StringDecoder2.GetString(1581104540));
            if (CanModify())
            {
                ((INamedValueMap)stream).AddChild(StringDecoder2.GetString(1580565994), (IStreamObject)PdfObjectFactory.CreateNumber(components));
            }
        }
    }

    private void CheckPageColorSpaces()
    {
        foreach (Page page in SourceDocument.Pages)
        {
            CheckPageColorSpace(page);
        }
    }

    /// <summary>
    /// Each colour space in the page resources is checked as an array; non-array entries are
    /// ignored. Pages without the colour-space key are skipped.
    /// </summary>
    private void CheckPageColorSpace(Page page)
    {
        INamedValueMap resources = page.Resources.GetDictionary();
        if (!resources.ContainsKey(StringDecoder2.GetString(1580231921)))
        {
            return;
        }

        foreach (IStreamObject item in resources[StringDecoder2.GetString(1580231921)].GetDictionary().Values())
        {
            string objectId = (item.HasWav() ? item.GetWav().GetObjectId().ToString() : null);
            CheckColorSpaceArray(item.GetSdl(), objectId, page.Number.ToString());
        }
    }

    /// <summary>
    /// Only arrays whose first element is a name are checked. One family name goes to CheckDeviceN,
    /// one to CheckIndexed, and all others are ignored.
    /// </summary>
    private void CheckColorSpaceArray(IMutableNodeList array, string objectId, string pageNumber)
    {
        if (array == null || array.GetCount() == 0)
        {
            return;
        }

        INamedValue family = array[0].GetYuv();
        if (family == null)
        {
            return;
        }

        string name = family.GetValue();
        if (name == StringDecoder2.GetString(1580233922))
        {
            CheckDeviceN(array, objectId, pageNumber);
        }
        else if (name == StringDecoder2.GetString(1580233936))
        {
            CheckIndexed(array, objectId, pageNumber);
        }
    }

    private void CheckIndexed(IMutableNodeList array, string objectId, string pageNumber)
    {
        // In this family (name, alternate space, tint transform), the alternate colour space is
        // the element at index 2.
        ReplaceColorSpaceAt(array, objectId, pageNumber, 2);
    }

    /// <summary>
    /// Elements 2 and 3, as far as present, are checked. With 5 or more elements, the attributes
    /// dictionary at index 4 has each colorant array checked recursively and its process
    /// dictionary's colour space checked.
    /// </summary>
    private void CheckDeviceN(IMutableNodeList array, string objectId, string pageNumber)
    {
        int limit = ((array.GetCount() < 4) ? array.GetCount() : 4);
        for (int i = 2; i < limit; i++)
        {
            ReplaceColorSpaceAt(array, objectId, pageNumber, i);
        }

        if (array.GetCount() < 5)
        {
            return;
        }

        INamedValueMap attributes = array[4].GetDictionary();
        if (attributes == null)
        {
            return;
        }

        if (attributes.ContainsKey(StringDecoder2.GetString(1581159086)))
        {
            foreach (IStreamObject colorant in attributes[StringDecoder2.GetString(1581159086)].GetDictionary().Values())
            {
                string colorantId = (colorant.HasWav() ? colorant.GetWav().GetObjectId().ToString() : objectId);
                CheckColorSpaceArray(colorant.GetSdl(), colorantId, pageNumber);
            }
        }

        if (attributes.ContainsKey(StringDecoder2.GetString(1580244096)))
        {
            INamedValueMap process = attributes[StringDecoder2.GetString(1580244096)].GetDictionary();
            ReplaceColorSpace(process, StringDecoder2.GetString(1580231921), objectId, pageNumber);
        }
    }

    /// <summary>
    /// An array value is checked recursively. A name equal to the source space is reported and,
    /// when modifying, replaced with the shared ICC colour space object. Any other name is left as
    /// it is.
    /// </summary>
    private void ReplaceColorSpace(INamedValueMap dictionary, string key, string objectId, string pageNumber)
    {
        if (!dictionary.ContainsKey(key))
        {
            return;
        }

        IStreamObject value = dictionary[key];
        INamedValue name = value.GetYuv();
        if (name == null)
        {
            string valueId = (value.HasWav() ? value.GetWav().GetObjectId().ToString() : objectId);
            CheckColorSpaceArray(value.GetSdl(), valueId, pageNumber);
        }
        else if (name.GetValue() == GetSourceColorSpace())
        {
            WriteReportEntry(StringDecoder2.GetString(1580487510), DeviceColorRuleName(), objectId, pageNumber, StringDecoder2.GetString(1581104132));
            if (CanModify())
            {
                dictionary.AddChild(key, (IStreamObject)GetReplacementColorSpace());
            }
        }
    }

    /// <summary>
    /// Replaces the element in place by removing and re-inserting it at the same index, so array
    /// positions do not shift. This is gated on InspectOnly rather than CanModify.
    /// </summary>
    private void ReplaceColorSpaceAt(IMutableNodeList array, string objectId, string pageNumber, int index)
    {
        INamedValue name = array[index].GetYuv();
        if (name == null || name.GetValue() != GetSourceColorSpace())
        {
            return;
        }

        WriteReportEntry(StringDecoder2.GetString(1580487510), DeviceColorRuleName(), objectId, pageNumber, StringDecoder2.GetString(1581104132));
        if (!InspectOnly)
        {
            array.RemoveAt(index);
            array.Insert(GetReplacementColorSpace(), index);
        }
    }

    /// <summary>
    /// Priority: a profile file from the options when modifying; otherwise an existing output
    /// intent in inspect mode, or one whose identifier is non-empty and differs from one specific
    /// value; otherwise the colour spaces are detected from the images.
    /// </summary>
    private void InitializeIccProfile()
    {
        if (CanModify() && !string.IsNullOrEmpty(ConversionOptions.IccProfileFileName))
        {
            LoadIccProfileFile();
            return;
        }

        if (HasOutputIntent())
        {
            if (InspectOnly)
            {
                LoadOutputIntentProfile();
                return;
            }

            if (OutputIntentDict.ContainsKey(StringDecoder2.GetString(1581104364)))
            {
                IStreamObject identifier = OutputIntentDict[StringDecoder2.GetString(1581104364)];
                ITextCursor text = identifier.GetEpg();
                string value;
                if (text != null)
                {
                    value = text.ReadToken();
                }
                else
                {
                    INamedValue name = identifier.GetYuv();
                    value = ((name != null) ? name.GetValue() : string.Empty);
                }

                if (!string.IsNullOrEmpty(value) && value != StringDecoder2.GetString(1581104633))
                {
                    LoadOutputIntentProfile();
                    return;
                }
            }
        }

        DetectColorSpace();
    }

    /// <summary>
    /// Counts image colour-space names. When the first counted name occurs at least as often as the
    /// second, the second becomes the source; otherwise the first does, and the other becomes the
    /// target. With 5 and 2, the second name is the source. The embedded profile matching the
    /// target is loaded. Images need conversion when any other name occurs or both names occur.
    /// </summary>
    private void DetectColorSpace()
    {
        Dictionary<string, int> dictionary = new Dictionary<string, int>();
        foreach (Page page in SourceDocument.Pages.EnumeratePages())
        {
            CountColorSpaces(page, dictionary);
        }

        dictionary.TryGetValue(StringDecoder2.GetString(1580633129), out var grayCount);
        dictionary.TryGetValue(StringDecoder2.GetString(1580633103), out var otherCount);
        SetSourceColorSpace((grayCount >= otherCount) ? StringDecoder2.GetString(1580633103) : StringDecoder2.GetString(1580633129));
        SetTargetColorSpace((GetSourceColorSpace() == StringDecoder2.GetString(1580633129)) ? StringDecoder2.GetString(1580633103) : StringDecoder2.GetString(1580633129));
        string name = ((GetTargetColorSpace() == StringDecoder2.GetString(1580633129)) ? StringDecoder2.GetString(1581098338) : StringDecoder2.GetString(1581098271));
        iccProfileStream = PdfConverter2.LoadEmbeddedResource(name);
        iccProfile = new IccProfile();
        iccProfile.Load(iccProfileStream);
        bool hasOtherSpaces = false;
        foreach (string key in dictionary.Keys)
        {
            if (key != StringDecoder2.GetString(1580633103) && key != StringDecoder2.GetString(1580633129))
            {
                hasOtherSpaces = true;
                break;
            }
        }

        needsImageConversion = hasOtherSpaces || (grayCount > 0 && otherCount > 0);
    }

    /// <summary>
    /// Reads the profile from the existing intent's stream. A CMYK profile makes the first name the
    /// source and the second the target, and any other profile does the reverse.
    /// needsImageConversion is left unchanged here.
    /// </summary>
    private void LoadOutputIntentProfile()
    {
        PdfStream stream = OutputIntentDict[StringDecoder2.GetString(1581098309)].GetAbma();
        iccProfileStream = stream.Source().GetReadStream();
        iccProfile = new IccProfile();
        iccProfile.Load(iccProfileStream);
        if (iccProfile.IsCmyk())
        {
            SetSourceColorSpace(StringDecoder2.GetString(1580633129));
            SetTargetColorSpace(StringDecoder2.GetString(1580633103));
        }
        else
        {
            SetSourceColorSpace(StringDecoder2.GetString(1580633103));
            SetTargetColorSpace(StringDecoder2.GetString(1580633129));
        }
    }

    /// <summary>
    /// Opens the profile file named in the options and marks it as coming from a file. Source and
    /// target are chosen from CMYK or not, as in LoadOutputIntentProfile, and images are always
    /// marked for conversion.
    /// </summary>
    private void LoadIccProfileFile()
    {
        iccProfileStream = File.OpenRead(ConversionOptions.IccProfileFileName);
        iccProfileFromFile = true;
        iccProfile = new IccProfile();
        iccProfile.Load(iccProfileStream);
        if (iccProfile.IsCmyk())
        {
            SetSourceColorSpace(StringDecoder2.GetString(1580633129));
            SetTargetColorSpace(StringDecoder2.GetString(1580633103));
        }
        else
        {
            SetSourceColorSpace(StringDecoder2.GetString(1580633103));
            SetTargetColorSpace(StringDecoder2.GetString(1580633129));
        }

        needsImageConversion = true;
    }

    /// <summary>
    /// Adds one count per colour-space name of each image placed on the page, skipping empty names.
    /// Pages without a placement entry add nothing.
    /// </summary>
    private void CountColorSpaces(Page page, Dictionary<string, int> counts)
    {
        if (!GetImagePlacements().TryGetValue(page.Number, out var placements))
        {
            return;
        }

        foreach (ImagePlacement item in placements)
        {
            string[] names = item.Image.GetColorSpaceNames();
            foreach (string name in names)
            {
                if (!string.IsNullOrEmpty(name))
                {
                    if (counts.ContainsKey(name))
                    {
                        counts[name]++;
                    }
                    else
                    {
                        counts[name] = 1;
                    }
                }
            }
        }
    }
}
