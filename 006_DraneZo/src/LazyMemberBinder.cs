/*
 * Evaluates a list of property nodes into a new object, along either a fast path or a general
 * path. Create returns the shared EmptyBinder when the list has no entries. On the first Evaluate,
 * Prepare scans the nodes once and builds a MemberSlot and a value evaluator per entry. It keeps
 * isSimple only when every entry is a statically named value initialiser. EvaluateSimple then
 * fills an attribute list directly, while EvaluateGeneral also handles spreads, computed keys,
 * getters and setters on a target object. Both paths return the just-evaluated value as soon as
 * context.IsEnabled() is true.
 */
using System;

internal sealed class LazyMemberBinder : Evaluator
{
	/// <summary>
	/// Evaluate and Bind each build a new fbt on the context's document without reading any
	/// entries.
	/// </summary>
	internal sealed class EmptyBinder : Evaluator
	{
		public static EmptyBinder Instance;

		protected override object Evaluate(PageContext2 context)
		{
			return new fbt(context.document);
		}

		public override Value2 Bind(PageContext2 context)
		{
			return new fbt(context.document);
		}
	}

	/// <summary>
	/// Caches per-entry data: the name and source node are fixed, while the symbol and the call
	/// builder are created on first request and reused afterwards.
	/// </summary>
	private sealed class MemberSlot
	{
		internal readonly string Name;

		private PooledString symbol;

		internal readonly RestElement Source;

		private CallBuilder builder;

		public MemberSlot(string name, RestElement source)
		{
			Name = name;
			Source = source;
		}

		public PooledString GetSymbol()
		{
			if (symbol == null)
			{
				// A null name stays null, which makes EvaluateGeneral resolve the key at run time
				// instead.
				symbol = ((Name == null) ? null : PooledString.Of(Name));
			}
			return symbol;
		}

		public CallBuilder GetTarget(ExecutionContext context)
		{
			if (builder != null)
			{
				return builder;
			}
			IEnvironment2 function = Source.GetChild() as IEnvironment2;
			if (function == null)
			{
				// A child that is not an IEnvironment2 is reported through Diagnostics2 before the
				// builder is created from it.
				Diagnostics2.dxfx(context.alej(), (string)null);
			}
			builder = new CallBuilder(function);
			return builder;
		}
	}

	/// <summary>
	/// These stay empty until Prepare replaces them with arrays sized to the entry count.
	/// </summary>
	private Evaluator[] valueEvaluators = new Evaluator[0];

	private bool isSimple;

	/// <summary>
	/// Set only after Prepare returns, so a Prepare that throws runs again on the next Evaluate.
	/// </summary>
	private bool prepared;

	private MemberSlot[] slots = new MemberSlot[0];

	private LazyMemberBinder(edt source)
		: base(source)
	{
	}

	public static Evaluator Create(edt source)
	{
		if (source.bgji().__n64eb089132e564ee1e3fe61e() == 0)
		{
			return EmptyBinder.Instance;
		}
		return new LazyMemberBinder(source);
	}

	private void Prepare()
	{
		// Starts true, and each check below can only clear it.
		isSimple = true;
		NodeList<Expression4> properties = ((edt)btiz).bgji();
		valueEvaluators = new Evaluator[properties.__n64eb089132e564ee1e3fe61e()];
		slots = new MemberSlot[properties.__n64eb089132e564ee1e3fe61e()];
		for (int i = 0; i < slots.Length; i++)
		{
			string name = null;
			Expression4 node = properties[i];
			RestElement property = node as RestElement;
			if (property != null)
			{
				IdentifierNode identifier = property.GetLogger() as IdentifierNode;
				if (identifier != null)
				{
					name = ResolutionHelpers.ToLiteralString(identifier);
				}
				ExpressionSource literal = property.GetLogger() as ExpressionSource;
				// A literal key overrides an identifier name only while IsReady() is false.
				if (!property.IsReady() && literal != null)
				{
					name = literal.gnhq();
				}
				// An entry with this particular name needs special handling in EvaluateGeneral, so
				// it rules out the fast path.
				isSimple &= !string.Equals(name, StringTable5.Lookup(-843609510), StringComparison.Ordinal);
				slots[i] = new MemberSlot(name, property);
				if (property.GetSettings() == MemberKind.Init)
				{
					Expression4 value = property.GetChild();
					valueEvaluators[i] = Evaluator.btje(value);
					// Function-like values also force the general path.
					isSimple &= !ResolutionHelpers.IsFunctionLike<Expression4>(value);
				}
				else
				{
					// Entries that are not Init, such as getters and setters, are only handled by
					// EvaluateGeneral.
					isSimple = false;
				}
			}
			else if (node is bzc)
			{
				bzc spread = (bzc)node;
				isSimple = false;
				// The null slot is how EvaluateGeneral recognises a spread; its evaluator comes
				// from the spread's inner expression.
				slots[i] = null;
				valueEvaluators[i] = Evaluator.btje(spread.aszk());
			}
			else
			{
				string description = (node == null) ? null : node.ToString();
				Diagnostics2.dxgh(StringTable5.Lookup(-844710030), StringTable5.Lookup(-843793142) + description);
			}
			// Any entry without a static name clears isSimple, including spreads and unrecognised
			// nodes.
			isSimple &= name != null;
		}
	}

	protected override object Evaluate(PageContext2 context)
	{
		if (!prepared)
		{
			Prepare();
			prepared = true;
		}
		return (!isSimple) ? EvaluateGeneral(context) : EvaluateSimple(context);
	}

	private object EvaluateSimple(PageContext2 context)
	{
		fbt result = new fbt(context.document);
		AttributeList2 attributes = new AttributeList2(slots.Length, true);
		for (int i = 0; i < slots.Length; i++)
		{
			MemberSlot slot = slots[i];
			Value2 evaluated = valueEvaluators[i].Bind(context);
			if (context.IsEnabled())
			{
				return evaluated;
			}
			Value2 value = evaluated.dhcl();
			// Every value is stored as configurable, enumerable and writable under the slot's
			// name.
			attributes[(AttributeName2)slot.Name] = new FlaggedValue(value, Mode5.ConfigurableEnumerableWritable);
		}
		result.boci(attributes);
		return result;
	}

	private object EvaluateGeneral(PageContext2 context)
	{
		ExecutionContext engine = context.document;
		ArgumentNode target = engine.alej().agqi().emik().gqlw(slots.Length);
		for (int i = 0; i < slots.Length; i++)
		{
			MemberSlot slot = slots[i];
			if (slot == null)
			{
				Value2 spread = valueEvaluators[i].Bind(context);
				if (context.IsEnabled())
				{
					return spread;
				}
				// Spread values that are not ArgumentNode are skipped silently.
				if (spread is ArgumentNode)
				{
					((ArgumentNode)spread).bodi(target, null);
				}
				continue;
			}
			RestElement property = slot.Source;
			if (property.GetIsClipped())
			{
				// Clipped properties are handed to Expression3.duty, and none of the key or value
				// steps below run for them.
				Expression3.duty<RestElement>(engine, target, property, true);
				continue;
			}
			Value2 key = slot.GetSymbol();
			if (key == null)
			{
				// Computed keys are resolved on every evaluation, because the slot caches no
				// symbol for them.
				Value2 resolved = ResolutionHelpers.ResolveNode<RestElement>(property, engine);
				if (context.IsEnabled())
				{
					return resolved;
				}
				key = NameFormatter2.fnlc(resolved);
			}
			if (property.GetSettings() == MemberKind.Init)
			{
				Evaluator evaluator = valueEvaluators[i];
				Value2 evaluated = evaluator.Bind(context);
				if (context.IsEnabled())
				{
					return evaluated;
				}
				Value2 value = evaluated.dhcl();
				// The specially named entry is not stored as an ordinary property. Its value goes
				// to the target only when one of the two BigIntegerHelper checks passes, and is
				// otherwise dropped.
				if (string.Equals(slot.Name, StringTable5.Lookup(-843609510), StringComparison.Ordinal) && !slot.Source.IsReady() && !slot.Source.GetIsPreserved())
				{
					if (BigIntegerHelper.gmni(value) || BigIntegerHelper.gmno(value))
					{
						target.__nb7f4ffe05b2ce741c5b09e99(value);
					}
				}
				else
				{
					// Only values whose evaluator node is a plain binding receive the key through
					// ebra before storage.
					if (ResolutionHelpers.IsPlainBinding<AstNode>(evaluator.btiz))
					{
						((ActionBase4)value).ebra(key, null, false);
					}
					target.bode(key, value);
				}
			}
			else if (property.GetSettings() == MemberKind.Get || property.GetSettings() == MemberKind.Set)
			{
				CallBuilder builder = slot.GetTarget(engine);
				// Each evaluation creates a new function object, although the slot's CallBuilder
				// is reused.
				Invocation2 function = engine.alej().agqi().emim().ebrn(engine.alej().agqi().emim().fwjr(), builder, builder.eieb(), engine.alei().alsd, engine.alei().alsf);
				function.ebra(key, (property.GetSettings() == MemberKind.Get) ? StringTable5.Lookup(-844875814) : StringTable5.Lookup(-845007707), false);
				function.ebre(target);
				// The function fills only the getter slot or only the setter slot. The descriptor
				// is configurable and enumerable but carries no writable flag.
				urb descriptor = new urb((property.GetSettings() == MemberKind.Get) ? function : null, (property.GetSettings() == MemberKind.Set) ? function : null, Mode5.Configurable | Mode5.Enumerable);
				target.bocx(key, descriptor);
			}
		}
		return target;
	}
}
