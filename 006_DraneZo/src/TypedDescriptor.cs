/*
 * Wraps an rnl instance. It registers three ReadWrite names, two of which use the same encoded
 * identifiers as the string binding. It reports fbt.bgpa from the second type override and leaves
 * all dispatch to the base class.
 */
using System;

internal sealed partial class TypedDescriptor : xbd
{
	static TypedDescriptor(){
		wrappedType = typeof(rnl);
	}
	public override void __na6ff82a732567b071344b40b() {
		dghf(ea.zqe(-2022910719), ils.ReadWrite);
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
}
