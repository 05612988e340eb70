/*
 * Contract for a named writer that holds an operator list, a content renderer and a handler, and
 * can emit to a byte writer or append to a string builder.
 */
using System.Collections.Generic;
using System.Text;

internal interface IContentWriter2
{
	string GetName();
	void SetContentStream(PageRenderer2 renderer);
	void SetOperators(IList<PdfValue> operators);
	void WriteTo(IByteWriter writer);
	DraneZo.Operator GetOperator(int index);
	DocumentContext GetHandler();
	void SetHandler(DocumentContext handler);
	void AppendTo(StringBuilder builder);
}
