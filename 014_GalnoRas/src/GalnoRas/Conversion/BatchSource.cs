/*
 * Pipeline step that declares which conversions it supports and hands its third-stage handlers to
 * a provider. Spreadsheet source types are paired with page description language target types.
 */
using System.Collections.Generic;
using System.Linq;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Convert;
using GalnoRas.Conversion.Options.Load;

namespace GalnoRas.Conversion
{
    internal sealed class BatchSource : ConversionPipeline2
    {
        public BatchSource(ConverterSettings a) : base(a)
        {
        }

        /// <summary>
        /// Sources are the spreadsheet types that GetFromArray returns for ExcludedSourceTypes.
        /// Targets are the page description language types that GetFromArray returns for
        /// ExcludedTargetTypes extended with Svg, Svgz, Ps and Pcl. The list is built once when the
        /// type is first used.
        /// </summary>
        public static readonly IEnumerable<ConversionPair> Conversions = ConversionPair.SupportedFrom(
            FileType.GetFromArray<SpreadsheetFileType>(SpreadsheetFileType.ExcludedSourceTypes),
            FileType.GetFromArray<PageDescriptionLanguageFileType>(PageDescriptionLanguageFileType.ExcludedTargetTypes.Concat(
                new FileType[] { PageDescriptionLanguageFileType.Svg, PageDescriptionLanguageFileType.Svgz, PageDescriptionLanguageFileType.Ps, PageDescriptionLanguageFileType.Pcl }).ToArray()));

        /// <summary>
        /// Returns whatever the provider gives, unchanged.
        /// </summary>
        protected override IEnumerable<ConversionHandler> GetThirdSteps()
        {
            return ConversionsProvider.GetConversions();
        }
    }
}
