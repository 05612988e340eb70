/*
 * Visitor with overloads for TreeNode4, BufferSink and the nested TextTable.TableCell.
 */
namespace DraneZo
{
	internal interface IVisualVisitor
	{
		void Visit(TreeNode4 p0);

		void Visit(BufferSink p0);

		void Visit(TextTable.TableCell p0);
	}
}
