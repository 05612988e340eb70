/*
 * Loads a presentation from the content's source stream with Aspose.Slides and exposes its slides,
 * master slides, layout slides, notes master and handout master as watermarkable parts. The
 * constructor buffers the source, loads the presentation, fixes the save format from the load
 * format and then builds every wrapper over that one loaded Presentation, so all later calls act
 * on the same object. AddWatermark sends each options type to the matching slide group and picks
 * indices through PageSelector. Saving writes in the format the file was loaded in, and disposing
 * releases the Presentation. Image wrappers are created once and cached, so repeated lookups
 * return the same instance.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Aspose.Slides;
using Aspose.Slides.Export;
using GalnoRas.Watermark.Common;
using GalnoRas.Watermark.Internal;
using GalnoRas.Watermark.Options;
using GalnoRas.Watermark.Options.Presentation;
using GalnoRas.Watermark.Search;
using GalnoRas.Watermark.Watermarks;
using GalnoRas.Watermark.Exceptions;
using SaveOptions = GalnoRas.Watermark.Options.SaveOptions;

namespace GalnoRas.Watermark.Contents.Presentation
{
    /// <summary>
    /// PresentationContent class.
    /// </summary>
    public class PresentationContent : Content, IDocumentProtector
    {
        /// <summary>
        /// Kept with its concrete type so ApplyWatermark can call ApplyForEach, which the base
        /// class is only given as a general factory.
        /// </summary>
        private readonly ContentContext<CachedPart> presentationWatermarkModifierFactory;
        /// <summary>
        /// Maps each Aspose image to its single wrapper; it is filled for all images at load and
        /// extended on demand by GetWatermarkedImage.
        /// </summary>
        private readonly IDictionary<IPPImage, PresentationWatermarkableImage> imagesCache;
        private readonly FileType fileType;
        /// <summary>
        /// Captured once at load and reported by GetDocumentInfo; later Encrypt or Decrypt calls do
        /// not change it.
        /// </summary>
        private readonly bool isEncrypted;
        /// <summary>
        /// Stored as the integer value of the Aspose SaveFormat and cast back on each save, so
        /// output keeps the input format.
        /// </summary>
        private readonly int saveFormat;

        internal PresentationContent(
            StreamHolder documentStream,
            ContentContext<CachedPart> watermarkModifierFactory,
            PresentationLoadOptions loadOptions,
            IPresentationInfo presentationInfo,
            WatermarkerSettings watermarkerSettings)
            : base(documentStream, watermarkModifierFactory, loadOptions, watermarkerSettings)
        {
            // Stored before the wrappers are built, because each wrapper below receives the same
            // factory.
            presentationWatermarkModifierFactory = watermarkModifierFactory;
            // Turns the source into an in-memory stream before LoadPresentation copies it for
            // Aspose, so the loader works on a copy and the source stays usable, for example for
            // GetLength in GetDocumentInfo.
            GetSource().ReadToEndAndRenewToMemoryStream();
            Presentation = LoadPresentation(loadOptions, presentationInfo);
            // The Presentation is already loaded here, so if GetSaveFormat throws for an
            // unsupported format it is disposed before the exception propagates; otherwise it
            // would leak because the constructor never completes.
            try
            {
                saveFormat = (int)GetSaveFormat(presentationInfo.LoadFormat);
            }
            catch
            {
                Presentation.Dispose();
                throw;
            }
            fileType = PresentationInfoSearch.ToFileType(presentationInfo.LoadFormat);
            isEncrypted = presentationInfo.IsEncrypted;
            MasterSlides = new PresentationMasterSlideCollection(this, Presentation.Masters, watermarkModifierFactory);
            // Layout slides are skipped for legacy PPT sources, leaving LayoutSlides null; the
            // layout-slide AddWatermark overload checks for this.
            if (Presentation.SourceFormat != SourceFormat.Ppt)
                LayoutSlides = new PresentationLayoutSlideCollection(this, Presentation.LayoutSlides, watermarkModifierFactory);
            Slides = new PresentationSlideCollection(this, Presentation.Slides, watermarkModifierFactory);
            // Registers the regular slide collection as the content's container in the base class.
            SetContainer(Slides);
            // Either master may be absent, in which case its property stays null and the matching
            // AddWatermark branch returns a result of zero.
            var notesSlide = Presentation.MasterNotesSlideManager.MasterNotesSlide;
            if (notesSlide != null)
                MasterNotesSlide = new PresentationMasterNotesSlide(this, watermarkModifierFactory, notesSlide);
            var handoutSlide = Presentation.MasterHandoutSlideManager.MasterHandoutSlide;
            if (handoutSlide != null)
                MasterHandoutSlide = new PresentationMasterHandoutSlide(this, watermarkModifierFactory, handoutSlide);
            // Pre-sized to the current image count and filled with one wrapper per existing image.
            imagesCache = new Dictionary<IPPImage, PresentationWatermarkableImage>(Presentation.Images.Count);
            foreach (var image in Presentation.Images)
                imagesCache[image] = new PresentationWatermarkableImage(this, image);
        }

        /// <summary>
        /// Gets width of current document slides
        /// </summary>
        public double SlideWidth { get { return Presentation.SlideSize.Size.Width; } }

        /// <summary>
        /// Gets height of current document slides
        /// </summary>
        public double SlideHeight { get { return Presentation.SlideSize.Size.Height; } }

        /// <summary>
        /// Gets width of current document notes slides
        /// </summary>
        public double NotesSlideWidth { get { return Presentation.NotesSize.Size.Width; } }

        /// <summary>
        /// Gets height of current document notes slides
        /// </summary>
        public double NotesSlideHeight { get { return Presentation.NotesSize.Size.Height; } }

        /// <summary>
        /// Gets slides collection.
        /// </summary>
        public PresentationSlideCollection Slides
        {
            get; private set;
        }

        /// <summary>
        /// Gets master slides collection.
        /// </summary>
        public PresentationMasterSlideCollection MasterSlides
        {
            get; private set;
        }

        /// <summary>
        /// Gets layout slides collection.
        /// </summary>
        public PresentationLayoutSlideCollection LayoutSlides
        {
            get; private set;
        }

        /// <summary>
        /// Gets master notes slide.
        /// </summary>
        public PresentationMasterNotesSlide MasterNotesSlide
        {
            get; private set;
        }

        /// <summary>
        /// Gets master handout slide.
        /// </summary>
        public PresentationMasterHandoutSlide MasterHandoutSlide
        {
            get; private set;
        }

        internal Aspose.Slides.Presentation Presentation
        {
            get; private set;
        }

        /// <summary>
        /// Builds the modifier from the watermark, shape settings and effects, then lets the
        /// factory apply it to each cached part of this content.
        /// </summary>
        internal void ApplyWatermark(Watermark watermark,
            PresentationShapeSettings shapeSettings, IPresentationWatermarkEffects presentationWatermarkEffects)
        {
            var watermarkModifier = watermark.MakeEffects(
                    shapeSettings, presentationWatermarkEffects, this);
            presentationWatermarkModifierFactory
                .ApplyForEach(this, watermark, watermarkModifier);
        }
        /// <summary>
        /// Encrypts the current document with the specified password.
        /// </summary>
        /// <param name="password">The password.</param>
        public void Encrypt(string password)
        {
            // The password is checked by ArgumentChecker before it reaches the Aspose protection
            // manager.
            ArgumentChecker.StringArgumentNotNull(nameof(password), password);
            Presentation.ProtectionManager.Encrypt(password);
        }
        /// <summary>
        /// Decrypts the current document.
        /// </summary>
        public void Decrypt()
        {
            Presentation.ProtectionManager.RemoveEncryption();
        }

        /// <summary>
        /// Sets the write protection password of the loaded document.
        /// </summary>
        /// <param name="password">Written password.</param>
        internal void SetWriteProtection(string password)
        {
            ArgumentChecker.StringArgumentNotNull(nameof(password), password);
            Presentation.ProtectionManager.SetWriteProtection(password);
        }

        /// <summary>
        /// Removes write protection.
        /// </summary>
        internal void RemoveWriteProtection()
        {
            Presentation.ProtectionManager.RemoveWriteProtection();
        }

        /// <summary>
        /// Returns a wrapper only for an image that belongs to this presentation's image
        /// collection, else null. A known image gets its cached wrapper; one added after load, for
        /// example through ImageAdd, is wrapped on first request and cached, so later calls return
        /// the same object.
        /// </summary>
        internal PresentationWatermarkableImage GetWatermarkedImage(IPPImage image)
        {
            foreach (var existsImage in Presentation.Images)
                if (existsImage == image)
                {
                    if (imagesCache.ContainsKey(image))
                        return imagesCache[image];
                    else
                    {
                        var watermarkableImage = new PresentationWatermarkableImage(this, image);
                        imagesCache.Add(image, watermarkableImage);
                        return watermarkableImage;
                    }
                }
            return null;
        }

        /// <summary>
        /// Adds raw image bytes to the presentation's image collection and returns the Aspose
        /// image; no wrapper is created until GetWatermarkedImage is called.
        /// </summary>
        internal IPPImage ImageAdd(byte[] bytes)
        {
            return Presentation.Images.AddImage(bytes);
        }

        #region Save
        /// <summary>
        /// Saves to a file with default presentation save options.
        /// </summary>
        internal override void Save3(string filePath)
        {
            Save2(filePath, new PresentationSaveOptions());
        }

        internal override void Save2(string filePath, SaveOptions saveOptions)
        {
            // The format comes from the load format, so a document loaded as Ppsx is written as
            // Ppsx again.
            Presentation
                .Save(filePath, (SaveFormat)saveFormat);
        }

        /// <summary>
        /// Saves to a stream with default presentation save options.
        /// </summary>
        internal override void Save5(Stream stream)
        {
            Save4(stream, new PresentationSaveOptions());
        }

        internal override void Save4(Stream stream, SaveOptions saveOptions)
        {
            ArgumentChecker.ArgumentNotNull(nameof(stream), stream);
            // Writes with the same load-derived format as the file overload.
            Presentation.Save(stream, (SaveFormat)saveFormat);
        }
        #endregion Save

        internal override IDocumentInfo GetDocumentInfo()
        {
            // Page numbers are one-based and sizes are truncated by the int cast; a 720.5 by
            // 540.75 slide at index 0 becomes page 1, 720 by 540. The size in bytes is the length
            // of the buffered source, not of the modified document.
            IList<PageInfo> pagesInfo = new List<PageInfo>(Slides.Count);
            for (int i = 0; i < Slides.Count; i++)
                pagesInfo.Add(new PageInfo(i + 1,
                    (int)Slides[i].Width, (int)Slides[i].Height));
            return new DocumentInfo(fileType, isEncrypted,
                Slides.Count, GetSource().GetLength(), pagesInfo);
        }
        internal override FileType FileType { get { return fileType; } }

        internal override void OnPrepare()
        {
            // The registry's watermark is applied with locked shapes and no extra effects.
            var shapeSettings = new PresentationShapeSettings { IsLocked = true };
            ApplyWatermark(ContentWatermarkRegistry.GetWatermark(), shapeSettings, null);
        }

        protected override void Dispose(bool disposing)
        {
            // The Presentation is released only on explicit disposal, before the base class
            // disposes its own resources.
            if (disposing)
                Presentation.Dispose();
            base.Dispose(disposing);
        }

        #region Operations per ContentPart
        #region Add Watermark
        internal override AddWatermarkResult AddWatermark(Watermark watermark, WatermarkOptions watermarkOptions)
        {
            if (watermark is TextWatermark textWatermark)
            {
                // If the text watermark's font names a folder that FontsLoader does not list yet,
                // the known folders plus the new one are passed to LoadExternalFonts together. A
                // folder that is already listed is not loaded again.
                if (!string.IsNullOrWhiteSpace(textWatermark.Font.FolderPath))
                {
                    var slidesFontFolders = FontsLoader.GetFontFolders();
                    if (!slidesFontFolders.Contains(textWatermark.Font.FolderPath))
                    {
                        string[] folders = new List<string>(slidesFontFolders) { textWatermark.Font.FolderPath }.ToArray();
                        FontsLoader.LoadExternalFonts(folders);
                    }
                }
            }
            // The options are tested in order and the first matching type decides the target
            // group; options of any other type, including null, go to AddWatermarkInternal.
            if (watermarkOptions is PresentationWatermarkSlideOptions opts)
            {
                return AddWatermark(watermark, opts);
            }
            else if (watermarkOptions is PresentationWatermarkLayoutSlideOptions layoutSlideOptions)
            {
                return AddWatermark(watermark, layoutSlideOptions);
            }
            else if (watermarkOptions is PresentationWatermarkMasterHandoutSlideOptions masterHandoutOptions)
            {
                // A presentation without a handout master gets no watermark and reports zero.
                if (MasterHandoutSlide == null)
                    return new AddWatermarkResult(0);
                return MasterHandoutSlide.AddWatermark(watermark, masterHandoutOptions);
            }
            else if (watermarkOptions is PresentationWatermarkMasterNotesSlideOptions masterNotesOptions)
            {
                if (MasterNotesSlide == null)
                    return new AddWatermarkResult(0);
                return MasterNotesSlide.AddWatermark(watermark, masterNotesOptions);
            }
            else if (watermarkOptions is PresentationWatermarkMasterSlideOptions masterSlideOptions)
            {
                return AddWatermark(watermark, masterSlideOptions);
            }
            else if (watermarkOptions is PresentationWatermarkNoteSlideOptions noteSlideOptions)
            {
                return AddWatermark(watermark, noteSlideOptions);
            }
            else
            {
                return AddWatermarkInternal(watermark);
            }
        }
        #endregion
        #region Preview
        internal override void GeneratePreview(PreviewOptions previewOptions)
        {
            new PreviewRenderer4(previewOptions, Presentation).GeneratePreview();
        }

        #endregion
        #endregion

        #region Helpers
        #region Private
        /// <summary>
        /// Adds the watermark to the notes slide of each selected regular slide. A SlideIndex of -1
        /// asks PageSelector for all slides, otherwise for the given index combined with the
        /// watermark's PagesSetup. The result counts the selected indices.
        /// </summary>
        private AddWatermarkResult AddWatermark(Watermark watermark, PresentationWatermarkNoteSlideOptions options)
        {
            int slideNumber;
            bool applyToAll = options.SlideIndex == -1;
            slideNumber = Slides.Count;
            // The returned index set is zero-based and checked against each slide position in the
            // loop below.
            var slideNumbers = PageSelector.GetSlideNumbers(applyToAll, watermark.PagesSetup, slideNumber, options.SlideIndex);
            for (int i = 0; i < slideNumber; i++)
            {
                var slide = Slides[i];
                if (slideNumbers.Contains(i))
                    slide.NotesSlide.AddWatermark(watermark, options);
            }
            return new AddWatermarkResult(slideNumbers.Count);
        }
        /// <summary>
        /// Same selection as for notes slides, applied to master slides with MasterSlideIndex,
        /// where -1 selects all masters.
        /// </summary>
        private AddWatermarkResult AddWatermark(Watermark watermark, PresentationWatermarkMasterSlideOptions options)
        {
            int slideNumber;
            bool applyToAll = options.MasterSlideIndex == -1;
            slideNumber = MasterSlides.Count;
            var slideNumbers = PageSelector.GetSlideNumbers(applyToAll, watermark.PagesSetup, slideNumber, options.MasterSlideIndex);
            for (int i = 0; i < slideNumber; i++)
            {
                var slide = MasterSlides[i];
                if (slideNumbers.Contains(i))
                    slide.AddWatermark(watermark, options);
            }
            return new AddWatermarkResult(slideNumbers.Count);
        }
        /// <summary>
        /// Same selection rules, applied to layout slides with LayoutSlideIndex. For PPT sources
        /// LayoutSlides is null and nothing is added.
        /// </summary>
        private AddWatermarkResult AddWatermark(Watermark watermark, PresentationWatermarkLayoutSlideOptions options)
        {
            int slideNumber;
            bool applyToAll = options.LayoutSlideIndex == -1;
            if (LayoutSlides == null)
                return new AddWatermarkResult(0);
            slideNumber = LayoutSlides.Count;
            var slideNumbers = PageSelector.GetSlideNumbers(applyToAll, watermark.PagesSetup, slideNumber, options.LayoutSlideIndex);
            for (int i = 0; i < slideNumber; i++)
            {
                var slide = LayoutSlides[i];
                if (slideNumbers.Contains(i))
                    slide.AddWatermark(watermark, options);
            }
            return new AddWatermarkResult(slideNumbers.Count);
        }
        /// <summary>
        /// Same selection rules as the other overloads, applied to the regular slides with
        /// SlideIndex, where -1 selects all slides.
        /// </summary>
        private AddWatermarkResult AddWatermark(Watermark watermark, PresentationWatermarkSlideOptions options)
        {
            int slideNumber;
            bool applyToAll = options.SlideIndex == -1;
            slideNumber = Slides.Count;
            var slideNumbers = PageSelector.GetSlideNumbers(applyToAll, watermark.PagesSetup, slideNumber, options.SlideIndex);
            for (int i = 0; i < slideNumber; i++)
            {
                var slide = Slides[i];
                if (slideNumbers.Contains(i))
                    slide.AddWatermark(watermark, options);
            }
            return new AddWatermarkResult(slideNumbers.Count);
        }
        /// <summary>
        /// Maps each of the nine supported Aspose load formats to the save format of the same kind.
        /// Any other load format is logged with its value and rejected with
        /// UnsupportedFileTypeException.
        /// </summary>
        private SaveFormat GetSaveFormat(LoadFormat loadFormat)
        {
            switch (loadFormat)
            {
                case LoadFormat.Pptx: //Open Office XML presentation
                    return SaveFormat.Pptx;
                case LoadFormat.Pptm: //PowerPoint Macro-Enabled presentation
                    return SaveFormat.Pptm;
                case LoadFormat.Ppt: // PowerPoint 97-2003 presentation
                    return SaveFormat.Ppt;
                case LoadFormat.Ppsx: // PowerPoint 2007+ open office xml slide show
                    return SaveFormat.Ppsx;
                case LoadFormat.Pps: // PowerPoint 97-2003 slide show
                    return SaveFormat.Pps;
                case LoadFormat.Potx: //Open Office XML template
                    return SaveFormat.Potx;
                case LoadFormat.Potm: //PowerPoint Macro-Enabled template 
                    return SaveFormat.Potm;
                case LoadFormat.Ppsm: //PowerPoint Macro-Enabled slide show
                    return SaveFormat.Ppsm;
                case LoadFormat.Odp: //OpenOffice.org Impress Preset 
                    return SaveFormat.Odp;
                default:
                    var ex = new UnsupportedFileTypeException();
                    GetSettings2().LogError(ex, "Unsupported file type", new object[] { loadFormat });
                    throw ex;
            }
        }
        #endregion Private
        #region internal
        /// <summary>
        /// Builds Aspose load options for the detected format and sets the caller's password only
        /// when the file is encrypted. Loading reads a copy of the buffered source.
        /// </summary>
        private Aspose.Slides.Presentation LoadPresentation(PresentationLoadOptions loadOptions, IPresentationInfo presentationInfo)
        {
            Aspose.Slides.Presentation presentation = null;
            var loadingOptions = new Aspose.Slides.LoadOptions(presentationInfo.LoadFormat);
            if (presentationInfo.IsEncrypted)
                loadingOptions.Password = loadOptions.Password;
            try
            {
                presentation = PresentationLoader.Load(GetSource().CreateCopy(), loadingOptions);
            }
            catch (Aspose.Slides.InvalidPasswordException ex)
            {
                var exception = new GalnoRas.Watermark.Exceptions.InvalidPasswordException();
                GetSettings().LogError(exception, ex.Message, Array.Empty<object>());
                throw exception;
            }
            return presentation;
        }
        #endregion internal
        #endregion Helpers
    }
}
