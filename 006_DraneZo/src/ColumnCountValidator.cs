/// <summary>
/// Passes only when the source table's header has exactly one column. With no columns it reports a
/// page-numbered result under "112-2" with the final flag false. With two or more columns it
/// reports a different message with the flag true. Both failing cases return false.
/// </summary>
internal sealed class ColumnCountValidator : CheckBase
{
    protected override bool Validate ()
    {
        int k = Source.GetTable().GetHeader().GetColumns().Length;
        switch (k) {
            case 0:
                string message0 = string.Format("Text must be present on page {0}.", Context.Location.GetPage().GetNumber());
                Context.Report.AddResult("112-2", Rule, Context.Location.GetPage().GetId(), Context.Severity, message0, false);
                return false;
            case 1:
                return true;
            default:
                string message1 = string.Format("More than 1 text fragment is adjacentto standard margins on page {0}.", Context.Location.GetPage().GetNumber());
                Context.Report.AddResult("112-2", Rule, Context.Location.GetPage().GetId(), Context.Severity, message1, true);
                return false;
        }
    }
}
