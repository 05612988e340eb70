/*
 * Named writer that writes an ozk field collection into a Document.
 */
using DraneZo;

internal interface IXmpWriter
{
	string Name();

	void Write(Document doc, ozk xmpFieldCollection);
}
