/*
 * Writes the raw bytes of the first stream held by ahar into a StyleBase writer over ahas. For a
 * yuu source it first registers the flk.bhdh() entry if absent. It then reads two blocks, sized
 * from the document's own values, into a scratch buffer and runs a parser and processor over the
 * stream, and finally writes the whole stream. Any other source has its stream's bytes written
 * directly. LoadImageData separately passes a document part and a writer to an image loader.
 */
using System.IO;
using System.Resources;
using System.Runtime.CompilerServices;

internal sealed class EmbeddedResourceLoader : aej
{
	public override void __n8ee5cf18ef894bfbf5583f73()
	{
		if (ahar is yuu source)
		{
			using (StyleBase writer = new StyleBase(ahas, false))
			{
				uhg document = (uhg)source.__n588b0edeaaa6a70a1c315537();
				// The entry is added only when absent, so repeated runs do not register it twice.
				if (!source.__nfc69ad8d88b1608a7c014fbc().ekdn(flk.bhdh()))
				{
					source.__nfc69ad8d88b1608a7c014fbc().ekdk(flk.bhdh());
				}
				using (MemoryStream buffer = new MemoryStream())
				{
					using (dge reader = new dge(ahar.__n7f75eb63aa3388e96d05f1dc().edvg()[0].dqtf(), 0L))
					{
						IntegerBlock block = new IntegerBlock();
						byte[] array = reader.awpo(document.exvw().dcmy().gmin()
							.duks());
						buffer.Write(array, 0, array.Length);
						// The second length is an inclusive range size, end minus start plus one.
						// For example, 100 to 199 reads 100 bytes.
						array = reader.awpo((int)(document.exvw().dcmz().bxbz() - document.exvw().dcmz().bxbx() + 1L));
						buffer.Write(array, 0, array.Length);
						juw parser = new juw(reader);
						hmx handler = new hmx();
						parser.cpfd(handler);
						isc processor = new isc();
						processor.ceko(block, handler);
					}
				}
				byte[] data;
				using (BinaryReader binaryReader = new BinaryReader(ahar.__n7f75eb63aa3388e96d05f1dc().edvg()[0].dqtf().__nae49b0eae532cfc7850c566c()))
				{
					// Reads as many bytes as the stream reports as its length, cast to int.
					data = binaryReader.ReadBytes((int)binaryReader.BaseStream.Length);
				}
				writer.gali(data);
			}
		}
		else
		{
			using (StyleBase writer = new StyleBase(ahas, false))
			{
				Stream stream = ahar.__n7f75eb63aa3388e96d05f1dc().edvg()[0].dqtf().__nae49b0eae532cfc7850c566c();
				byte[] data;
				using (BinaryReader binaryReader = new BinaryReader(stream))
				{
					data = binaryReader.ReadBytes((int)stream.Length);
				}
				writer.gali(data);
			}
		}
	}

	internal void LoadImageData()
	{
		// ahar is cast with as, so this path requires a uhg source; any other source yields a null
		// document.
		uhg document = ahar as uhg;
		using (StyleBase writer = new StyleBase(ahas))
		{
			ygi imageLoader = new ygi(document.exvz().eclk(), writer);
			imageLoader.__n281986b4841bdfb4aa051fde();
		}
	}
}
