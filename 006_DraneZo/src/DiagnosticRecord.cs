/// <summary>
/// Error tied to a grammar rule. ToString places the resolved line number and the rule's text
/// between decoded fragments, and a null rule adds nothing.
/// </summary>
internal class DiagnosticRecord : ScriptException2
{
	public GrammarRule context;

	public DiagnosticRecord(GrammarRule rule, IRowCounter counter)
		: base(counter)
	{
		this.context = rule;
	}

	public override string ToString()
	{
		return string.Concat(new string[5]
		{
			StringDecoder2.GetString(1580708143),
			ResolveLineNumber().ToString(),
			StringDecoder2.GetString(1580708109),
			context?.ToString(),
			StringDecoder2.GetString(1580704161)
		});
	}
}
