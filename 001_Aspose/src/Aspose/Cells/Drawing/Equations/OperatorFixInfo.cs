namespace Aspose.Cells.Drawing.Equations
{
	/// <summary>
	/// Represents operator fix infomation.
	/// </summary>
	internal struct OperatorFixInfo
	{
		/// <summary>
		/// Index of element.
		/// </summary>
		internal int Index;
		/// <summary>
		/// Frontfix.
		/// </summary>
		internal short FrontFix;
		/// <summary>
		/// Backfix.
		/// </summary>
		internal short BackFix;
		/// <summary>
		/// Create a new OperatorFixInfo.
		/// </summary>
		/// <param name="index">Index of element</param>
		/// <param name="frontFix">FrontFix</param>
		/// <param name="backFix">BackFix</param>
		internal OperatorFixInfo(int index, short frontFix, short backFix)
		{
			// Value type: assigning or passing an instance copies Index, FrontFix and BackFix, so
			// changes to a copy leave stored entries unchanged.
			this.Index = index;
			this.FrontFix = frontFix;
			this.BackFix = backFix;
		}
	}
}
