/// <summary>
/// Binds CommandTarget to scripts as three methods and no properties. Each method returns nothing
/// to the script. The first and third methods take args[0], cast it directly to string after
/// Unwrap, and forward it to RunFirst or RunThird. A non-string argument throws
/// InvalidCastException, and an empty args array throws IndexOutOfRangeException. The second method
/// ignores its arguments and calls RunSecond. Key and Label are read from StringTable.
/// </summary>
internal sealed class ElementCommandBinding2 : ElementBinding<CommandTarget>
{
	public ElementCommandBinding2(BindingContext context)
		: base(context)
	{
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override string Key()
	{
		return StringTable.Get(-880873810);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override string Label()
	{
		return StringTable.Get(-880873793);
	}

	protected override void RegisterMembers(AttributeRegistry<CommandTarget>.Builder builder)
	{
		builder.AddMethod(StringTable.Get(-880873847), new System.Action<CommandTarget, ScriptValue2[]>(InvokeFirst));
		builder.AddMethod(StringTable.Get(-880873852), new System.Action<CommandTarget, ScriptValue2[]>(InvokeSecond));
		builder.AddMethod(StringTable.Get(-880873837), new System.Action<CommandTarget, ScriptValue2[]>(InvokeThird));
	}

	private void InvokeFirst(CommandTarget target, ScriptValue2[] args)
	{
		string text = (string)args[0].Unwrap();
		target.RunFirst(text);
	}

	private void InvokeSecond(CommandTarget target, ScriptValue2[] args)
	{
		target.RunSecond();
	}

	private void InvokeThird(CommandTarget target, ScriptValue2[] args)
	{
		string text = (string)args[0].Unwrap();
		target.RunThird(text);
	}
}
