/// <summary>
/// Formula operand built from a code and optional arguments.
/// </summary>
internal sealed class FormulaOperand : FormulaBase 
{
	internal FormulaOperand() {}
	
	private FormulaOperand(string strCode, FormulaKind kind) : base(strCode, kind)
	{
	}
	
	/// <summary>
	/// Stores the single integer argument under the Number kind.
	/// </summary>
	internal static FormulaOperand CreateNumbered(string code, int idy) 
	{
		FormulaOperand ret = new FormulaOperand(code, FormulaKind.Number);
		ret.AddArgument(idy);
		return ret;
	}
	
	/// <summary>
	/// Adds the integer before the reference, under the Indexed kind.
	/// </summary>
	internal static FormulaOperand CreateIndexed(string code, Reference p, int y) 
	{
		FormulaOperand ret = new FormulaOperand(code, FormulaKind.Indexed);
		ret.AddArgument(y);
		ret.AddArgument(p);
		return ret;
	}
	
	/// <summary>
	/// Named operands carry no arguments, only the code and kind.
	/// </summary>
	internal static FormulaOperand CreateNamed(string code) 
	{
		FormulaOperand ret = new FormulaOperand(code, FormulaKind.Named);
		return ret;
	}
	
	internal static FormulaOperand CreateRanged(string code, Reference p, long a, long b) 
	{
		FormulaOperand ret = new FormulaOperand(code, FormulaKind.Ranged);
		// The second bound goes through AddTrailingArgument rather than AddArgument, after the
		// reference and the first bound.
		ret.AddArgument(p);
		ret.AddArgument(a);
		ret.AddTrailingArgument(b);
		return ret;
	}
	
	/// <summary>
	/// Formula operands likewise carry only the code and kind.
	/// </summary>
	internal static FormulaOperand CreateFormula(string code) 
	{
		FormulaOperand ret = new FormulaOperand(code, FormulaKind.Formula);
		return ret;
	}
}
