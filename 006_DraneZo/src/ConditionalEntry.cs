using System;

internal class ConditionalEntry : ModelBase {
	private string allowedNames = StringDecoder2.GetString(1580580067);

	public ConditionalEntry(string name, ReportElement target)
		: base() {
		this.name = name;
		this.target = target;
		key = StringDecoder2.GetString(1580579976);
		isActive = false;
		isEnabled = false;
	}

	public override void __nf63639a1497252807e5ada94(ReportElement element) {
	}

	/// <summary>
	/// The name is wrapped in delimiters on both sides before the case-insensitive search, so only
	/// a whole entry in the allowed list matches.
	/// </summary>
	public override void Evaluate() {
		if (UtilityHelpers.Contains(allowedNames, StringDecoder2.GetString(1580709144) + name + StringDecoder2.GetString(1580709144), true)) {
			matchedName = name;
		} else {
			matchedName = key;
		}
	}
}
