/// <summary>
/// Turns a rule set into a byte array.
/// </summary>
internal interface IDataSerializer
{
	byte[] Serialize(RuleSetBase ruleSet);
}
