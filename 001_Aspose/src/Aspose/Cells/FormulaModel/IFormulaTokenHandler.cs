/*
 * Declares a visitor with one bool-returning method for each formula token kind. It covers
 * expression and table headers, arithmetic, comparison and reference operators, operands such as
 * text, numbers, booleans, errors and arrays, fixed and variable functions, names, and the plain,
 * relative and 3D reference and area tokens.
 */
namespace Aspose.Cells.FormulaModel
{
	internal interface IFormulaTokenHandler
	{
		bool ProcessHeaderExp();

		bool ProcessHeaderTbl();

		bool ProcessOprAdd();

		bool ProcessOprMinus();

		bool ProcessOprMultiply();

		bool ProcessOprDiv();

		bool ProcessOprPower();

		bool ProcessOprConcat();

		bool ProcessOprLT();

		bool ProcessOprLE();

		bool ProcessOprEQ();

		bool ProcessOprGE();

		bool ProcessOprGT();

		bool ProcessOprNE();

		bool ProcessOprIntersect();

		bool ProcessOprList();

		bool ProcessOprRange();

		bool ProcessOprUplus();

		bool ProcessOprUminus();

		bool ProcessOprPercent();

		bool ProcessOprParen();

		bool ProcessMiss();

		bool ProcessString();

		bool ProcessElf();

		bool ProcessAttr();

		bool ProcessErr();

		bool ProcessBool();

		bool ProcessInt();

		bool ProcessDouble();

		bool ProcessArray();

		bool ProcessFunctionFix();

		bool ProcessFunctionVar();

		bool ProcessName();

		bool ProcessRef();

		bool ProcessArea();

		bool ProcessMemArea();

		bool ProcessMemErr();

		bool ProcessMemNo();

		bool ProcessMemFunc();

		bool ProcessRefErr();

		bool ProcessAreaErr();

		bool ProcessRefN();

		bool ProcessAreaN();

		bool ProcessMemAreaN();

		bool ProcessMemNoN();

		bool ProcessNameX();

		bool ProcessRef3D();

		bool ProcessArea3D();

		bool ProcessRefErr3D();

		bool ProcessAreaErr3D();

		/// <summary>
		/// Receives any token that none of the other methods cover.
		/// </summary>
		bool ProcessUnknown();
	}
}
