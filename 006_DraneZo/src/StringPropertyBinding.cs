/*
 * Exposes a wkg instance through name-based access. The static constructor records wkg as the
 * wrapped type, and registration declares four names, all ReadWrite. Dispatch handles two names
 * itself: one reads fqde and wraps it as a string, and the other passes the first argument's text
 * to fqdf. Every other name goes to the base dispatcher.
 */
using System;

internal sealed partial class StringPropertyBinding : xbd
{
	static StringPropertyBinding(){
		wrappedType = typeof(wkg);
	}
	public override void __na6ff82a732567b071344b40b() {
		dghf(ea.zqe(-2023285626), ils.ReadWrite);
		dghf(ea.zqe(-2022942012), ils.ReadWrite);
		dghf(ea.zqe(-2023146561), ils.ReadWrite);
		dghf(ea.zqe(-2023284721), ils.ReadWrite);
	}
	[System.Runtime.CompilerServices.SpecialName]
	public override System.Type __n43799977e47e3209aa9d9968() {
		return wrappedType;
	}
	[System.Runtime.CompilerServices.SpecialName]
	protected override System.Type __nf5c3dc6e73d7c25413f1c21a() {
		return fbt.bgpa;
	}
	protected override tew __ne8128ee6376bc8599a275b2b(string name, tew target, tew[] args) {
		wkg instance = (wkg)target.__n77bd8bff1aa51e230f840686();
		if (name == ea.zqe(-2022970489))
		{
			return cuuh(instance.fqde());
		}
		if (name == ea.zqe(-2022970473))
		{
			instance.fqdf(args[0].ToString());
			return cuuc();
		}
		// Delegating here lets the base class serve the names this override does not check.
		return base.__ne8128ee6376bc8599a275b2b(name, target, args);
	}
}
