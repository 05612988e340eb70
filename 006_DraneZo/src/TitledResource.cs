/// <summary>
/// A ColorSpecifier that always starts disabled and gives the base class its own fixed color prefix
/// string.
/// </summary>
internal sealed class TitledResource : ColorSpecifier
{
	public TitledResource(string filename, ReportElement pointerLocation) : base(filename, pointerLocation) { isEnabled = false; }
    protected override string GetColorPrefix() { return StringDecoder2.GetString(1580691683); }
}
