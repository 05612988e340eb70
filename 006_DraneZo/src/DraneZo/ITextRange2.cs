/*
 * Text range PdfObject with settable long start and end offsets, a length, position, root reader,
 * closed flag, bounds, range and Reset. Slice takes int arguments even though the offsets are
 * longs.
 */
namespace DraneZo
{
	internal interface ITextRange2 : PdfObject, INodeContainer
	{
		long GetStartOffset();

		void SetStartOffset(long p0);

		long GetEndOffset();

		void SetEndOffset(long p0);

		long GetLength();

		ITextReader GetRoot();

		bool IsClosed();

		INamedNodeCollection GetRange();

		long GetPosition();

		IFlowNode Slice(int p0, int p1);

		INamedNodeCollection GetBounds();

		void SetBounds(INamedNodeCollection p0);

		void Reset();
	}
}
