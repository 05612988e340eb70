/// <summary>
/// Attribute binder for ReportItem
/// </summary>
internal sealed class EmptyPropertyMap : BindingBase<ReportItem> {

    public override string Tag { get { return StringTable.GetString(-74618536); } }
    public override string Namespace { get { return StringTable.GetString(-74616705); } }
    /// <summary>
    /// The body is empty: ReportItem gets a tag and a namespace but no bound attributes.
    /// </summary>
    protected override void BindAttributes(BindingContext<ReportItem>.PropertyBuilder context) { }

}
