/*
 * Resolves a chart export request against its sheet host: it builds and runs a query, checks the
 * first data source of the last record, and returns the query result. That result is computed
 * before the checks run and is never replaced by them.
 */
using System;

internal sealed class DataRangeResolver
{
    public DescriptorBase Resolve(ExportContext2 lastRecord, ExportRequest chart)
    {
        SheetHost ovc = chart.GetHost() as SheetHost;
        // The request's host must be a SheetHost; any other host, or none, fails with
        // ArgumentException.
        if (ovc == null)
            throw new ArgumentException(TextStrings.InvalidOvc + typeof(SheetHost).FullName,
                TextStrings.ChartMalformed);

        DataSource layout;
        // One UTC reading feeds both the converted time and the date checks, so both compare
        // against the same instant.
        DateTime now = DateTime.UtcNow;
        DateTime time = ReferenceHelper.ConvertFromOADate(chart, now);

        CertificateWrapper2 unlabeled = ovc.GetWrapper();
        ExportContext2 lRT = ReferenceValidator.BuildResult(unlabeled, chart);
        DescriptorBase retVal = ReferenceValidator.RunQuery(lastRecord, chart);

        layout = lastRecord.GetSources()[0];

        ReferenceValidator.CheckNameContains(unlabeled, layout);
        ReferenceValidator.CheckLimits(layout, chart);
        ReferenceValidator.CheckOwnerList(layout, chart);
        ReferenceValidator.ApplyTimestamp(unlabeled, time);
        ReferenceValidator.CompareResults(unlabeled, lastRecord, lRT, chart);
        ReferenceValidator.ValidateNameLists(unlabeled, chart);
        ReferenceValidator.ValidateDates(unlabeled, chart, now, time, layout, lastRecord.GetSources());

        return retVal;
    }
}
