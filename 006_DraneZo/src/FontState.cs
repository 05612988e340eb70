/*
 * Holds a font resource name and size as the operands of a font-selection operator. On run, it
 * resolves the name to a font program through the visitor's resources, then passes that font's
 * matrix, the font and the numeric size into the visitor's current state. ResolveFont tries a
 * direct lookup first. If that fails, it tries a substitute name for one particular name, or
 * otherwise scans the resource entries for a match. When a match has no list node of its own, one
 * is created and cached per key. If nothing matches and resource font errors are ignored, the
 * document access object supplies the font.
 */
using System;
using System.Collections.Generic;
using DraneZo;
using DraneZo.Operators;

internal sealed class FontState : ContentOperatorBase2
{
	private INamedValue font;

	private INumericValue fontSize;

	private AttributeMap<string, IListNode> listCache = new AttributeMap<string, IListNode>();

	public FontState()
		: base(ContentKind.fyun, returnValue: false)
	{
	}

	public FontState(string A_0, double A_1)
		: this()
	{
		SetFont(PdfObjectFactory.eirm(A_0));
		SetFontSize(PdfObjectFactory.eiru(A_1));
	}

	public INamedValue GetFont()
	{
		return font;
	}

	private void SetFont(INamedValue A_0)
	{
		font = A_0;
	}

	public INumericValue GetFontSize()
	{
		return fontSize;
	}

	private void SetFontSize(INumericValue A_0)
	{
		fontSize = A_0;
	}

	public string GetFontName()
	{
		return GetFont().GetName();
	}

	public double GetFontSizeValue()
	{
		return GetFontSize().GetDouble();
	}

	protected override void RunCore(OperatorVisitor a)
	{
		IFontProgram niw2 = ResolveFont(a);
		// Fails when no font was resolved, or when the font has no matrix and is not an rya.
		if (niw2 == null || (niw2.Matrix() == null && !(niw2 is rya)))
		{
			throw new InvalidOperationException(StringDecoder.cnxq(-1297315225));
		}
		// The matrix, the font and then the size are pushed in that order.
		a.exou().__ncc3f073867a2be580e272d76().__n05c24ff2aaf2a34f956f27e0(niw2.Matrix());
		a.exou().__ncc3f073867a2be580e272d76().__n0b2fa3a9521994fe54d58532(niw2);
		a.exou().__ncc3f073867a2be580e272d76().__nef7b8c2bc3039402ac93d5c5(GetFontSizeValue());
	}

	public IFontProgram ResolveFont(OperatorVisitor A_0)
	{
		INamedValue pxw2 = GetFont();
		string text = pxw2.ToString();
		// Ignoring font errors is off when the visitor has no options object.
		bool flag = A_0.expj() != null && A_0.expj().IgnoreResourceFontErrors;
		IPdfObject imr = A_0.exox().__n9d74f0824c8bac78ae91cad4().__n4c1d6aede4ea4afbe74f034e(pxw2);
		if (imr == null)
		{
			if (pxw2.ToString() == StringDecoder.cnxq(-1298021332))
			{
				imr = A_0.exox().__n9d74f0824c8bac78ae91cad4().__n4c1d6aede4ea4afbe74f034e(StringDecoder.cnxq(-1297725923));
			}
			else
			{
				// This scan takes the first resource entry whose parent holds a hidden value under
				// the decoded key and whose items' string equals the font name. Entries without a
				// parent are skipped.
				foreach (KeyValuePair<string, IPdfObject> item in A_0.exox().__n9d74f0824c8bac78ae91cad4())
				{
					IDictionaryNode arl2 = item.Value.GetParent();
					if (arl2 == null)
					{
						continue;
					}
					IPdfObject imr2 = arl2.__n4c1d6aede4ea4afbe74f034e(StringDecoder.cnxq(-1297996728));
					if (imr2 != null && imr2.IsHidden() && imr2.GetItems().__n878fa8535ab101765747d4fd() == text)
					{
						imr = item.Value;
						break;
					}
				}
			}
		}
		PdfDocumentAccess vha2 = A_0.exot() as PdfDocumentAccess;
		if (imr != null)
		{
			IListNode azq2 = imr.GetDefaultColorSpace();
			if (azq2 == null)
			{
				// The key joins the font name with a value derived from visitor state, so one name
				// can map to different cached nodes.
				string key = text + ByteMatcher.bmkq(A_0.exox().__n3d2d708b066b5a83ea33c788().__n9acfdc5ddc4607a6627a3930());
				if (listCache.ContainsKey(key))
				{
					azq2 = listCache[key];
				}
				else
				{
					// A new node is created, linked back to the resource and registered. It is
					// cached so later runs with the same key reuse it instead of adding another.
					azq2 = PdfObjectFactory.eiro(A_0.exox(), A_0.exox().__n8b8e5a9700b463ed51e5dd2d().__n35b0b83e9e824984a916efc6(), 0);
					azq2.SetPrevious(imr);
					A_0.exox().__n8b8e5a9700b463ed51e5dd2d().__ncecc31d8be7a2306bbb7495c(azq2);
					listCache[key] = azq2;
				}
			}
			IFontProgram niw2 = PdfObjectFactory.eitz(azq2);
			if (vha2 != null && flag)
			{
				// The resolved font is recorded under its name only when errors are ignored.
				vha2.fqif.fvok(text, niw2);
			}
			return niw2;
		}
		if (flag && vha2 != null)
		{
			// fvom may replace the name through its out parameter before fvol looks the font up.
			vha2.fqif.fvom(text, out text);
			return vha2.fqif.fvol(text);
		}
		return null;
	}

	public override Operator __n71e9871cade7e3989f6eb91e(int A_0)
	{
		return new SelectFont(A_0, this);
	}

	public override void SetItems(List<IPdfObject> A_0)
	{
		// Exactly two operands are expected, the name first and then the number; a wrong type
		// makes the cast throw. Any other count marks the operator inactive and leaves font and
		// size unchanged.
		if (A_0.Count == 2)
		{
			SetFont((INamedValue)A_0[0]);
			SetFontSize((INumericValue)A_0[1]);
		}
		else
		{
			isActive = false;
		}
	}

	/// <summary>
	/// Writes the operands in the same order SetItems reads them.
	/// </summary>
	protected override void WriteBody(ContentWriter a)
	{
		WriteItem(a, GetFont());
		WriteItem(a, GetFontSize());
	}
}
