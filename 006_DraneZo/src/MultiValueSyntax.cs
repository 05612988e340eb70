/*
 * Defines a non-inherited text-decoration-line property. Its initial value is a list holding only
 * None, and its keywords map to None, Underline, Overline, LineThrough and Blink. ComputeValue
 * accepts several tokens but rejects repeats and any mixing with a reserved value.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Values = ValueCatalog;

internal sealed class MultiValueSyntax : NamedValueParser
{
	private static Registry2<CssValue3> keywords;
	[System.Runtime.CompilerServices.SpecialName]
	public override string GetKeyName()
	{
		return StringDecoder2.GetString(1580487587);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override ValueKind2 GetValueType()
	{
		return ValueKind2.TextDecorationLine;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override bool IsInherited()
	{
		return false;
	}

	public override CssValue3 GetInitialValue()
	{
		return new CssValueList(new CssValue3[] { Values.Palette.None });
	}

	public override Registry2<CssValue3> GetKeywords()
	{
		return keywords;
	}

	/// <summary>
	/// Splits the value into tokens, computes each one through the base parser, and returns them as
	/// a CssValueList in input order.
	/// </summary>
	public override CssValue3 ComputeValue(IMeasurement value, StyleEngine file)
	{
		CssValue3 ob;
		IList<CssValue3> list;
		IList<IMeasurement> evalList = TokenSplitter.Split(value);

		list = new List<CssValue3>();
		foreach (IMeasurement e in evalList)
		{
			ob = base.ComputeValue(e, file);
			// Inherit, None and EmptyValue must stand alone: with two tokens that compute to
			// Underline and None, the None token throws.
			if (ob == Values.Palette.Inherit || ob == Values.Palette.None || ob == Values.Palette.EmptyValue)
			{
				if (evalList.Count != 1)
				{
					throw CharUtils.DuplicateName(ob.CSSText);
				}
			}
			else if (list.Contains(ob))
			{
				throw CharUtils.DuplicateName(ob.CSSText);
			}

			list.Add(ob);
		}
		return new CssValueList(list);
	}

	/// <summary>
	/// Fills the shared keyword registry once, before the type is first used.
	/// </summary>
	static MultiValueSyntax()
	{
		keywords = new Registry2<CssValue3>();
		keywords.Add(StringDecoder2.GetString(1580699529), Values.Palette.None);
		keywords.Add(StringDecoder2.GetString(1580697638), Values.Palette.Underline);
		keywords.Add(StringDecoder2.GetString(1580691522), Values.Palette.Overline);
		keywords.Add(StringDecoder2.GetString(1580697654), Values.Palette.LineThrough);
		keywords.Add(StringDecoder2.GetString(1580487599), Values.Palette.Blink);
	}
}
