/*
 * Stores two strings and a format number as three entries of a new dictionary and reads them back:
 * the constructor rejects null strings, installs the dictionary from CurveFactory.dvxo, then adds
 * each entry, and the getters wrap stored entries through EntryFactory.efhr.
 */
using System;

internal sealed class NamedValueBinding : ModelBase, qdt, Host, IPdfValue, FormContext
{
	internal NamedValueBinding(FormContext context, string left, string right, int format) : base(context, context.ResolveObject().__n451389ff74d41d1e8772bd3b(), 0)
	{
		if (left == null)
		{
			throw new ArgumentNullException(StringTable.xlq(-320433323));
		}
		if (right == null)
		{
			throw new ArgumentNullException(StringTable.xlq(-320433318));
		}
		// The dictionary is installed before the inserts, which reach it through GetEntries.
		this.SetValue(CurveFactory.dvxo(context));
		this.GetEntries().__nc1d6208d51180600bbebe22f(StringTable.xlq(-320433297), (IPdfValue)CurveFactory.dvxn(left, context));
		this.GetEntries().__nc1d6208d51180600bbebe22f(StringTable.xlq(-320433296), (IPdfValue)CurveFactory.dvxn(right, context));
		this.GetEntries().__nc1d6208d51180600bbebe22f(StringTable.xlq(-320433407), (IPdfValue)CurveFactory.dvxp(format));
	}

	private PdfDictionary GetEntries()
	{
		return (PdfDictionary)this.ResolvedValue();
	}

	private IPdfValue GetEntry(string key)
	{
		bool hasEntry = this.GetEntries().__n7a209ea4a09b862a89c98d92(key);
		if (hasEntry)
		{
			return EntryFactory.efhr(this.GetEntries().__ne4a67e562d01eaff93e03bc6(key));
		}
		// A missing key yields null; Left, Right and Format call into the result without a check,
		// so they rely on the constructor having added every key.
		return null;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public FontProgram Left()
	{
		return this.GetEntry(StringTable.xlq(-320433297)).GetCatalog();
	}

	[System.Runtime.CompilerServices.SpecialName]
	public FontProgram Right()
	{
		return this.GetEntry(StringTable.xlq(-320433296)).GetCatalog();
	}

	[System.Runtime.CompilerServices.SpecialName]
	public IContentValue Format()
	{
		return this.GetEntry(StringTable.xlq(-320433407)).GetBaseValue();
	}
}
