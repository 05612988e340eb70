/*
 * Executes a close-and-stroke operator against a page renderer, and holds the shared operand and
 * state fields for another operator family. When the draw state's check on the renderer returns
 * true, one canvas call runs and the resource cache's gtbi flag is set. A second canvas call then
 * runs in every case. GetOperator wraps the command in a ClosePathStroke carrying the given index.
 * OperatorBase2 fills its fields either from direct values or by mapping CSS values.
 */
using System.Collections.Generic;
using DraneZo;
using DraneZo.Operators;

internal sealed class ClosePathStrokeCommand : OperatorBase
{
	protected override void ExecuteCore(PageRenderer2 renderer)
	{
		// The conditional call and the flag both happen before the unconditional canvas call
		// below.
		if (renderer.GetDrawState().ewve())
		{
			renderer.GetCanvas().__ne6e10331b3d0ae9be85e33a9();
			renderer.GetResourceCache().gtbi = true;
		}
		renderer.GetCanvas().__nf778f13ce056a9d2cddd6453();
	}

	public override Operator GetOperator(int index)
	{
		return new ClosePathStroke(index, this);
	}
}

internal abstract class OperatorBase2 : IPageInfo
{
	public CssValueList Operands;
	public Binding Resources;
	public ColorValue2 Format;
	public FontWeight2 Paint;
	public int Index;
	public bool HasFillFlag;
	public bool HasStrokeFlag;
	public Capitalization Mode;
	protected OperatorBase2(string tabOrderValue, int index, ColorValue2 structParents, FontWeight2 id, Capitalization parentNextKey, Binding children, bool tabOrder, bool s)
	{
		// The single string is parsed by ColorParser.Create and stored as a one-element operand
		// list.
		Operands = new CssValueList(new CssValue3[] { ColorParser.Create(tabOrderValue) });
		Index = index;
		Format = structParents;
		Paint = id;
		Mode = parentNextKey;
		Resources = children;
		HasFillFlag = tabOrder;
		HasStrokeFlag = s;
	}

	protected OperatorBase2(CssValueList sTypes, CssValue3 pgList, CssValue3 atrList, CssValue3 cls, int index, CssValueList ns, CssValue3 parentID)
	{
		Operands = sTypes;
		Resources = StatusMapper.MapStatus(pgList);
		Format = FormatMapper.MapFormat(atrList);
		Paint = ValueConverter.Convert(cls);
		Index = index;
		// An entry equal to Palette.agcb sets HasFillFlag and any other entry sets HasStrokeFlag,
		// so an empty list leaves both false and a mixed list sets both.
		using (IEnumerator<CssValue3> enumerator = ns.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				CssValue3 current = enumerator.Current;
				if (current == ValueCatalog.Palette.agcb)
				{
					HasFillFlag = true;
				}
				else
				{
					HasStrokeFlag = true;
				}
			}
		}
		// Only a parentID equal to Palette.afuz gives SmallCaps; any other value, including null,
		// gives Normal.
		Mode = ((parentID == ValueCatalog.Palette.afuz) ? Capitalization.SmallCaps : Capitalization.Normal);
	}

	/// <summary>
	/// The getter names differ from the fields they return: GetMediaBox returns Format, GetRotation
	/// returns Index and GetResources returns Mode.
	/// </summary>
	public ColorValue2 GetMediaBox()
	{
		return Format;
	}

	public FontWeight2 GetPaint()
	{
		return Paint;
	}

	public int GetRotation()
	{
		return Index;
	}

	public Capitalization GetResources()
	{
		return Mode;
	}
}
