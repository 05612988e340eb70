/*
 * Registers conversions from four fixed mailbox and database sources to word-processing targets.
 * All conversion work is left to the ConversionPipeline2 base, which receives the settings
 * unchanged.
 */
using System;
using System.Collections.Generic;
using GalnoRas.Conversion;
using GalnoRas.Conversion.FileTypes;

/// <summary>
/// Converter from mailbox and database files to word processing formats.
/// </summary>
internal sealed class EmailDatabaseConverter : ConversionPipeline2
{
    public EmailDatabaseConverter(ConverterSettings settings) : base(settings)
    {
    }

    /// <summary>
    /// Nsf is taken from DatabaseFileType, while the other three sources are EmailFileType.
    /// SupportedFrom pairs each of them with the word-processing types from GetFromArray.
    /// </summary>
    public static readonly IEnumerable<ConversionPair> Conversions =
         ConversionPair.SupportedFrom(
                new FileType[] {
                    EmailFileType.Pst,
                    EmailFileType.Ost,
                    DatabaseFileType.Nsf,
                    EmailFileType.Olm
                },
                FileType.GetFromArray<WordProcessingFileType>(WordProcessingFileType.ExcludedTargetTypes));
}
