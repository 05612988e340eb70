/*
 * Replays a list of content operators onto a page as one placed item. Its bounds are computed
 * once, in the constructor, from MoveTo, LineTo and Re coordinates, then mapped through the
 * graphics state's transform. Draw wraps its output in a single save/restore pair and copies the
 * graphics-state operators, then the item's own, into the page. Along the way it drops nested
 * save, restore and matrix operators and adds one matrix shifted to the draw position. GS and
 * color-space names are remapped through RegisterResource, which copies the named resource into
 * the page's resources under a reused or fresh name.
 */
using System;
using System.Collections.Generic;
using DraneZo;
using DraneZo.Operators;

internal sealed class FormXObjectContent : PlacedItem
{
	/// <summary>
	/// The min and max fields hold the untransformed extent. hasPoints records whether IncludePoint
	/// has seen a first point.
	/// </summary>
	private double minX;

	private double minY;

	private double maxX;

	private double maxY;

	private bool hasPoints;

	internal List<Operator> operators;

	private GraphicsState4 graphicsState;

	private Rectangle bounds;

	public FormXObjectContent(PageContent a, List<Operator> b, GraphicsState4 c)
		: base(a)
	{
		operators = b;
		graphicsState = c;
		ComputeBounds();
	}

	private void ComputeBounds()
	{
		// Once bounds exist, a later call returns without recomputing them.
		if (bounds != null)
		{
			return;
		}
		foreach (Operator current in operators)
		{
			if (current is MoveTo)
			{
				IncludePoint(((MoveTo)current).X, ((MoveTo)current).Y);
			}
			if (current is LineTo)
			{
				IncludePoint(((LineTo)current).X, ((LineTo)current).Y);
			}
			if (current is Re)
			{
				Re re = (Re)current;
				// An Re adds two opposite corners. With X 10, Y 20, Width 30 and Height -5 it adds
				// (10,20) and (40,15), so negative sizes still give the right extremes.
				IncludePoint(re.X, re.Y);
				IncludePoint(re.X + re.Width, re.Y + re.Height);
			}
		}
		// With no path operators, hasPoints stays false and all four extents stay 0, so the
		// rectangle collapses to the origin before it is transformed.
		bounds = new Rectangle(minX, minY, maxX, maxY, true);
		bounds = graphicsState.GetTransformMatrix().Transform(bounds);
	}

	private void IncludePoint(double a, double b)
	{
		// The first point sets all four extents regardless of comparison, and later points only
		// widen them. For example, (5,5) then (2,8) gives min (2,5) and max (5,8).
		if (!hasPoints || a < minX)
		{
			minX = a;
		}
		if (!hasPoints || b < minY)
		{
			minY = b;
		}
		if (!hasPoints || a > maxX)
		{
			maxX = a;
		}
		if (!hasPoints || b > maxY)
		{
			maxY = b;
		}
		hasPoints = true;
	}

	[System.Runtime.CompilerServices.SpecialName]
	internal override Rectangle GetBounds()
	{
		return bounds;
	}

	private static bool DictionariesEqual(INamedValueMap a, INamedValueMap b)
	{
		if (a == b)
		{
			// The same reference, including both being null, counts as equal.
			return true;
		}
		if (a.Keys().Count != b.Keys().Count)
		{
			return false;
		}
		foreach (string key in a.Keys())
		{
			if (!b.ContainsKey(key))
			{
				return false;
			}
			IStreamObject left = a[key];
			IStreamObject right = b[key];
			// Values are compared by their ToString text. Matching key counts plus a lookup of
			// each of a's keys means b has no extra keys.
			if (left.ToString() != right.ToString())
			{
				return false;
			}
		}
		return true;
	}

	internal static INamedValueMap GetOrCreateXObject(Page a, string b)
	{
		INamedValueMap map;
		if (!a.Resources.GetDictionary().ContainsKey(b))
		{
			// A missing category gets a new empty dictionary, stored as a LazyPdfObject numbered
			// by the context's next object number. Later calls then find and return that same
			// dictionary.
			map = new DictionaryNode((DocumentContext)a.Resources.GetDictionary());
			a.Resources.GetDictionary().AddChild(b, (IStreamObject)new LazyPdfObject((DocumentContext)a.Resources.GetDictionary(), a.Resources.GetDictionary().GetContext()
				.NextObjectNumber(), 0, (IStreamObject)map));
		}
		else
		{
			map = a.Resources.GetDictionary()[b].AsDictionary();
		}
		return map;
	}

	internal static string RegisterResource(Page a, string b, string c, string d, Resources e, bool f)
	{
		IStreamObject entry = e.GetDictionary().GetChild(c);
		INamedValueMap sourceMap = null;
		if (entry != null)
		{
			sourceMap = entry.AsDictionary();
		}
		if (sourceMap == null)
		{
			// When the source resources have no dictionary for category c, the name is returned
			// unchanged and nothing is copied.
			return b;
		}
		IStreamObject source = sourceMap[b];
		string text = b;
		INamedValueMap targetMap = GetOrCreateXObject(a, c);
		if (targetMap.ContainsKey(text))
		{
			// When the name is taken, equal content reuses it. If f is true, an equal entry under
			// any other name is reused instead.
			if (DictionariesEqual(targetMap[text].AsDictionary(), source.AsDictionary()))
			{
				return text;
			}
			if (f)
			{
				foreach (KeyValuePair<string, IStreamObject> item in targetMap)
				{
					if (DictionariesEqual(item.Value.AsDictionary(), source.AsDictionary()))
					{
						return item.Key;
					}
				}
			}
			int i = 1;
			// This finds the smallest free suffix from 1: with prefix d "X" and X1 and X2 taken,
			// the name becomes X3.
			for (; targetMap.ContainsKey(d + i); i++)
			{
			}
			text = d + i;
		}
		// The source object is copied by the engine document's object copier before being added
		// under the chosen name.
		targetMap.AddChild(text, a.EngineDocument.GetObjectCopier().Copy(source));
		return text;
	}

	private string RegisterExtGState(Page a, string b)
	{
		string text = b;
		string a2 = StringDecoder2.DecodeString(1580250524);
		string text2 = StringDecoder2.DecodeString(1580250540);
		// Passing false means an existing entry is reused only under the same name. Source
		// resources come from the owner's page.
		return RegisterResource(a, text, a2, text2, owner.GetPage().Resources, false);
	}

	private string RegisterColorSpace(Page a, string b)
	{
		string text = b;
		string a2 = StringDecoder2.DecodeString(1580231921);
		string text2 = StringDecoder2.DecodeString(1580271814);
		return RegisterResource(a, text, a2, text2, owner.GetPage().Resources, false);
	}

	private void CopyOperators(Page a, IEnumerable<Operator> b)
	{
		foreach (Operator current in b)
		{
			// Save, restore and matrix operators are dropped, so the only save/restore pair and
			// the only matrix in the output are the ones Draw adds.
			if (current is GSave)
			{
				continue;
			}
			if (current is GRestore)
			{
				continue;
			}
			if (current is ConcatenateMatrix)
			{
				continue;
			}
			if (current is GS)
			{
				string text = ((GS)current).Name;
				text = RegisterExtGState(a, text);
				a.GetContentOperators().Add(new GS(text));
				continue;
			}
			if (current is SetColorSpace)
			{
				string name = ((SetColorSpace)current).Name;
				name = RegisterColorSpace(a, name);
				a.GetContentOperators().Add(new SetColorSpace(name));
			}
			else if (current is SetColorSpaceStroke)
			{
				string name2 = ((SetColorSpaceStroke)current).Name;
				name2 = RegisterColorSpace(a, name2);
				a.GetContentOperators().Add(new SetColorSpaceStroke(name2));
			}
			else
			{
				a.GetContentOperators().Add(current);
			}
		}
	}

	protected override void Draw(Page a, double b)
	{
		// The order is save, state operators, matrix, item operators, restore. The item operators
		// therefore run under the state and matrix, and nothing leaks past the restore.
		a.GetContentOperators().Add(new GSave());
		CopyOperators(a, graphicsState.GetOperators());
		// Adding b minus bounds.LLY to F moves the transformed bottom edge to b. For example, with
		// LLY 20 and b 100, everything moves up by 80.
		a.GetContentOperators().Add(new ConcatenateMatrix(new Matrix(graphicsState.GetTransformMatrix().A, graphicsState.GetTransformMatrix().B, graphicsState.GetTransformMatrix().C, graphicsState.GetTransformMatrix().D, graphicsState.GetTransformMatrix().E, graphicsState.GetTransformMatrix().F + b - 
			bounds.LLY)));
		CopyOperators(a, operators);
		a.GetContentOperators().Add(new GRestore());
	}
}
