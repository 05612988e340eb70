/*
 * Flags calls to functions missing from the built-in table. A variable-argument token with
 * function index 255 matches, fixed-argument tokens never match, and a name matches when
 * Function.GetFunction finds nothing for it. It turns on its base's NeedName and
 * BreakOnMatchedName, and derived copies come from the private copy constructor.
 */
namespace Aspose.Cells.FormulaModel
{
	/// <summary>
	/// Detects the custom function.
	/// </summary>
	internal class FormulaHandlerDetectCustomFunction : FormulaHandlerDetectFunction
	{
		internal FormulaHandlerDetectCustomFunction(FormulaBaseRelInfo relInfo, FormulaTokenVisitor visitor, bool checkName)
			: base(relInfo, visitor, checkName)
		{
		}

		#region IFormulaHandler Members

		private FormulaHandlerDetectCustomFunction(FormulaHandlerDetectCustomFunction source)
			: base(source)
		{
		}

		internal override FormulaHandlerDetectFunction DeriveInstance()
		{
			return new FormulaHandlerDetectCustomFunction(this);
		}

		public override bool NeedBaseInfo
		{
			get
			{
				return true;
			}
		}

		public override FormulaBaseRelInfo ProcessRelInfo
		{
			get
			{
				return mRelInfo;
			}
		}
		#endregion

		//No matching possible.
		protected override bool CheckMatchFix(int functionIndex)
		{
			return false;
		}
		protected override bool CheckMatchVar(int functionIndex)
		{
			return functionIndex == 255;
		}

		protected override bool CheckMatch(string funcName)
		{
			return Function.GetFunction(funcName) == null;
		}

		protected override bool NeedName
		{
			get
			{
				return true;
			}
		}

		protected override bool BreakOnMatchedName
		{
			get
			{
				return true;
			}
		}
	}
}
