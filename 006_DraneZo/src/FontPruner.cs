/*
 * Collects text-showing and font-selecting operators and a set of font names during a pass over
 * content, then removes those fonts from the resources and deletes the collected operators from
 * the operator collection. CollectOperator and AddFontName must be called before
 * RemoveUnusedFonts, which reads both lists.
 */
using DraneZo;
using DraneZo.Operators;
using System.Collections.Generic;

internal sealed class FontPruner
{
	private TextStateTracker textState;

	private Resources resources;

	private OperatorCollection operators;

	private List<TextOperator> textOperators = new List<TextOperator>();

	private ICollection<string> fontNames = new UniqueSet2<string>();

	public FontPruner(TextStateTracker textState, OperatorCollection opCollection, Resources resources)
	{
		this.textState = textState;
		this.resources = resources;
		operators = opCollection;
	}

	public void CollectOperator(TextOperator op)
	{
		if (op is TextShowOperator)
		{
			// Only text-showing operators mark the text state as modified; SelectFont operators
			// are kept without that mark.
			textState.SetModified(true);
			textOperators.Add(op);
		}
		if (op is SelectFont)
		{
			textOperators.Add(op);
		}
	}

	public void AddFontName(string font)
	{
		fontNames.Add(font);
	}

	public void RemoveUnusedFonts()
	{
		foreach (string item in fontNames)
		{
			resources.Fonts.Remove(item);
		}
		operators.SuppressUpdate();
		try
		{
			// Deletes starting from the last collected operator and working back to the first.
			for (int num = textOperators.Count - 1; num >= 0; num--)
			{
				operators.Delete(textOperators[num].Index);
			}
		}
		finally
		{
			// ResumeUpdate sits in finally, so updates resume even when a Delete throws.
			operators.ResumeUpdate();
		}
	}
}
