/*
 * Exposes a presentation stream's metadata by wrapping it in one PresentationDocument that every
 * reader and writer here shares. The constructor builds that context, hands it to an inspection
 * cache and a statistics provider, and registers both as features whose values come from factory
 * delegates. Built-in and custom document properties are copied into a PresentationPackage on
 * read, and written back from one on write. When the package is limited to reading, the inspection
 * and statistics features are withheld and at most five properties are read. Saving lets the base
 * class run first, then rewrites the whole output stream from the context.
 */
using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Options;
using GalnoRas.Metadata.Tagging;
using Aspose.Slides;
using System.Collections.Generic;
using System.IO;
using System;

namespace GalnoRas.Metadata.Formats.Document
{
    /// <summary>
    /// Represents presentation file package with capabilities to read and write builtin and custom metadata.
    /// </summary>
    public class PresentationRootPackage : DocumentRootPackage<PresentationPackage>
    {
        /// <summary>
        /// Single parsed-document context shared by the inspection cache, the statistics provider
        /// and every read, write, save, preview and page method below.
        /// </summary>
        private readonly PresentationDocument context;
        private readonly PresentationInspectionCache inspectionFactory;
        private readonly PresentationStatisticsProvider statisticsReader;

        internal PresentationRootPackage(Stream inputStream, FormatInfo formatInfo, LoadOptions loadOptions) : base(inputStream)
        {
            context = new PresentationDocument(inputStream, formatInfo, loadOptions);
            inspectionFactory = new PresentationInspectionCache(context);
            statisticsReader = new PresentationStatisticsProvider(context);

            // Registers factory delegates rather than finished packages, so the inspection and
            // statistics packages are built by the methods at the end of the class.
            ImportFeature(StringTable.GetTagName(-510286046), () => CreateInspectionPackage(), true);
            ImportFeature(StringTable.GetTagName(-510287781), () => CreateStatisticsPackage(), true);
        }

        /// <summary>
        /// Gets the type package.
        /// </summary>
        public new PresentationTypePackage FileType => (PresentationTypePackage)base.FileType;

        /// <summary>
        /// Gets the presentation inspection package.
        /// </summary>
        public PresentationInspectionPackage InspectionPackage
        {
            get
            {
                // Throws the format exception whenever IsLimitedToRead() is true, so this getter
                // never reaches the feature lookup in that mode.
                ArgumentGuard.ThrowIfFalse(!IsLimitedToRead(), ExceptionFactory2.CreateFormatException());
                return GetValue(StringTable.GetTagName(-510286046)).ToClass<PresentationInspectionPackage>();
            }
        }

        /// <summary>
        /// Gets the document statistics package.
        /// </summary>
        public DocumentStatistics DocumentStatistics
        {
            get
            {
                // Same guard as InspectionPackage: statistics are unavailable while the package is
                // limited to reading.
                ArgumentGuard.ThrowIfFalse(!IsLimitedToRead(), ExceptionFactory2.CreateFormatException());
                return GetValue(StringTable.GetTagName(-510287781)).ToClass<DocumentStatistics>();
            }
        }

        /// <summary>
        /// The read-only state comes straight from a flag on the presentation options.
        /// </summary>
        internal override bool DoIsReadOnly() => context.GetPresentationOptions().GetFlag();

        internal override FileTypePackage DoGetFileType()
        {
            string fileTypeMediaType = context.GetPresentationOptions().GetDescription();
            PresentationFormat fileTypeFormat = context.GetPresentationOptions().ToPresentationFormat();
            // Combines the options' description, used as the media type, with the presentation
            // format and the read-only dictionary from the base class.
            return new PresentationTypePackage(fileTypeMediaType, fileTypeFormat, DoGetReadOnlyDictionary());
        }

        internal override PresentationPackage ReadDocumentProperties()
        {
            IDocumentProperties documentProperties = context.GetDocumentProperties();
            // Each built-in value is keyed by a fixed name, and each entry counts toward the
            // five-entry cap below.
            var properties = new Dictionary<string, object>
            {
                { "Author", documentProperties.Author },
                { "AppVersion", documentProperties.AppVersion },
                { "ApplicationTemplate", documentProperties.ApplicationTemplate },
                { "Category", documentProperties.Category },
                { "Comments", documentProperties.Comments },
                { "Company", documentProperties.Company },
                { "ContentStatus", documentProperties.ContentStatus },
                { "ContentType", documentProperties.ContentType },
                { "HyperlinkBase", documentProperties.HyperlinkBase },
                { "Keywords", documentProperties.Keywords },
                { "LastSavedBy", documentProperties.LastSavedBy },
                { "LastSavedTime", documentProperties.LastSavedTime },
                { "Manager", documentProperties.Manager },
                { "NameOfApplication", documentProperties.NameOfApplication },
                { "PresentationFormat", documentProperties.PresentationFormat },
                { "RevisionNumber", documentProperties.RevisionNumber },
                { "SharedDoc", documentProperties.SharedDoc },
                { "Subject", documentProperties.Subject },
                { "Title", documentProperties.Title },
                { "CreatedTime", documentProperties.CreatedTime },
                { "LastPrinted", documentProperties.LastPrinted },
                { "TotalEditingTime", documentProperties.TotalEditingTime }
            };
            int count = 0;
            var result = new PresentationPackage();
            foreach (KeyValuePair<string, object> property in properties)
            {
                // When limited to reading, the loop stops once five entries are stored; with 22
                // entries that means five are copied and the other 17 are skipped.
                if (IsLimitedToRead() && count >= 5)
                {
                    break;
                }
                result.SetValue(property.Key, property.Value);
                count++;
            }
            // Custom properties are read by index to get each name, then the value is looked up by
            // that name. count is not raised here, so in limited mode it is already five and this
            // loop reads nothing.
            for (int i = 0; i < documentProperties.CountOfCustomProperties; i++)
            {
                if (IsLimitedToRead() && count >= 5)
                {
                    break;
                }
                string key = documentProperties.GetCustomPropertyName(i);
                object value = documentProperties[key];
                result.SetValue(key, value);
            }
            // Called only after every built-in and custom value has been set on the new package.
            result.ResetStore();
            return result;
        }

        internal override void SaveToStream(Stream outputStream)
        {
            // The base save runs before the context writes anything, so whatever it wrote is then
            // discarded.
            base.SaveToStream(outputStream);
            context.EnsureLoaded();
            // Truncating first keeps bytes from longer earlier content from remaining past the end
            // of the new presentation; this needs a stream that supports SetLength.
            outputStream.SetLength(0);
            context.SaveToStream(outputStream);
        }

        internal override void WriteDocumentProperties(PresentationPackage newRootPackage)
        {
            IDocumentProperties documentProperties = context.GetDocument().DocumentProperties;
            // Clearing first means any custom property absent from the new package disappears,
            // because only the properties in the loop below are written back.
            documentProperties.ClearCustomProperties();
            // String fields pass through NormalizeString, so a null in the package is written as
            // an empty string.
            documentProperties.Author = NormalizeString(newRootPackage.Author);
            documentProperties.ApplicationTemplate = NormalizeString(newRootPackage.ApplicationTemplate);
            documentProperties.Category = NormalizeString(newRootPackage.Category);
            documentProperties.Comments = NormalizeString(newRootPackage.Comments);
            documentProperties.Company = NormalizeString(newRootPackage.Company);
            documentProperties.ContentStatus = NormalizeString(newRootPackage.ContentStatus);
            documentProperties.ContentType = NormalizeString(newRootPackage.ContentType);
            documentProperties.HyperlinkBase = NormalizeString(newRootPackage.HyperlinkBase);
            documentProperties.Keywords = NormalizeString(newRootPackage.Keywords);
            documentProperties.LastSavedBy = NormalizeString(newRootPackage.LastSavedBy);
            documentProperties.Manager = NormalizeString(newRootPackage.Manager);
            // Numeric, boolean and date fields are assigned as they are, without normalization.
            documentProperties.RevisionNumber = newRootPackage.RevisionNumber;
            documentProperties.SharedDoc = newRootPackage.SharedDoc;
            documentProperties.Subject = NormalizeString(newRootPackage.Subject);
            documentProperties.Title = NormalizeString(newRootPackage.Title);
            documentProperties.CreatedTime = newRootPackage.CreatedTime;
            documentProperties.LastPrinted = newRootPackage.LastPrintedDate;
            documentProperties.TotalEditingTime = newRootPackage.TotalEditingTime;
            foreach (MetadataProperty property in newRootPackage)
            {
                // Built-in properties are already written above, so only properties without the
                // BuiltIn tag become custom properties.
                if (property.Tags.Contains(Tags.Document.BuiltIn))
                {
                    continue;
                }
                // A null value is replaced with an empty-string PropertyValue, so the switch
                // always has a value to inspect.
                var value = property.Value ?? new PropertyValue(string.Empty);
                switch (value.Type)
                {
                    case MetadataPropertyType.Boolean:
                    {
                        // Each typed branch supplies a fallback for a failed conversion: false
                        // here, DateTime.MinValue, 0.0 and 0 in the next branches.
                        documentProperties.SetCustomPropertyValue(property.Name, value.ToStruct<bool>(false));
                        break;
                    }
                    case MetadataPropertyType.DateTime:
                    {
                        documentProperties.SetCustomPropertyValue(property.Name, value.ToStruct<DateTime>(DateTime.MinValue));
                        break;
                    }
                    case MetadataPropertyType.Double:
                    {
                        documentProperties.SetCustomPropertyValue(property.Name, value.ToStruct<double>(0d));
                        break;
                    }
                    case MetadataPropertyType.Integer:
                    {
                        documentProperties.SetCustomPropertyValue(property.Name, value.ToStruct<int>(0));
                        break;
                    }
                    case MetadataPropertyType.String:
                    {
                        documentProperties.SetCustomPropertyValue(property.Name, value.ToClass<string>());
                        break;
                    }
                    default:
                    {
                        // Any other property type is stored as its string form.
                        documentProperties.SetCustomPropertyValue(property.Name, value.ToString());
                        break;
                    }
                }
            }
        }

        internal override PagePreviewer CreatePreview(PreviewOptions previewOptions)
        {
            // The previewer renders from the document object held by the shared context.
            return new PresentationPreview(previewOptions, context.GetDocument());
        }

        internal override ReadOnlyList<PageInfo> DoGetPages()
        {
            var result = new ReadOnlyList<PageInfo>();
            // Adds one PageInfo per slide, numbered from 1, and every page gets the same slide
            // size.
            for (int i = 0; i < context.GetDocument().Slides.Count; i++)
            {
                // The casts truncate the size; for example, a 960.7 by 540.2 slide size gives 960
                // by 540 on every page.
                result.AddItem(new PageInfo((int)context.GetDocument().SlideSize.Size.Width, (int)context.GetDocument().SlideSize.Size.Height, i + 1));
            }
            return result;
        }

        /// <summary>
        /// Returns null in limited-read mode, matching the guard in InspectionPackage.
        /// </summary>
        private PresentationInspectionPackage CreateInspectionPackage() => IsLimitedToRead() ? null : inspectionFactory.GetPackage(PresentationKind.None);

        /// <summary>
        /// Returns null in limited-read mode instead of asking the provider for statistics.
        /// </summary>
        private DocumentStatistics CreateStatisticsPackage() => IsLimitedToRead() ? null : statisticsReader.GetStatistics();

        /// <summary>
        /// Maps null to an empty string; any other value, including an empty string, is returned
        /// unchanged.
        /// </summary>
        private string NormalizeString(string value) => value ?? string.Empty;
    }
}
