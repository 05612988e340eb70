/*
 * Exports a Document to a Destination with a string argument, through two separate entry points.
 */
namespace DraneZo
{
	internal interface IPdfExporter
	{
		void Export(DraneZo.Document p0, Destination p1, string p2);

		void ExportToFile(DraneZo.Document p0, Destination p1, string p2);
	}
}
