using System.Runtime.Serialization;
using System;

[Serializable]
internal sealed class AttributeSerializer : MediumRuleSet
{
	private bool initialized;

	public AttributeSerializer()
	{
		if (!initialized)
		{
			initialized = true;
		}
	}

	public AttributeSerializer(SerializationInfo info, StreamingContext context)
	{
	}

	public override string KindName()
	{
		return StringDecoder2.GetString(1580235622);
	}

	public override bool Process(ExecutionContext context)
	{
		DefaultStyleMap styles = context.GetCurrentScope().ckvz();
		// The table is sized to the style count and gets one entry per key before it is pushed
		// onto the context.
		ConfigTable table = new ConfigTable(styles.Count, context.__neca8efd5b52613aca6521353());
		foreach (string key in styles.Keys)
		{
			// Each key is wrapped as a StringLiteral, and its value is looked up again through the
			// literal's text.
			StringLiteral literal = new StringLiteral(key);
			ConformanceLevelBase value = styles[literal.GetText()];
			table.SetEntry(literal, value);
		}
		context.__n72e6ed4ee229fc2652542484(table);
		return true;
	}
}
