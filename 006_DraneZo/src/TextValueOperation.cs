/// <summary>
/// Holds a text value for a ReportElement. When its first override runs, it parses that text as a
/// length through UnitParser and stores the integer result back as decimal text. The second
/// override ignores its element.
/// </summary>
internal sealed class TextValueOperation : ModelBase {
	public TextValueOperation(string value, ReportElement element) {
		this.eqwd = value;
		this.target = element;
		this.key = StringDecoder2.GetString(1580726572);
		this.isActive = true;
		this.isEnabled = false;
	}

	public override void __nb8defe3c7382b964bf469f5e() {
		// ParseLength gets a unit string from StringDecoder2 together with the stored text, and
		// its int result is written to eqwe as text.
		int length = UnitParser.ParseLength(StringDecoder2.GetString(1580719396), this.eqwd);
		this.eqwe = length.ToString();
	}

	/// <summary>
	/// Empty: the element argument is ignored.
	/// </summary>
	public override void __nf63639a1497252807e5ada94(ReportElement element) {
	}
}
