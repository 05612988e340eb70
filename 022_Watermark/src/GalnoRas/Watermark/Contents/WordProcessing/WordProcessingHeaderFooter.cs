/*
 * Wraps one header or footer slot of a section: its type, its owning section, and a
 * HeaderFooterModel that may not yet hold a native header or footer. Visibility is worked out from
 * the section's page setup flags. Linking reads the native object when it exists and creates it on
 * write. Watermarks are built by the shared factory without a layout state and sent to the
 * processor with this part as the target.
 */
using ZenbeMex;
using GalnoRas.Watermark.Internal;
using GalnoRas.Watermark.Options;
using GalnoRas.Watermark.Options.WordProcessing;
using GalnoRas.Watermark.Watermarks;

namespace GalnoRas.Watermark.Contents.WordProcessing
{
    /// <summary>
    /// Represents Word Processing document header or footer.
    /// </summary>
    public class WordProcessingHeaderFooter : ContentPart
    {
        private HeaderFooterModel _wordHeaderFooter;

        private OfficeHeaderFooterType _officeHeaderFooterType;
        private WordProcessingSection _section;

        internal WordProcessingHeaderFooter(OfficeHeaderFooterType officeHeaderFooterType, WordProcessingSection section,
            ContentContext2 storage, HeaderFooterModel wordHeaderFooter)
            : base(section, storage)
        {
            SetHeaderFooterType(officeHeaderFooterType);
            SetSection(section);
            SetHeaderFooterModel(wordHeaderFooter);
        }

        internal HeaderFooterModel GetHeaderFooterModel()
        {
            return _wordHeaderFooter;
        }

        private void SetHeaderFooterModel(HeaderFooterModel value)
        {
            _wordHeaderFooter = value;
        }

        /// <summary>
        /// Gets the header footer type.
        /// </summary>
        public OfficeHeaderFooterType HeaderFooterType
        {
            get { return _officeHeaderFooterType; }
        }

        private void SetHeaderFooterType(OfficeHeaderFooterType value)
        {
            _officeHeaderFooterType = value;
        }

        /// <summary>
        /// Gets the header footer's section.
        /// </summary>
        public WordProcessingSection Section
        {
            get { return _section; }
        }

        private void SetSection(WordProcessingSection value)
        {
            _section = value;
        }

        /// <summary>
        /// Indicates that current instance is linked to previous one.
        /// </summary>
        public bool IsLinkedToPrevious
        {
            get
            {
                // When the model has no native header or footer yet, the slot reports itself as
                // linked to the previous one.
                return GetHeaderFooterModel().GetHeaderFooter()?.IsLinkedToPrevious ?? true;
            }
            set
            {
                // The native header or footer is created first, in the section's document, so the
                // assignment below has an object to set.
                GetHeaderFooterModel().EnsureCreated(Section.GetNativeSection().Document);
                GetHeaderFooterModel().GetHeaderFooter().IsLinkedToPrevious = value;
            }
        }

        internal bool IsVisibleOnPage()
        {
            // Primary headers and footers always count as visible. Even ones count only with
            // OddAndEvenPagesHeaderFooter set, and first-page ones only with
            // DifferentFirstPageHeaderFooter set; because && binds tighter than ||, each type is
            // paired with its own flag. For example, HeaderFirst with
            // DifferentFirstPageHeaderFooter false returns false.
            if (HeaderFooterType == OfficeHeaderFooterType.HeaderPrimary ||
                HeaderFooterType == OfficeHeaderFooterType.FooterPrimary ||
                HeaderFooterType == OfficeHeaderFooterType.HeaderEven &&
                Section.PageSetup.OddAndEvenPagesHeaderFooter ||
                HeaderFooterType == OfficeHeaderFooterType.FooterEven &&
                Section.PageSetup.OddAndEvenPagesHeaderFooter ||
                HeaderFooterType == OfficeHeaderFooterType.HeaderFirst &&
                Section.PageSetup.DifferentFirstPageHeaderFooter ||
                HeaderFooterType == OfficeHeaderFooterType.FooterFirst &&
                Section.PageSetup.DifferentFirstPageHeaderFooter)
                return true;
            
            return false;
        }

        internal AddWatermarkResult AddWatermark(Watermark watermark, IWordProcessingWatermarkEffects effects,
            WordProcessingShapeSettings settings)
        {
            // No layout state is passed here, unlike the document-level path, and the owning
            // content is given to the factory.
            WatermarkItemList inputMetadata = WatermarkJobFactory.Create(watermark, settings, effects, null, GetContent());
            // An empty item list is replaced by null before it reaches the processor.
            if (inputMetadata.GetItems().Count == 0)
                inputMetadata = null;
            return GetProcessor().AddWatermark(this, watermark, inputMetadata);
        }
    }
}
