/*
 * Exposes an EvalContext to a script engine. RegisterFunctions binds one read-only numeric
 * property and seven functions, each named by a StringTable lookup, to private handlers. Each
 * handler unwraps its arguments from BindingValue with GetValue and direct casts, then calls the
 * matching context member. A DomNode2 result is wrapped through ValueConverter with the current
 * engine; any other result, including null, yields null. Configure adds an engine-built indexer
 * keyed by AttributeName.
 */
using System;

internal sealed class ScriptFunctions : BindingBase<EvalContext>
{
	public override string Name()
	{
		return StringTable.Get(-74613738);
	}

	protected override void RegisterFunctions(BindingContext<EvalContext>.PropertyBuilder builder)
	{
		BindingContext<EvalContext>.PropertyBuilder target = builder;
		// A null setter leaves the property read-only; its getter wraps the context's Length.
		target.DefineProperty(StringTable.Get(-74904665), ValueKind.Number, new Func<EvalContext, BindingValue>(GetLength), (Action<EvalContext, BindingValue>)null);
		builder.DefineFunction(StringTable.Get(-74943739), Item);
		builder.DefineFunction(StringTable.Get(-74613755), GetNamedItem);
		builder.DefineFunction(StringTable.Get(-74613720), GetNamedItemNS);
		builder.DefineFunction(StringTable.Get(-74613667), SetNamedItem);
		builder.DefineFunction(StringTable.Get(-74613696), SetNamedItemNS);
		builder.DefineFunction(StringTable.Get(-74613643), RemoveNamedItem);
		builder.DefineFunction(StringTable.Get(-74612833), RemoveNamedItemNS);
	}

	private BindingValue GetLength(EvalContext context)
	{
		EvalContext collection = context;
		return CreateValue((object)collection.Length);
	}

	private BindingValue GetNamedItem(EvalContext context, BindingValue[] args)
	{
		// A direct cast, so a value that is neither a string nor null throws InvalidCastException,
		// and a call with no arguments throws IndexOutOfRangeException.
		string key = (string)args[0].GetValue();
		return context.GetNamedItem(key) is DomNode2 node ? ValueConverter.Create(node, GetEngine()).ToValue() : null;
	}

	private BindingValue GetNamedItemNS(EvalContext context, BindingValue[] args)
	{
		string key = (string)args[0].GetValue();
		string key2 = (string)args[1].GetValue();
		return context.GetNamedItemNS(key, key2) is DomNode2 node ? ValueConverter.Create(node, GetEngine()).ToValue() : null;
	}

	private BindingValue SetNamedItem(EvalContext context, BindingValue[] args)
	{
		// The argument must unwrap to an AttributeName, or the cast throws.
		return context.SetNamedItem((AttributeName)args[0].GetValue()) is DomNode2 node ? ValueConverter.Create(node, GetEngine()).ToValue() : null;
	}

	private BindingValue SetNamedItemNS(EvalContext context, BindingValue[] args)
	{
		return context.SetNamedItemNS((AttributeName)args[0].GetValue()) is DomNode2 node ? ValueConverter.Create(node, GetEngine()).ToValue() : null;
	}

	private BindingValue RemoveNamedItem(EvalContext context, BindingValue[] args)
	{
		return context.RemoveNamedItem((string)args[0].GetValue()) is DomNode2 node ? ValueConverter.Create(node, GetEngine()).ToValue() : null;
	}

	private BindingValue RemoveNamedItemNS(EvalContext context, BindingValue[] args)
	{
		string key = (string)args[0].GetValue();
		string key2 = (string)args[1].GetValue();
		return context.RemoveNamedItemNS(key, key2) is DomNode2 node ? ValueConverter.Create(node, GetEngine()).ToValue() : null;
	}

	private BindingValue Item(EvalContext context, BindingValue[] args)
	{
		// ChangeType rounds to nearest even, so 2.5 becomes 2 and 3.5 becomes 4; values outside
		// int range throw OverflowException.
		int index = (int)Convert.ChangeType(args[0].GetValue(), typeof(int));
		return context[index] is DomNode2 node ? ValueConverter.Create(node, GetEngine()).ToValue() : null;
	}

	protected override void Configure(BindingValue value)
	{
		base.Configure(value);
		// The base configuration runs first, then the indexer is attached to the same value.
		value.SetIndexer(GetEngine().GetService<BindingService>().CreateIndexer<EvalContext, AttributeName>());
	}
}
