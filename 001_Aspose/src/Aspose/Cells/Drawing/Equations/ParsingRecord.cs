/*
 * Pairs an equation node type with its text content in one record.
 */
namespace Aspose.Cells.Drawing.Equations
{
	internal struct ParsingRecord
	{
		public EquationNodeType NodeType;
		public string Content;
	}
}
