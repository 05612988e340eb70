/// <summary>
/// Holds text fields and an operand stack for an error-bars item, and on Close compiles them once
/// into compiledFormula; any later call returns at once. When formatName differs from its initial
/// value, the format is looked up by that name; otherwise it is built from operandStack with
/// NodeKind.Default. That format is closed and copied into a fresh default ChartFormat3. Its
/// error-bar format is then taken from the state registered under argumentName, or, when no
/// argument is named, from a second build off the stack with NodeKind.ErrorBar.
/// </summary>
internal sealed class FormulaCompiler2 : RegisteredState
{
	internal ChartFormat3 compiledFormula;

	internal string nameText = string.Empty;

	internal string defaultPrefix = StringTable.xjd(-301237793);

	internal string sourceText = string.Empty;

	internal string valueText = string.Empty;

	internal string formatName = StringTable.xjd(-301237815);

	internal string argumentName = string.Empty;

	internal string prefixText = string.Empty;

	internal string suffixText = string.Empty;

	internal string separatorText = string.Empty;

	internal System.Collections.Stack operandStack = new System.Collections.Stack();

	internal FormulaCompiler2()
		: base(ItemKind.ErrorBars)
	{
	}

	internal override void Close(Context3 c)
	{
		if (compiledFormula != null)
		{
			return;
		}
		ChartFormat3 format = null;
		if (!(formatName == StringTable.xjd(-301237815)))
		{
			format = (ChartFormat3)(object)RegisteredState.Lookup(formatName);
		}
		else
		{
			format = NodeFactory.abdi(operandStack, c, NodeKind.Default);
		}
		format.Close(c);
		compiledFormula = ChartFormat3.CreateDefault();
		compiledFormula.Close((RegisteredState)format, false);
		if (!(argumentName == string.Empty))
		{
			Operator op = (Operator)(object)RegisteredState.Lookup(argumentName);
			op.Close(c);
			compiledFormula.ErrorBarFormat.Close((RegisteredState)op, false);
		}
		else if (compiledFormula.ErrorBarFormat == null)
		{
			format = NodeFactory.abdi(operandStack, c, NodeKind.ErrorBar);
			format.Close(c);
			compiledFormula.ErrorBarFormat.Close((RegisteredState)format.ErrorBarFormat, false);
		}
	}
}
