/*
 * Writes a PdfObject to a binary stream, returning a long, and resolves a PdfObject in place by
 * ref.
 */
namespace DraneZo
{
	internal interface IResolver3
	{
		long Write(IBinaryStream p0, PdfObject p1);

		void Resolve(ITextReader p0, ref PdfObject p1);
	}
}
