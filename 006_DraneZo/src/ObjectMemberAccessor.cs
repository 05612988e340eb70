/*
 * Exposes members of a gij instance by name. The static constructor records gij as the wrapped
 * type. The registration method declares two names through dghe and nine through dghf, with only
 * one of them ReadWrite. At call time the dispatcher unwraps the target into gij, compares the
 * requested name against each encoded string in turn, forwards the call to the matching instance
 * method and wraps the result. A name that matches nothing raises kjw.
 */
using System;

internal sealed partial class ObjectMemberAccessor : nst
{
	static ObjectMemberAccessor(){
		wrappedType = typeof(gij);
	}
	public override void __na6ff82a732567b071344b40b() {
		dghe(ea.zqe(-2023527131));
		dghe(ea.zqe(-2023527113));
		dghf(ea.zqe(-2023222156), ils.ReadOnly);
		dghf(ea.zqe(-2023527232), ils.ReadOnly);
		dghf(ea.zqe(-2023527215), ils.ReadOnly);
		dghf(ea.zqe(-2022938753), ils.ReadOnly);
		dghf(ea.zqe(-2022941092), ils.ReadWrite);
		dghf(ea.zqe(-2023527200), ils.ReadOnly);
		dghf(ea.zqe(-2022914164), ils.ReadOnly);
		dghf(ea.zqe(-2023527180), ils.ReadOnly);
		dghf(ea.zqe(-2023258112), ils.ReadOnly);
	}
	[System.Runtime.CompilerServices.SpecialName]
	public override System.Type __n43799977e47e3209aa9d9968() {
		return wrappedType;
	}
	/// <summary>
	/// Checks run in order and the first match returns. Three of the names return the empty result
	/// from cuuc without touching the instance.
	/// </summary>
	protected override tew __ne8128ee6376bc8599a275b2b(string name, tew target, tew[] args) {
		gij instance = (gij)target.__n77bd8bff1aa51e230f840686();
		if (name == ea.zqe(-2023527131))
		{
			// A failed lookup produces the empty result rather than wrapping null, because
			// found.GetType() would throw on null.
			wvc found = instance.bnnf(args[0].ToString());
			if (found == null)
			{
				return cuuc();
			}
			return cuug(found, found.GetType());
		}
		if (name == ea.zqe(-2023527113))
		{
			szu item = instance.bnnh(args[0].ToString());
			return cuug(item, item.GetType());
		}
		if (name == ea.zqe(-2023527296))
		{
			return cuuc();
		}
		if (name == ea.zqe(-2023527274))
		{
			return cuuc();
		}
		if (name == ea.zqe(-2023527261))
		{
			return cuuc();
		}
		if (name == ea.zqe(-2023527234))
		{
			return cuuh(instance.bnmy());
		}
		if (name == ea.zqe(-2023527345))
		{
			return cuuj(instance.bnmq());
		}
		if (name == ea.zqe(-2023527329))
		{
			// The first argument is converted with ToString before being passed on, and the call
			// itself returns the empty result.
			instance.bnmz(args[0].ToString());
			return cuuc();
		}
		if (name == ea.zqe(-2023527316))
		{
			return cuug(instance.bnnc(), instance.bnnc().GetType());
		}
		if (name == ea.zqe(-2023527300))
		{
			return cuug(instance.bnna(), instance.bnna().GetType());
		}
		if (name == ea.zqe(-2023527409))
		{
			return cuuh(instance.bnmw());
		}
		if (name == ea.zqe(-2023527385))
		{
			// Returns the wrapper it was given, so the caller gets back the same object instead of
			// a new wrapper.
			return target;
		}
		throw new kjw(ea.zqe(-2023526179));
	}
	[System.Runtime.CompilerServices.SpecialName]
	protected override System.Type __nf5c3dc6e73d7c25413f1c21a() {
		return fsq.bjzc;
	}
}
