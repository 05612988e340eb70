using System;

namespace Aspose.Cells.Drawing.Equations
{
	/// <summary>
	/// Define Equation node used to show an mathematical equation.
	/// </summary>
	public class MathEquationNode : EquationNode
	{
		/// <summary>
		/// Initialize instance of EquationNode.
		/// </summary>
		internal MathEquationNode(Workbook b, EquationNode parent, EquationNodeType type) : base(b, parent, type)
		{
		}

        public override bool Equals(object obj)
        {
            // A null or any object other than a MathEquationNode is never equal, so the base
            // comparison sees only this type.
            if (!(obj is MathEquationNode))
            {
                return false;
            }
            // Beyond the type check, equality rests entirely on the base node comparison.
            if (base.Equals((EquationNode)(MathEquationNode)obj))
            {
                return true;
            }
            return false;
        }
    }
}
