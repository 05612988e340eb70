/// <summary>
/// Checks that a label arc resolves at both ends and records an arc validation error against the
/// owning XBRL or inline XBRL document for each missing side. The two sides are checked
/// independently, so a single arc can yield two errors.
/// </summary>
internal sealed class LabelArcChecker : XbrlDocumentAdapter
{
private Aspose.Finance.Xbrl.LabelArc labelArc;
public LabelArcChecker(Aspose.Finance.Xbrl.XbrlInstance xbrl, Aspose.Finance.Xbrl.LabelArc labelArc) : base(xbrl)
{
this.labelArc = labelArc;
}
public LabelArcChecker(Aspose.Finance.Xbrl.Inline.InlineXbrlDocument xbrl, Aspose.Finance.Xbrl.LabelArc labelArc) : base(xbrl)
{
this.labelArc = labelArc;
}
internal void ValidateEndpoints()
{
System.Collections.Generic.List<Aspose.Finance.Xbrl.LocatorElement> locFrom = labelArc.GetFromLocs();
// A null or empty locator list counts as unresolved; the message includes both the From and To
// values of the arc.
if (locFrom == null || locFrom.Count == 0)
{
string message = StringTable2.GetString(1901452742) + labelArc.From + StringTable2.GetString(1901471176) + labelArc.To + StringTable2.GetString(1901471221);
AddError(new Aspose.Finance.Xbrl.Validator.ArcValidationError(Aspose.Finance.Xbrl.Validator.ValidationErrorCode.LabelArcFromNotFound, message, labelArc));
}
System.Collections.Generic.List<Aspose.Finance.Xbrl.Label> locTo = labelArc.GetToLabels();
// The label side is checked the same way but is reported with its own error code.
if (locTo == null || locTo.Count == 0)
{
string message = StringTable2.GetString(1901452742) + labelArc.From + StringTable2.GetString(1901471176) + labelArc.To + StringTable2.GetString(1901452796);
AddError(new Aspose.Finance.Xbrl.Validator.ArcValidationError(Aspose.Finance.Xbrl.Validator.ValidationErrorCode.LabelArcToNotFound, message, labelArc));
}
}
}
