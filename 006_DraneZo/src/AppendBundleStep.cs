/*
 * Contributes a fixed kind name, and its Process pushes two entries read from its settings and
 * then the settings object itself onto the context.
 */
using System;

[Serializable]
internal sealed class AppendBundleStep : ConfigurableComponent
{
	public override string GetKindName()
	{
		return StringDecoder2.GetString(1580234955);
	}

	public override bool Process(ExecutionContext context)
	{
		context.Push(settings.GetEntry(StringDecoder2.GetString(1580234967)));
		context.Push(settings.GetEntry(StringDecoder2.GetString(1580380531)));
		context.Push(settings);
		return true;
	}
}
