internal sealed partial class FormatterFunctions : BaseSetFunction
{
	internal FormatterFunctions(Context context, ExecutionAgent agent, CellEvaluator evaluator, FunctionLibrary2 library)
		: base(context, agent)
	{
		owner = library;
		fallbackValue = evaluator;
	}

	protected override void RegisterMembers()
	{
		// Four entries follow: a Configurable 0, fallbackValue, and NativeFunction wrappers for
		// CallUnary (count 1) and CallBinary (count 2).
		BindingTable properties = new BindingTable(5, false);
		properties[StringTable.foup(619620897)] = new CellValue((Value)0, BindingMode.Configurable);
		properties[StringTable.foup(618869798)] = new CellValue(fallbackValue, BindingMode.NonEnumerable);
		properties[StringTable.foup(619372896)] = new CellValue(new NativeFunction(hkxo(), StringTable.foup(619372896), CallUnary, 1, BindingMode.Configurable), BindingMode.ConfigurableWritable);
		properties[StringTable.foup(620512967)] = new CellValue(new NativeFunction(hkxo(), StringTable.foup(620512967), CallBinary, 2, BindingMode.Configurable), BindingMode.ConfigurableWritable);
		hkxx(properties);
		AttributeList symbols = new AttributeList(1);
		symbols[AttributeKeys.edcw] = new CellValue(StringTable.foup(620525643), false, false, true);
		hkxy(symbols);
	}

	private Value CallUnary(Value thisObject, Value[] arguments)
	{
		qyv target = GetThisTarget(thisObject);
		Value argument = ArgumentHelper.eyqe(arguments, 0);
		if (!Comparer.cswq(argument))
		{
			// An argument that fails Comparer.cswq is reported with its text appended to the
			// message; a null argument appends nothing.
			Logger3.ecmp(gpqv, StringTable.foup(620512937) + argument?.ToString());
		}
		// The argument is converted with Comparer.csxh and handed, together with the agent gpqv,
		// to the receiver's eecv.
		return target.eecv(Comparer.csxh(argument), gpqv);
	}

	private Value CallBinary(Value thisObject, Value[] arguments)
	{
		Value first = ArgumentHelper.eyqe(arguments, 0);
		Value second = ArgumentHelper.eyqe(arguments, 1);
		qyv target = GetThisTarget(thisObject);
		// first is converted to a StringValue2 by NumberMath.asha; both arguments are then checked
		// with Comparer.cswq, each with its own message.
		StringValue2 text = NumberMath.asha(first);
		if (!Comparer.cswq(first))
		{
			Logger3.ecmp(gpqv, StringTable.foup(620512948));
		}
		if (!Comparer.cswq(second))
		{
			Logger3.ecmp(gpqv, StringTable.foup(620512924));
		}
		ExecutionAgent agent = gpqv;
		// Both values reach eeda as plain strings, together with the agent.
		return target.eeda(text.ToString(), second.ToString(), agent);
	}

	private qyv GetThisTarget(Value thisObject)
	{
		// A receiver that is not a qyv is reported, and null is returned to the caller.
		qyv target = thisObject as qyv;
		if (target == null)
		{
			Logger3.ecmp(gpqv, StringTable.foup(620517658));
		}
		return target;
	}
}
