using System.Collections.Generic;

internal sealed class PrefixHandler8 : LocalizedParser {
	/// <summary>
	/// The match is culture-sensitive, because StartsWith(string) uses the current culture.
	/// </summary>
	public override bool CanParse(string text) {
		return text.StartsWith(StringDecoder2.GetString(1580711082));
	}

	internal override void Register(Dictionary<string, LocalizedParser> handlers) {
		// Add throws if another handler has already registered the same prefix.
		handlers.Add(StringDecoder2.GetString(1580711082), this);
	}
}
