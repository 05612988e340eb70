/*
 * Saves a Document to a Destination and reports a file name string.
 */
namespace DraneZo
{
	internal interface IDocumentSaver2
	{
		string GetFileName();

		void Save(DraneZo.Document p0, Destination p1);
	}
}
