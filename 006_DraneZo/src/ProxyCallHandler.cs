/*
 * Exposes ProxyTarget through four registered property bindings. It routes invoked member names,
 * compared against looked-up strings, to read or write methods on the unwrapped target. A read
 * returns its wrapped value at once, a write falls through to the base implementation, and an
 * unknown name throws ProxyException.
 */
using System;
using System.Runtime.CompilerServices;

internal sealed class ProxyCallHandler : AccessorBase
{
	private static readonly Type targetType;

	static ProxyCallHandler()
	{
		targetType = typeof(ProxyTarget);
	}

	public override void RegisterMembers()
	{
		fplc(StringTable.foup(620724619), BindingKind.Property);
		fplc(StringTable.foup(619431210), BindingKind.Property);
		fplc(StringTable.foup(618910524), BindingKind.Property);
		fplc(StringTable.foup(619642690), BindingKind.Property);
	}

	[SpecialName]
	public override Type TargetType()
	{
		return targetType;
	}

	[SpecialName]
	protected override Type ProxyBaseType()
	{
		return ObjectPrototype2.ObjectType;
	}

	protected override Attribute InvokeMember(string name, Attribute target, Attribute[] args)
	{
		ProxyTarget proxy = (ProxyTarget)target.__ncbeaa896b9e9f4f17c068c5e();
		// Each read branch returns its wrapped result directly. Two different names reach the same
		// read here, and another pair of names shares one write below.
		if (name == StringTable.foup(620724635) || name == StringTable.foup(619063176))
		{
			return dkpt(proxy.dzgl());
		}
		if (name == StringTable.foup(620724595))
		{
			return dkpt(proxy.dzgn());
		}
		if (name == StringTable.foup(620724575))
		{
			return dkpt(proxy.dzgp());
		}
		// Write branches use only args[0] as text. An empty args array throws
		// IndexOutOfRangeException, and a null first element throws NullReferenceException.
		if (name == StringTable.foup(620724591) || name == StringTable.foup(619063192))
		{
			proxy.dzgm(args[0].ToString());
		}
		else if (name == StringTable.foup(620724545))
		{
			proxy.dzgo(args[0].ToString());
		}
		else if (name == StringTable.foup(620724513))
		{
			proxy.dzgq(args[0].ToString());
		}
		else
		{
			throw new ProxyException(StringTable.foup(620724531));
		}
		// This line is reached only after a write, so the returned value comes from the base
		// implementation rather than from the proxy.
		return base.InvokeMember(name, target, args);
	}
}
