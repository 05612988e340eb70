/*
 * Registers sfx as an ElementMemberBase with one read-write attribute. EvaluateFunction handles
 * one getter name and two setter names and defers other names to the base. RegisterAttributes also
 * stores the instance in a static field that FindByName uses.
 */
using System;

internal sealed class SfxDescriptor : ElementMemberBase
{
	#pragma warning disable 1591

	private static readonly global::System.Type targetType;

	/// <summary>
	/// Holds the instance whose RegisterAttributes ran last; it stays null until one has run.
	/// </summary>
	private static SfxDescriptor currentInstance;

	static SfxDescriptor()
	{
		targetType = typeof(sfx);
	}

	public override void RegisterAttributes()
	{
		eyvu(StringTable.xmn(-74890011), RegistrationKind.ReadWrite);
		currentInstance = this;
	}

	[global::System.Runtime.CompilerServices.SpecialName]
	public override global::System.Type GetTargetType()
	{
		return targetType;
	}

	protected override ScriptValue EvaluateFunction(string function, ScriptValue target, ScriptValue[] args)
	{
		{
			var local = (sfx)target.abcg();
			if ((function == StringTable.xmn(-74531184)))
			{
				return local.enqm() != null ? bmmu(local.enqm()) : bmmq();
			}
			if ((function == StringTable.xmn(-74988003)) || (function == StringTable.xmn(-74531200)))
			{
				local.enqn(args[0].ToString());
				return bmmp();
			}
		}
		return base.EvaluateFunction(function, target, args);
	}

	protected override void WalkTree(ScriptItem addAttribute, System.Collections.Generic.Dictionary<string, bool> addedList)
	{
		// A null item is skipped instead of being passed to cikx.
		if ((addAttribute != null))
		{
			base.cikx(addAttribute, addedList);
		}
	}
	
	protected override void ProcessItem(ScriptValue objectClassFields)
	{
		base.ProcessItem(objectClassFields);
	}

	public static ScriptValue FindByName(string name)
	{
		// Uses the last registered instance, so calling this before any RegisterAttributes throws
		// NullReferenceException.
		return currentInstance.bmmu(name);
	}

	[global::System.Runtime.CompilerServices.SpecialName]
	protected override global::System.Type GetContainerType()
	{
		return FunctionRegistry.ebgj;
	}

	#pragma warning restore 1591
}
