/*
 * Creates the library's metadata exceptions and appends to each message a product line built from
 * the product name and the current UTC year. Both format steps use the invariant culture, so the
 * text does not depend on the thread's culture.
 */
using System.Globalization;
using GalnoRas.Metadata.Exceptions;
using System;

internal static class ExceptionFactory2 {
    internal static string BuildMessage(string message) {
        BuildInfo info = new BuildInfo();
        System.Globalization.CultureInfo culture = System.Globalization.CultureInfo.InvariantCulture;
        string productLine = string.Format(culture, StringTable.GetTagName(-510360850), info.GetFullProductName(), System.DateTime.UtcNow.Year);
        return string.Format(culture, StringTable.GetTagName(-510360905), message, productLine);
    }

    /// <summary>
    /// Each factory passes a fixed string-table message through BuildMessage.
    /// </summary>
    internal static GalnoRas.Metadata.Exceptions.GalnoRasMetadataException CreateDefaultException() => ExceptionFactory2.CreateException(StringTable.GetTagName(-510360960));

    internal static GalnoRas.Metadata.Exceptions.GalnoRasMetadataException CreateFormatException() => ExceptionFactory2.CreateException(StringTable.GetTagName(-510360990));

    private static GalnoRas.Metadata.Exceptions.GalnoRasMetadataException CreateException(string message) {
        return new GalnoRas.Metadata.Exceptions.GalnoRasMetadataException(ExceptionFactory2.BuildMessage(message));
    }
}
