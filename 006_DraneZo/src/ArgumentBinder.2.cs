/*
 * Wraps a call through a ValueConverter as a callable value bound to one BindingTarget, and turns
 * the converter's raw result into a Value2 according to flag bits on the target's owner. Two
 * binders are equal when their targets are equal.
 */
using System;
using System.Runtime.CompilerServices;
using System.Security;

internal class ArgumentBinder : ActionBase4
{
	private readonly BindingTarget target;

	private readonly ValueConverter converter;

	public ArgumentBinder(ExecutionContext context, BindingTarget bindingTarget, ElementBase13 element, byte kind)
		: base(context, context.alej(), new PooledString(StringTable5.Lookup(-845003022)))
	{
		target = bindingTarget;
		bocb(context.alej().agqi().emim()
			.fwjr());
		// The converter is chosen once here from the kind byte and element, and is reused by every
		// Evaluate call.
		converter = ValueConverter.anlp(kind, element);
	}

	public override Value2 Evaluate(Value2 thisValue, Value2[] arguments)
	{
		Value2 receiver = thisValue;
		// When no receiver is passed and bit 0x80 of the target's flags is set, a receiver taken
		// from the context is used instead.
		if (receiver == Value2.dhbw && (target.__n6c0d7585d199cf8cc3e324c5().bqoq() & 0x80) == 128)
		{
			receiver = bobz().alej().agqk();
		}
		object result = converter.__nd5dccb093091b77c1e95b453(receiver, target, arguments);
		ElementOwner owner = target.__nc6bebb6e15ade0b65fe6abfe().bawl();
		if (owner == null)
		{
			return Value2.dhbw;
		}
		// Owner flag bits are checked in order: with bit 2 set, a BrushBase4 result is wrapped
		// specially; otherwise bit 16 forces an int conversion.
		if ((owner.bqoq() & 2) == 2 && result is BrushBase4)
		{
			return (Value2)((BrushBase4)result).fjtn().__ne552bcdbaf89b66682aca650(ObjectTypeTag.ccil.__ncb51375210b8f93b259c8928(bobz()), result);
		}
		if ((owner.bqoq() & 16) == 16)
		{
			// This is an unboxing cast, so the result must be a boxed int or the cast throws
			// InvalidCastException.
			return Value2.dhcg(bobz(), (object)(int)result);
		}
		return Value2.dhcg(bobz(), result);
	}

	public override bool Equals(Value2 other)
	{
		if (ReferenceEquals(this, other))
		{
			return true;
		}
		ArgumentBinder binder = other as ArgumentBinder;
		if (ReferenceEquals(binder, null))
		{
			return false;
		}
		return target.Equals((object)binder.target);
	}
}
