/*
 * Builds Aspose.Finance XBRL save options from the generic convert options. A finance target picks
 * IXBRL or XBRL, and a spreadsheet target picks XLSX. The finance licenser's gnk is then called on
 * the options with the license state before they are returned.
 */
using System.Collections.Generic;
using Aspose.Finance.Xbrl;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Convert;
using GalnoRas.Conversion.Options.Load;
internal sealed class XbrlSaveOptionsFactory : ImageConverterBase<Aspose.Finance.Xbrl.XbrlDocument, Aspose.Finance.Xbrl.SaveOptions>
{
    public XbrlSaveOptionsFactory(GalnoRas.Conversion.Options.Load.LoadOptions loadOptions) : base(loadOptions)
    {
    }
    public override Aspose.Finance.Xbrl.SaveOptions CreateSaveOptions(Aspose.Finance.Xbrl.XbrlDocument document, GalnoRas.Conversion.Options.Convert.ConvertOptions convertOptions)
    {
        Aspose.Finance.Xbrl.SaveOptions saveOptions = new Aspose.Finance.Xbrl.SaveOptions();
        if ((convertOptions as GalnoRas.Conversion.Options.Convert.FinanceConvertOptions) is GalnoRas.Conversion.Options.Convert.FinanceConvertOptions financeOptions)
        {
            System.Collections.Generic.Dictionary<GalnoRas.Conversion.FileTypes.FinanceFileType, Aspose.Finance.Xbrl.SaveFormat> formatMap = new System.Collections.Generic.Dictionary<GalnoRas.Conversion.FileTypes.FinanceFileType, Aspose.Finance.Xbrl.SaveFormat>();
            formatMap.Add(GalnoRas.Conversion.FileTypes.FinanceFileType.IXbrl, Aspose.Finance.Xbrl.SaveFormat.IXBRL);
            formatMap.Add(GalnoRas.Conversion.FileTypes.FinanceFileType.Xbrl, Aspose.Finance.Xbrl.SaveFormat.XBRL);
            System.Collections.Generic.Dictionary<GalnoRas.Conversion.FileTypes.FinanceFileType, Aspose.Finance.Xbrl.SaveFormat> formats = formatMap;
            // Only IXbrl and Xbrl are mapped; any other FinanceFileType makes the indexer throw
            // KeyNotFoundException.
            saveOptions.SaveFormat = formats[financeOptions.Format];
        }
        // This check is independent of the finance case. When convertOptions is neither kind,
        // SaveFormat keeps the default of a new SaveOptions.
        if ((convertOptions as GalnoRas.Conversion.Options.Convert.SpreadsheetConvertOptions) != (GalnoRas.Conversion.Contracts.ValueObject)null)
        {
            saveOptions.SaveFormat = Aspose.Finance.Xbrl.SaveFormat.XLSX;
        }
        // Runs on every path, after the format has been chosen.
        LicenserRegistry.GetFinanceLicenser().gnk(saveOptions, GalnoRas.Conversion.License.HasValidLicense, ProductInfo.Instance());
        return saveOptions;
    }
}
