/// <summary>
/// Looks up style sheets by key, and rules and property values by index.
/// </summary>
internal interface IStyleRegistry
{
	IFrameSequence GetStyleSheet(zew key);

	uxt GetRule(int index);

	uxt GetRuleByIndex(int index);

	ctf GetPropertyValue(int index);
}
