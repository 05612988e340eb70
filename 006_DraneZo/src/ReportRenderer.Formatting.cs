internal sealed partial class ReportRenderer : BaseNode
{
	internal ReportRenderer(Context context, ExecutionAgent content, FunctionLibrary2 env)
		: base(context, content, Kind)
	{
		// The ArrayFunctions node is created first, because owner and endBuffer both read it
		// through GetFormatter.
		SetFormatter(new ArrayFunctions(context, content, env));
		this.owner = GetFormatter();
		this.endBuffer = new CellValue((Value)GetFormatter(), BindingMode.ReadOnly);
		this.startBuffer = new CellValue((Value)ValueFactory.erfc, BindingMode.Configurable);
	}

	static ReportRenderer()
	{
		Kind = new StringValue2(StringTable.foup(619367304));
	}

	internal ArrayFunctions GetFormatter()
	{
		return formatter;
	}

	private void SetFormatter(ArrayFunctions v)
	{
		formatter = v;
	}

	public override Value Invoke(Value e, Value[] args)
	{
		return this.EvaluateWithTarget(args, e);
	}

	public override dje_z4SETW3R4D56D8738M9JJRRDS5JYA_ejd EvaluateWithTarget(Value[] initargs, Value self)
	{
		return hmnh(this, self, FunctionKind.Normal, initargs);
	}

	internal GeneratorObject Render(nxg page, gky options, rjc destination)
	{
		dfg contents = page.dodd;
		// The checks on page.dodd are tried in order and the first one that holds wins. A page
		// that passes neither goes to the formatter path.
		if (contents.__n60fbd58b5a7c13a360cd8f64())
		{
			return RenderStandard(page, options, destination);
		}

		if (contents.__na653df69352078aacaf6ae0a())
		{
			return RenderWithRule(page, options, destination);
		}

		return RenderWithFormatter(page, options, destination);
	}

	private kkk RenderWithRule(nxg page, gky options, rjc destination)
	{
		RowFilterRule rule = hmmo.bppq().dwjj().eanj();
		kkk kkk = hmni(rule, page, page.dodf(), options, destination);
		// hmni receives page.dodf() here. The name passed to hmmv falls back to a fixed table
		// string when page.dodc is null.
		kkk.hmmv((Value)(page.dodc ?? StringTable.foup(619634880)), null, false);
		return kkk;
	}

	private kkk RenderWithFormatter(nxg page, gky options, rjc destination)
	{
		kkk kkk = hmni(hmmo.bppq().dwjg().GetFormatter(), page, page.dodf(), options, destination);
		kkk.hmmv((Value)(page.dodc ?? StringTable.foup(619634880)), null, false);
		// Only the formatter path follows with hmnc(true, null) after the name is set.
		kkk.hmnc(true, null);
		return kkk;
	}

	private kkk RenderStandard(nxg page, gky options, rjc destination)
	{
		// Primary is chosen when page.dode() or Globals.bdwl is true; otherwise Secondary.
		aajk mode = (page.dode() || Globals.bdwl) ? aajk.Primary : aajk.Secondary;
		string name;
		// The name falls back to the same table string used by the other paths when the item is
		// missing or its fszg() returns null.
		if (page.dodd.__na9d6201d4da8f8ad8ac0fa60() == null)
		{
			name = StringTable.foup(619634880);
		}
		else
		{
			name = page.dodd.__na9d6201d4da8f8ad8ac0fa60().fszg() ?? StringTable.foup(619634880);
		}

		var generator = hmni(hmmo.bppq().dwkz().chfa(), page, mode, options, destination);
		generator.hmmv((Value)name, null, false);
		// The brush comes from the same chfa() object that created the generator, and it is stored
		// as a writable rsg.ejcx binding after the name is set.
		HostBrush brush = dje_z4SETW3R4D56D8738M9JJRRDS5JYA_ejd.hkyv(Globals, hmmo.bppq().dwkz().chfa().dfhz());
		generator.hkym(rsg.ejcx, new CellValue((Value)brush, BindingMode.Writable));
		return generator;
	}
}
