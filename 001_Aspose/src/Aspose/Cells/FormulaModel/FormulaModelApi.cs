/*
 * Enums for the formula engine, covering circular calculation strategy, array data, node, owner,
 * process, relation info and accepted value types, all with explicit numbers.
 */
using System;
namespace Aspose.Cells.FormulaModel
{
	/// <summary>
	/// Specifies the strategy for whether onto circular calculation reference step.
	/// </summary>
	public enum CircularCalculationStrategy
	{
		/// <summary>
		/// Return the value zero, when onto circular reference calculation.
		/// </summary>
		Zero = 0,
		Original = 1,
		Exception = 2
	}
	internal enum FormulaArrayDataType
	{
		Int = 0,
		Double = 1,
		Bool = 2,
		Unique = 3,
		CalcNode = 4
	}
	/// <summary>
	/// After Meta 6 the values jump to Reference 11, then 13, 14, 15, 21 and 22, so a range test on
	/// the number cannot assume consecutive members.
	/// </summary>
	internal enum FormulaNodeType
	{
		Array = 0,
		Double = 1,
		String = 2,
		Boolean = 3,
		Error = 4,
		Null = 5,
		Meta = 6,
		Reference = 11,
		Operator = 13,
		Name = 14,
		Function = 15,
		Binary = 21,
		Cell = 22
	}
	internal enum FormulaOType
	{
		Cell = 0,
		Array = 1,
		Name = 2
	}
	internal enum FormulaOwnerType
	{
		None = 0,
		Cell = 1,
		Name = 2,
		Chart = 3,
		Sparkline = 4,
		SparklineGroup = 5,
		Shape = 6,
		PageSetup = 7,
		FormatCondition = 8,
		Validation = 9,
		PivotCache = 10,
		PivotItem = 11,
		PivotSource = 12,
		ListColumn = 13,
		ExternalConnection = 14,
	}
	internal enum FormulaProcessType
	{
		BuildString = 0,
		CalcWorkbook = 1,
		CalcWorksheet = 2,
		CalcSingle = 3,
		RefreshDynamic = 4
	}
	internal enum FormulaRelInfoType
	{
		Base = 0,
		Parse = 1,
		Build = 2,
		Calculate = 3
	}
	/// <summary>
	/// The combined members are bitwise ORs of STRING 1, BOOLEAN 2 and NULL 4: SB 3 is 1|2, SN 5 is
	/// 1|4, BN 6 is 2|4 and SBN 7 is all three. NUMERIC is 0 and so sets no bit of its own.
	/// </summary>
	internal enum FormulaValueAcceptedType
	{
		NUMERIC = 0,
		STRING = 1,
		BOOLEAN = 2,
		NULL = 4,
		SB = 3,
		SBN = 7,
		SN = 5,
		BN = 6
	}
}
