/*
 * When the scanner reports type 35, its label is lowercased and looked up in the keyword registry
 * supplied by the subclass. Every other type falls through to the base parser.
 */
using System;

internal abstract class ResolverBase4 : ValueParserBase
{
	public override CssValue3 ComputeValue(IMeasurement scanner, StyleEngine defaultForSerialization)
	{
		if (scanner.GetInt16() == 35)
		{
			string key = scanner.GetLabel().ToLowerInvariant();
			CssValue3 value = this.GetKeywordValues().fauk(key);
			if (value != null)
			{
				return value;
			}
			// The original label, not the lowercased one, goes into the error for an unknown
			// keyword.
			throw PropertyHandlerBase.CreateIdent(scanner.GetLabel());
		}
		return base.ComputeValue(scanner, defaultForSerialization);
	}

	public abstract Registry2<CssValue3> GetKeywordValues();
}
