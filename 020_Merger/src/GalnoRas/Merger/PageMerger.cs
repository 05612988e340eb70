/*
 * Reads a diagram from a stream and records one part for each page, holding that page's width,
 * height and page number. NoteLoader produces the metadata object first, and then the diagram
 * loader fills its parts list. License.CheckLicense limits how many pages are recorded.
 */
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.IO.Compression;
using System.Runtime.CompilerServices;
using System.Runtime.Versioning;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Xml.Serialization;
using Aspose.Diagram;

namespace GalnoRas.Merger
{
	internal sealed class PageMerger : SlideGeneratorBase
	{
		public PageMerger()
		{
		}

		public FileMetadata ReadDocument(Stream input, FileDescriptor descriptor)
		{
			FileMetadata metadata = NoteLoader.CreateMetadata(input, descriptor);
			DiagramLoadOptions license = new DiagramLoadOptions(descriptor.GetFormat(), descriptor.GetName(), false);
			DiagramLoader2 loader = new DiagramLoader2(input, license);
			try
			{
				// When CheckLicense returns false, the page count is capped at 3. A 10-page
				// diagram then yields parts 1 to 3 only, while a 2-page diagram is unaffected.
				int num = loader.document.Pages.Count;
				if (!License.CheckLicense() && num > 3)
				{
					num = 3;
				}
				for (int i = 0; i < num; i++)
				{
					Page page = loader.document.Pages[i];
					// The casts to int drop any fractional part of the page width and height.
					int width = (int)page.PageSheet.PageProps.PageWidth.Value;
					int height = (int)page.PageSheet.PageProps.PageHeight.Value;
					// Part numbers start at 1, so the page at index 0 becomes part 1.
					DocumentPart item = new DocumentPart(width, height, i + 1);
					metadata.GetParts().Add(item);
				}
			}
			finally
			{
				// The loader is disposed even if reading a page throws. In that case the exception
				// propagates and no metadata is returned.
				loader.Dispose();
			}
			return metadata;
		}
	}
}
