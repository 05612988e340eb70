internal sealed partial class ZuqFieldRegistry : BaseFieldMapping
{
	static ZuqFieldRegistry()
	{
		fqeg = typeof(zuq);
	}

	public override void RegisterFields()
	{
		fplc(StringTable.foup(619431210), (BindingKind)3);
		fplc(StringTable.foup(618910524), (BindingKind)3);
	}

	[System.Runtime.CompilerServices.SpecialName] public override System.Type TargetType()
	{
		return fqeg;
	}

	[System.Runtime.CompilerServices.SpecialName] protected override System.Type ContainerType()
	{
		return ObjectPrototype2.ObjectType;
	}
}

internal sealed partial class MsiFieldRegistry : BaseFieldMapping
{
	static MsiFieldRegistry()
	{
		fqug = typeof(msi);
	}

	public override void RegisterFields()
	{
		fplc(StringTable.foup(619633917), (BindingKind)3);
		fplc(StringTable.foup(619431210), (BindingKind)3);
		fplc(StringTable.foup(618910524), (BindingKind)3);
	}

	[System.Runtime.CompilerServices.SpecialName] public override System.Type TargetType()
	{
		return fqug;
	}

	[System.Runtime.CompilerServices.SpecialName] protected override System.Type ContainerType()
	{
		return ObjectPrototype2.ObjectType;
	}
}

internal sealed partial class BindingContext : BaseRecord
{
	public BindingContext(ElementContext context, ykv value) : base(context)
	{
		frrj = value;
	}
}

internal sealed partial class NamedBinding : ValueBase
{
	public NamedBinding(string name)
	{
		fsjl = name;
	}

	public override void Populate()
	{
		var table = dkpn();
		var binding = this;
		table[ binding.StorageName()] = ( Attribute)new beq(dkpn(), StorageName(), dkpn().__necf44e458ecd094b078aa28a().fuqv(), new wwr(ResolveValue), this);
	}

	protected  Attribute ResolveValue(string name, Attribute thisValue, Attribute[] args)
	{
		return dkpo();
	}

	[System.Runtime.CompilerServices.SpecialName] public override string StorageName()
	{
		var binding = this;
		return binding.fsjl;
	}
}

internal sealed partial class ValueTrackerHandler : BaseNode
{
	internal ValueTrackerHandler(Context context, ExecutionAgent agent, ArrayFunctions arrayFunctions, FunctionLibrary2 library) : base(context, agent, ftab)
	{
		owner = arrayFunctions;
		SetPrototype(new BufferPrototype(context, this, library));
		startBuffer = new CellValue(( Value)1, ( BindingMode)16);
		endBuffer = new CellValue(( Value)GetPrototype(), ( BindingMode)42);
	}

	static ValueTrackerHandler()
	{
		ftab = new StringValue2(StringTable.foup(620525661));
	}

	private  BufferPrototype GetPrototype()
	{
		var handler = this;
		return handler.ftac;
	}

	private  void SetPrototype( BufferPrototype value)
	{
		ftac = value;
	}

	protected override void RegisterFunctions()
	{
		var bindings = new BindingTable(1, false);
		bindings[( PropertyKey)StringTable.foup(620529810)] = new CellValue(new CellValue(( Value)new NativeFunction(hkxo(), StringTable.foup(620529810), IsStream, 1, ( BindingMode)16), ( BindingMode)20));
		hkxx(bindings);
		var attributes = new AttributeList(1);
		attributes[ AttributeKeys.edct] = new PropertyDescriptor(( Value)new NativeFunction(hkxo(), StringTable.foup(620531033), GetThisValue, 0, ( BindingMode)16), Value.fxtt, ( BindingMode)16);
		hkxy(attributes);
	}

	private static  Value IsStream(Value thisValue, Value[] args)
	{
		var argument = ArgumentHelper.eyqe(args, 0);
		return ( Value)(argument is  StreamWrapper || argument is  ero);
	}

	private static  Value GetThisValue(Value thisValue, Value[] args)
	{
		return thisValue;
	}

	public override  Value Invoke(Value thisValue, Value[] args)
	{
		Logger3.ecmp(hmmo, StringTable.foup(620512869));
		return Value.fxtt;
	}

	public override  dje_z4SETW3R4D56D8738M9JJRRDS5JYA_ejd __n05ccef9f0407376545883ac6( Value[] args,  Value newTarget)
	{
		if (Comparer.cswi(newTarget)) Logger3.ecmp(hmmo, null);
		var firstArgument = ArgumentHelper.eyqe(args, 0);
		var secondArgument = ArgumentHelper.eyqe(args, 1);
		var count = NumberMath.asgv(hmmo, firstArgument);
		var option = Comparer.csyr(secondArgument);
		return ftah(newTarget, count, option);
	}

	private static  ByteArrayValue CreateByteArray(Context context, ExecutionAgent agent, System.Tuple<System.Nullable<uint>, uint> sizes)
	{
		return new ByteArrayValue(context, sizes.Item1, sizes.Item2);
	}

	private static  dje_z4SETW3R4D56D8738M9JJRRDS5JYA_ejd GetFramePrototype( Frame frame)
	{
		return frame.dwjp().GetPrototype();
	}
}

internal sealed partial class IehFieldRegistry : BaseFieldMapping
{
	static IehFieldRegistry()
	{
		fthh = typeof(ieh);
	}

	public override void RegisterFields()
	{
		fplc(StringTable.foup(618912975), (BindingKind)3);
		fplc(StringTable.foup(618912990), (BindingKind)3);
		fplc(StringTable.foup(618929651), (BindingKind)3);
		fplc(StringTable.foup(619355260), (BindingKind)3);
		fplc(StringTable.foup(619355811), (BindingKind)3);
		fplc(StringTable.foup(618912937), (BindingKind)3);
		fplc(StringTable.foup(619431210), (BindingKind)3);
		fplc(StringTable.foup(618910524), (BindingKind)3);
	}

	[System.Runtime.CompilerServices.SpecialName] public override System.Type TargetType()
	{
		return fthh;
	}

	[System.Runtime.CompilerServices.SpecialName] protected override System.Type ContainerType()
	{
		return ObjectPrototype2.ObjectType;
	}
}

internal sealed partial class AadnFieldRegistry : BaseFieldMapping
{
	static AadnFieldRegistry()
	{
		ftji = typeof(aadn);
	}

	public override void RegisterFields()
	{
		fplc(StringTable.foup(619613877), (BindingKind)3);
		fplc(StringTable.foup(618913419), (BindingKind)3);
		fplc(StringTable.foup(619373442), (BindingKind)3);
		fplc(StringTable.foup(618913434), (BindingKind)3);
		fplc(StringTable.foup(619187553), (BindingKind)3);
		fplc(StringTable.foup(619431210), (BindingKind)3);
		fplc(StringTable.foup(618910524), (BindingKind)3);
	}

	[System.Runtime.CompilerServices.SpecialName] public override System.Type TargetType()
	{
		return ftji;
	}

	[System.Runtime.CompilerServices.SpecialName] protected override System.Type ContainerType()
	{
		return ObjectPrototype2.ObjectType;
	}
}

internal sealed partial class VbfFieldRegistry : BaseFieldMapping
{
	static VbfFieldRegistry()
	{
		fudp = typeof(vbf);
	}

	public override void RegisterFields()
	{
		fplc(StringTable.foup(619431210), (BindingKind)3);
		fplc(StringTable.foup(618910524), (BindingKind)3);
	}

	[System.Runtime.CompilerServices.SpecialName] public override System.Type TargetType()
	{
		return fudp;
	}

	[System.Runtime.CompilerServices.SpecialName] protected override System.Type ContainerType()
	{
		return ObjectPrototype2.ObjectType;
	}
}

internal sealed partial class OffsetShape : ohm
{
	internal OffsetShape(PageContext context, System.Collections.Generic.List<Stroke> strokes, System.Drawing.PointF origin, System.Drawing.PointF target, float width, float height) : base(context, strokes)
	{
		fvla = origin;
		fvlb = target;
		fvlc = width;
		fvld = height;
	}

	internal OffsetShape(PageContext context, System.Collections.Generic.List<Stroke> strokes) : base(context, strokes)
	{
	}

	internal OffsetShape(System.Xml.XmlElement element, PageContext context) : base(element, context)
	{
		ReadXml(element);
		Validate();
	}

	internal override void ReadXml(System.Xml.XmlElement element)
	{
		fvla = ElementFactory.ebeh(element, StringTable.foup(619109908), true);
		fvlb = ElementFactory.ebeh(element, StringTable.foup(619110369), true);
		fvlc = ElementFactory.ebeb(element, StringTable.foup(619110390), 0f, true);
		fvld = ElementFactory.ebeb(element, StringTable.foup(619110340), 0f, true);
		base.ReadXml(element);
	}

	internal override void Accept(ShapeVisitor visitor)
	{
		var shapeVisitor = visitor;
		var shape = this;
		shapeVisitor.__n5cc9fe293e25376802ad613b(shape);
	}

	public System.Drawing.PointF Origin()
	{
		var origin = fvla;
		return origin;
	}

	public void SetOrigin(System.Drawing.PointF pt)
	{
		fvla = pt;
	}

	public System.Drawing.PointF Target()
	{
		var target = fvlb;
		return target;
	}

	public void SetTarget(System.Drawing.PointF pt)
	{
		fvlb = pt;
	}

	public float Width()
	{
		var width = fvlc;
		return width;
	}

	public void SetWidth(float rad)
	{
		ValidateWidth(rad);
		fvlc = rad;
	}

	public float Height()
	{
		var height = fvld;
		return height;
	}

	public void SetHeight(float rad)
	{
		ValidateHeight(rad);
		fvld = rad;
	}

	internal override void Validate()
	{
		ValidateWidth(Width());
		ValidateHeight(Height());
		base.Validate();
	}

	private void ValidateWidth(float rad)
	{
		if (rad <= 0)
		{
			throw new System.ArgumentException(string.Format(StringTable.foup(619096550), StringTable.foup(619110390), StringTable.foup(619109898)));
		}
	}

	private void ValidateHeight(float rad)
	{
		if (rad <= 0)
		{
			throw new System.ArgumentException(string.Format(StringTable.foup(619096550), StringTable.foup(619110340), StringTable.foup(619109898)));
		}
	}

	public OffsetShape Clone()
	{
		var clone = (OffsetShape)__n8a01598f886420f771a285e5(true, emmu);
		return clone;
	}

	internal override AnchorBase CloneWithOptions(bool appearance, PageContext context)
	{
		emne();
		var copy = new OffsetShape(context, new System.Collections.Generic.List<Stroke>());
		bool copyAppearance = appearance;
		if (true == copyAppearance) copy.__n0925045f618cdd3facfdf94d(this); 
		else copy.__ndb20a957e22aa9809b962a9e(this);
		copy.CopyFrom(this);
		return copy;
	}

	internal override void CopyFrom(AnchorBase source)
	{
		var shape = (OffsetShape)source;
		fvla = shape.fvla;
		fvlb = shape.fvlb;
		fvlc = shape.fvlc;
		fvld = shape.fvld;
		base.CopyFrom(shape);
	}
}

internal sealed partial class ExpressionEvaluator : GeneratorObject
{
	internal ExpressionEvaluator(Context context, ExecutionAgent agent, ArrayFunctions arrayFunctions) : base(context, agent, fvzs, (aajk)(gte.bton() ? 1 : 2), (ScopeKind)(byte)4)
	{
		fvzu = new yai(fvzt);
		owner = arrayFunctions;
		startBuffer = new CellValue(( Value)ValueFactory.erfc, ( BindingMode)16);
	}

	static ExpressionEvaluator()
	{
		fvzs = new StringValue2(StringTable.foup(618870282));
		fvzt = opv.drft(options => options.drfz(true));
	}

	public override  Value Invoke(Value thisValue, Value[] args)
	{
		var callerAgent = Globals.bdxp().cmwj;
		var source = ArgumentHelper.eyqe(args, 0);
		return EvaluateValue(source, callerAgent);
	}

	internal  Value EvaluateValue(Value source, ExecutionAgent agent, bool parseOption = false, bool inCallerScope = false)
	{
		var binding = default( axj);
		if (!Comparer.cswq(source)) return source;
		var currentAgent = hmmo;
		Globals.bdww.__nebea2b800b02213e859ab659(agent, currentAgent);
		tpg script = null;
		bool hasFunction;
		bool allowsSuperCall;
		bool allowsSuperProperty;
		bool hasFieldName;
		hasFunction = allowsSuperCall = allowsSuperProperty = hasFieldName = false;
		if (inCallerScope)
		{
			var callerScope = Globals.bdxp().cmwr();
			binding = callerScope as axj;
			if ((Value)binding != (Value)null)
			{
				hasFunction = true;
				allowsSuperCall = callerScope.__ndf0b06e554aa3d5ec3da4c37();
				if (( tvl)1 == binding.anew.hmmn)
				{
					allowsSuperProperty = true;
				}

				if (binding.anew is  kkk generator && null != generator.ctsr && !string.IsNullOrEmpty(generator.ctsr.ToString()))
				{
					hasFieldName = true;
				}
			}
		}

		try
		{
			script = fvzu.gawm(source.ToString(), null, parseOption);
		}
		catch (puq exception)
		{
			if (string.Equals(exception.dyds(), StringTable.foup(620718600), System.StringComparison.Ordinal))
			{
				Logger3.ecmm(agent, null);
			}
			else
			{
				Logger3.ecmk(agent, exception.Message);
			}
		}

		if (0 == script.cklo().Count)
		{
			return Value.fxtt;
		}

		var scanState = new ScanState();
		scanState.__n471d8eba23569e8f6ed88f9f(script);
		if (!hasFunction && scanState.fvzx)
		{
			Logger3.ecmk(currentAgent, StringTable.foup(620719556));
		}

		if (!allowsSuperCall && scanState.fvzz)
		{
			Logger3.ecmk(currentAgent, StringTable.foup(620719431));
		}

		if (!allowsSuperProperty && scanState.fvzy)
		{
			Logger3.ecmk(currentAgent, StringTable.foup(620719431));
		}

		if (hasFieldName && scanState.fvzw)
		{
			Logger3.ecmk(currentAgent, StringTable.foup(620719672));
		}

		bool strict = script.__nf5b6e0ee8ea783005f1dec9f() || Globals.bdwl;
		var callerContext = Globals.bdxp();
		gky newScope;
		gky baseScope;
		rjc privateScope;
		using (var strictScope = new gte(strict, false))
		{
			if (inCallerScope)
			{
				newScope = teh.evia(Globals, callerContext.cmwg, false);
				baseScope = callerContext.cmwh;
				privateScope = callerContext.cmwi;
			}
			else
			{
				newScope = teh.evia(Globals, currentAgent.bppu(), false);
				baseScope = currentAgent.bppu();
				privateScope = null;
			}

			if (strict)
			{
				baseScope = newScope;
			}

			hkxo().bdyb( newScope, baseScope, currentAgent, privateScope);
			try
			{
				hkxo().bdzh( script, baseScope, newScope, privateScope, strict);
				var result = new edg(script).bepm(Globals.bdwd);
				var value = result.fhyq();
				if (( ArgumentKind)2 == result.fhym)
				{
					Logger3.ecna(Globals, value, result);
					return null;
				}
				else
				{
					return value;
				}
			}
			finally
			{
				hkxo().bdye();
			}
		}
	}

	private sealed partial class ScanState : zvy
	{
		protected internal override object VisitCall( wvo call)
		{
			fvzw = fvzw || string.Equals(call.fszg(), StringTable.foup(618870277), System.StringComparison.Ordinal);
			return call;
		}

		protected internal override object VisitBinary( dln binary)
		{
			var state = this;
			state.fvzx = state.fvzx || string.Equals(binary.bbtx().fszg(), StringTable.foup(619677610), System.StringComparison.Ordinal) && string.Equals(binary.bbtz().fszg(), StringTable.foup(619373442), System.StringComparison.Ordinal);
			return binary;
		}

		protected internal override object VisitSuperCall( jjq superCall)
		{
			fvzz = fvzz || superCall.cnao().__n94dd098353406037e7102fd3() == mvd.Super;
			return base.VisitSuperCall(superCall);
		}

		protected internal override object VisitSuperAccess( bfv superAccess)
		{
			fvzy = fvzy || superAccess.apgb().__n94dd098353406037e7102fd3() == mvd.Super;
			return base.VisitSuperAccess(superAccess);
		}
	}
}
