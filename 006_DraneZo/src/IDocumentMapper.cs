/*
 * Maps an IWindowView from a zip archive, a name or a Stream, each returning hcw<tq.tr,
 * IWindowView>.
 */
using System.IO;

internal interface IDocumentMapper
{
	hcw<tq.tr, IWindowView> Map(IWindowView view, IZipArchive archive);

	hcw<tq.tr, IWindowView> MapByName(IWindowView view, string name);

	hcw<tq.tr, IWindowView> MapFromStream(IWindowView view, Stream stream);
}
