using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;

/// <summary>
/// Exports image sets either as PDF documents or as rendered image files and buffers.
/// </summary>
internal sealed class ImageExporter : IObjectFactory, IDisposable
{
	/// <summary>
	/// Exports the given source and returns the produced items.
	/// </summary>
	/// <param name="input">The source to export.</param>
	public ItemCollection11 Export(ExportSource input)
	{
		// A null source throws ArgumentException rather than ArgumentNullException.
		if (input == null)
		{
			throw new ArgumentException(StringTable5.Lookup(-844222678), StringTable5.Lookup(-844224368));
		}
		if (input is ImageStreamSet outAbr)
		{
			return ExportToPdf(outAbr);
		}
		if (input is FileImageSet inImages2Pdf)
		{
			return ExportToImages(inImages2Pdf);
		}
		// Any other source type throws.
		throw new InvalidOperationException(StringTable5.Lookup(-844224347));
	}

	private ItemCollection11 ExportToPdf(ImageStreamSet outAbr)
	{
		ItemCollection11 pdf_conversion_result = new ItemCollection11();
		// The loop counts one collection but indexes the second with the same i, so the second
		// must be at least as long as the first.
		for (int i = 0; i < outAbr.__nb7ed4f2e1eb0fdcdbf3b5fb2().Count; i++)
		{
			string file_name = string.Empty;
			Document6 pdfSaveOptions = new Document6(outAbr.cadf(i), new DefaultParseFilter());
			pdfSaveOptions.edfr((Annotation4)2);
			// New options are built for each entry from the same set, so every entry gets the same
			// settings.
			PdfExportOptions pdfOptionEx = CreateExportOptions(outAbr);
			if (pdfSaveOptions == null)
			{
				return pdf_conversion_result;
			}
			IResourceHolder outputSettings = outAbr.__n787a132688705c38418558e9()[i];
			System.IO.Stream outStream = null;
			if ((int)outputSettings.GetFontSource() == 0)
			{
				// Kind 0 means the entry holds a file path. FileMode.Create overwrites an existing
				// file.
				file_name = ((object)outputSettings as TextNode5).GetText();
				pdf_conversion_result.GetItems().Add(new wsm(file_name));
				outStream = new System.IO.FileStream(file_name, System.IO.FileMode.Create);
			}
			else if (outputSettings.GetFontSource() == (ProviderKind)1)
			{
				outStream = ((aacu)(object)outputSettings).gsbg();
				pdf_conversion_result.GetItems().Add(new rff(outStream));
			}
			else
			{
				// Any other kind throws, after earlier entries have already been written.
				throw new ArgumentException(StringTable5.Lookup(-844222568), StringTable5.Lookup(-844224139));
			}
			pdfSaveOptions.SaveAsPdfToStream(outStream, pdfOptionEx);
			// This test reduces to kind 0. Only the file stream opened above is disposed; a stream
			// supplied with kind 1 stays open and remains the caller's to close.
			if (outAbr.__n787a132688705c38418558e9()[i].GetFontSource() != (ProviderKind)1 && (int)outAbr.__n787a132688705c38418558e9()[i].GetFontSource() == 0)
			{
				outStream.Dispose();
			}
		}
		return pdf_conversion_result;
	}

	/// <summary>
	/// Creates the PDF export options for the given input.
	/// </summary>
	/// <param name="outAbr">output</param>
	/// <returns>PdfOptionEx</returns>
	private PdfExportOptions CreateExportOptions(ImageStreamSet outAbr)
	{
		PdfExportOptions pdfOptionEx = new PdfExportOptions();
		pdfOptionEx.amth(outAbr.cadd());
		pdfOptionEx.SetValues(outAbr.grqy());
		return pdfOptionEx;
	}

	/// <summary>
	/// Renders the input into image files or in-memory buffers.
	/// </summary>
	private ItemCollection11 ExportToImages(FileImageSet input)
	{
		ItemCollection11 pdf_conversion_result = new ItemCollection11();
		for (int i = 0; i < input.__nb7ed4f2e1eb0fdcdbf3b5fb2().Count; i++)
		{
			string file_name = string.Empty;
			Document6 pdfSaveOptions = new Document6(input.cadf(i), new DefaultParseFilter());
			pdfSaveOptions.edfr((Annotation4)2);
			ConverterBase2 pdfDocOptions = CreateImageOptions(input);
			if (pdfSaveOptions == null)
			{
				return pdf_conversion_result;
			}
			IResourceHolder outputSettings = input.__n787a132688705c38418558e9()[i];
			// For other kinds file_name stays empty.
			if ((int)outputSettings.GetFontSource() == 0)
			{
				file_name = ((object)outputSettings as TextNode5).GetText();
			}
			input.bxkd();
			pdfDocOptions.ejkv(input.bxkd());
			byte[][][] buffers = pdfSaveOptions.RenderImages(pdfDocOptions);
			System.Collections.Generic.List<byte[]> list = new System.Collections.Generic.List<byte[]>();
			byte[][][] array = buffers;
			// Flattens the rendered buffers in order, outer then inner: [[a, b], [c]] becomes [a,
			// b, c].
			foreach (byte[][] array2 in array)
			{
				int num = 0;
				byte[][] array3 = array2;
				foreach (byte[] array4 in array3)
				{
					list.Add(array2[num++]);
				}
			}
			byte[][] buff = list.ToArray();
			// Kind 2 keeps every buffer in memory as one item and writes no files.
			if (input.__n787a132688705c38418558e9()[i].GetFontSource() == (ProviderKind)2)
			{
				pdf_conversion_result.GetItems().Add(new ByteChunkSource(buff));
				continue;
			}
			// One item records the given name, even though the files written carry numbered names.
			pdf_conversion_result.GetItems().Add(new wsm(file_name));
			int outputIndex = 0;
			byte[][] array5 = buff;
			foreach (byte[] buf in array5)
			{
				if ((int)input.__n787a132688705c38418558e9()[i].GetFontSource() == 0)
				{
					// The file number is one-based, so three buffers give files numbered 1, 2 and
					// 3 beside the named file. File.Create overwrites any existing file.
					System.IO.FileStream fs = System.IO.File.Create(string.Format(StringTable5.Lookup(-844224134), System.IO.Path.GetDirectoryName(file_name), System.IO.Path.DirectorySeparatorChar, System.IO.Path.GetFileNameWithoutExtension(file_name), outputIndex + 1, System.IO.Path.GetExtension(file_name)));
					try
					{
						// The finally block closes the file even when the write fails.
						fs.Write(buf, 0, buf.Length);
					}
					finally
					{
						if (fs != null)
						{
							((IDisposable)fs).Dispose();
						}
					}
				}
				else
				{
					// Only file paths are handled here. With no buffers this loop never runs, so
					// nothing is thrown.
					throw new ArgumentException(StringTable5.Lookup(-844222568), StringTable5.Lookup(-844224239));
				}
				outputIndex++;
			}
		}
		return pdf_conversion_result;
	}

	private ConverterBase2 CreateImageOptions(FileImageSet pdfBuilderInputOutputAbi)
	{
		ConverterBase2 imageOptions = null;
		if (pdfBuilderInputOutputAbi.bxkb().Equals(RasterFormat.Png))
		{
			imageOptions = new fyj();
		}
		else if (pdfBuilderInputOutputAbi.bxkb().Equals(RasterFormat.Jpeg))
		{
			// Only JPEG options receive the cadd value, the same one the PDF options use.
			imageOptions = new hek();
			imageOptions.amth(pdfBuilderInputOutputAbi.cadd());
		}
		else if (pdfBuilderInputOutputAbi.bxkb().Equals(RasterFormat.Tiff))
		{
			imageOptions = new FlagFilter();
		}
		else
		{
			if (!pdfBuilderInputOutputAbi.bxkb().Equals(RasterFormat.Bmp))
			{
				// Anything but PNG, JPEG, TIFF or BMP throws, naming the format in the message.
				throw new ArgumentException(StringTable5.Lookup(-844224218) + pdfBuilderInputOutputAbi.bxkb().ToString() + StringTable5.Lookup(-844224206));
			}
			imageOptions = new uuk();
		}
		imageOptions.SetValues(pdfBuilderInputOutputAbi.bxjz());
		imageOptions.ejkn(pdfBuilderInputOutputAbi.bxkf());
		// Without a value the options keep their own default.
		if (pdfBuilderInputOutputAbi.bxkh().HasValue)
		{
			imageOptions.ejkp(pdfBuilderInputOutputAbi.bxkh().Value);
		}
		return imageOptions;
	}

	/// <summary>
	/// Releases the instance.
	/// </summary>
	public void Dispose()
	{
	}
}

/// <summary>
/// Attribute that holds a start and an end number.
/// </summary>
internal sealed class AttrRange : Attribute3
{
	/// <summary>
	/// Stores start index.
	/// </summary>
	private int startIndex;

	/// <summary>
	/// Stores finish index.
	/// </summary>
	private int endIndex;

	/// <summary>
	/// Initializes a new instance of the <see cref="T:AttrRange" /> class.
	/// </summary>
	/// <param name="initer">Initer for decorator.</param>
	/// <param name="name">Name of the element.</param>
	/// <param name="start">The start number.</param>
	/// <param name="end">The end number.</param>
	public AttrRange(SampleFormat initer, Aspose.Pcl.Creader.Attr.AttrName name, int start, int end)
		: base(initer)
	{
		base.gfnd = name;
		startIndex = start;
		endIndex = end;
	}

	/// <summary>
	/// Gets the start number.
	/// </summary>
	/// <returns>Returns start attribute value.</returns>
	public int GetRowIndex()
	{
		// Returns the start number despite the row name. GetColumnIndex returns the end.
		return startIndex;
	}

	/// <summary>
	/// Sets the start number.
	/// </summary>
	/// <param name="start">The start number.</param>
	public void SetRowIndex(int start)
	{
		startIndex = start;
	}

	/// <summary>
	/// Gets the end number.
	/// </summary>
	/// <returns>Returns end attribute value.</returns>
	public int GetColumnIndex()
	{
		return endIndex;
	}

	/// <summary>
	/// Sets the end number.
	/// </summary>
	/// <param name="first">The end number.</param>
	public void SetColumnIndex(int first)
	{
		endIndex = first;
	}
}

/// <summary>
/// Registry of type readers, kept ordered by their sequence number.
/// </summary>
internal sealed class HandlerRegistry2 : IComparer<srx>
{
	/// <summary>
	/// Stores a dictionary of type readers.
	/// </summary>
	private Dictionary<Type, srx> readersByType = new Dictionary<Type, srx>();

	/// <summary>
	/// Stores a list of type readers.
	/// </summary>
	private List<srx> readers = new List<srx>();

	/// <summary>
	/// Stores count of registered readers.
	/// </summary>
	private int readerCount;

	/// <summary>
	/// Initializes a new instance of the <see cref="T:HandlerRegistry2" /> class.
	/// </summary>
	public HandlerRegistry2()
	{
		DiscoverTypes();
	}

	/// <summary>
	/// Implements interface IComparer
	/// </summary>
	/// <param name="x">The x.</param>
	/// <param name="y">The y.</param>
	/// <returns>Integer representation of comparison result.</returns>
	public int Compare(srx x, srx y)
	{
		// The sort is descending. Readers numbered 5, 2 and 9 end up as 9, 5, 2, so FindMatch
		// tries the highest number first.
		if (x.__n5997c080c4322f2427da10b5() < y.__n5997c080c4322f2427da10b5())
		{
			return 1;
		}
		if (x.__n5997c080c4322f2427da10b5() > y.__n5997c080c4322f2427da10b5())
		{
			return -1;
		}
		return 0;
	}

	/// <summary>
	/// Accepts a label; nothing is registered.
	/// </summary>
	/// <param name="readers">The type Readers</param>
	public void RegisterLabel(string readers)
	{
	}

	/// <summary>
	/// Adds type reader to the collection.
	/// </summary>
	/// <param name="typeReader">The type Reader.</param>
	public void Register(srx typeReader)
	{
		Type readerType = typeReader.__n4b783284a020eb74e9680b5e();
		// Dictionary.Add throws on a type that is already registered, before the list changes, so
		// the dictionary and the list stay in step.
		readersByType.Add(readerType, typeReader);
		readers.Add(typeReader);
		// The list is re-sorted on every add. List.Sort is not stable, so readers with equal
		// numbers may come out in any order.
		readers.Sort(this);
		readerCount++;
	}

	/// <summary>
	/// Tries to identify a type reader for given element.
	/// </summary>
	/// <param name="reader">An element reader.</param>
	/// <param name="bitmap">An image for an element.</param>
	/// <returns>A type reader or null if specific reader is not found.</returns>
	public srx FindMatch(IPropertyBag3 reader, Image bitmap)
	{
		srx item = null;
		foreach (srx readAbi in readers)
		{
			if (readAbi.__neb3be507de68902baa1511a7(reader, bitmap))
			{
				item = readAbi;
				break;
			}
		}
		return item;
	}

	/// <summary>
	/// Performs discovery.
	/// </summary>
	private void DiscoverTypes()
	{
		// The result is not kept. GetTypes can still throw ReflectionTypeLoadException when a type
		// fails to load, and then the constructor fails.
		Assembly.GetExecutingAssembly().GetTypes();
	}
}

/// <summary>
/// Locates the folders to search on the current platform.
/// </summary>
internal static class DirectoryLocator
{
	private static readonly string[] macFolders;

	private static readonly string[] linuxFolders;

	static DirectoryLocator()
	{
		string[] array = new string[5]
		{
			StringTable5.Lookup(-844997302),
			StringTable5.Lookup(-844997277),
			StringTable5.Lookup(-844997260),
			StringTable5.Lookup(-844997353),
			StringTable5.Lookup(-844997336)
		};
		string[] array2 = new string[4]
		{
			StringTable5.Lookup(-844997154),
			StringTable5.Lookup(-844997143),
			StringTable5.Lookup(-844997245),
			StringTable5.Lookup(-844997209)
		};
		macFolders = array;
		linuxFolders = array2;
	}

	/// <summary>
	/// Gets the folders to search for the current environment.
	/// </summary>
	/// <returns>The folders to search.</returns>
	/// <exception cref="T:System.InvalidOperationException">The environment is not supported.</exception>
	public static string[] GetSearchPaths()
	{
		switch (mtg.dfnb())
		{
		// These two paths are returned without an existence check, unlike the Linux and Mac lists.
		case xob.drm_64bit:
			return new string[2]
			{
				mtg.dfnd(),
				mtg.dfne()
			};
		case xob.drm_linux:
			// Only folders that exist are returned, so the result can be empty.
			return FilterExisting(linuxFolders);
		case xob.drm_mac_os:
			return FilterExisting(macFolders);
		}
		// Any other platform throws.
		throw new InvalidOperationException(StringTable5.Lookup(-844997188));
	}

	private static string[] FilterExisting(string[] folders)
	{
		List<string> list = new List<string>();
		foreach (string val in folders)
		{
			if (System.IO.Directory.Exists(val))
			{
				list.Add(val);
			}
		}
		return list.ToArray();
	}
}

/// <summary>
/// Record that holds a single subsection and writes it when sections are present.
/// </summary>
internal sealed class SettingsRecord : RecordBase, IDataContainer
{
	/// <summary>
	/// Stores count of sections.
	/// </summary>
	private short sectionCount = 1;

	/// <summary>
	/// Stores the subsection.
	/// </summary>
	private CodedRecord subsection = new CodedRecord();

	/// <summary>
	/// Gets xref subsection.
	/// </summary>
	/// <returns>Returns subsection.</returns>
	public CodedRecord GetConfig()
	{
		return subsection;
	}

	/// <summary>
	/// Sets count of sections.
	/// </summary>
	/// <param name="sectionNum">Set count of sections.</param>
	public void SetFormatVersion(short sectionNum)
	{
		sectionCount = sectionNum;
	}

	/// <summary>
	/// Reads the object from a stream.
	/// </summary>
	/// <param name="br">Binary reader.</param>
	protected override void ReadFields(BinaryReader br)
	{
		// The count starts at 1, so the subsection is read and written by default, and zero or a
		// negative count skips it both ways. Reading uses the same test as writing, so set the
		// count to the value used when writing before reading.
		if (sectionCount > 0)
		{
			subsection.__ncc97784028a2a2ffc65b1930(br);
		}
	}

	/// <summary>
	/// Writes the object to a stream.
	/// </summary>
	/// <param name="bw">Binary writer.</param>
	protected override void WriteFields(BinaryWriter bw)
	{
		if (sectionCount > 0)
		{
			subsection.__ne615c8d6406eccdde53b4a9c(bw);
		}
	}

	/// <summary>
	/// Initializes a new instance of the <see cref="T:SettingsRecord" /> class.
	/// </summary>
	public SettingsRecord()
	{
	}

	/// <summary>
	/// Sets xref subsection.
	/// </summary>
	/// <param name="value">A subSection value.</param>
	public void SetConfig(CodedRecord value)
	{
		subsection = value;
	}
}

/// <summary>
/// Builds a point from the stored coordinates.
/// </summary>
internal sealed class BoundsFactory2 : FloatSignature
{
	/// <summary>
	/// Creates the point from the stored coordinates.
	/// </summary>
	/// <returns>
	/// Returns the created point.
	/// </returns>
	protected override PathPoint CreateRenderer()
	{
		// The pairs are swapped: with bavg {1, 2, 3, 4} the point is built from (3, 4, 1, 2). bavg
		// needs at least four elements.
		float xPos1 = base.bavg[2];
		float yPos1 = base.bavg[3];
		float xPos2 = base.bavg[0];
		float yPos2 = base.bavg[1];
		return new esf(xPos1, yPos1, xPos2, yPos2);
	}
}

/// <summary>
/// Holds a chain of content filters.
/// </summary>
internal sealed class ProviderChain : IMapper2
{
	/// <summary>
	/// Holds container of content filters.
	/// </summary>
	protected readonly IList<ContentFilter> providers = new List<ContentFilter>();

	/// <summary>
	/// Holds the owner document.
	/// </summary>
	private readonly CoreDocument owner;

	/// <summary>
	/// Initializes a new instance of <see cref="T:ProviderChain" /> class.
	/// </summary>
	/// <param name="transformBuilder">The owner document.</param>
	public ProviderChain(CoreDocument transformBuilder)
	{
		owner = transformBuilder;
		// The order sets the priority. Map reports the first filter that rejects, so the text
		// matcher is checked before the signature checker.
		AddProvider(CreateProvider(jth.btce));
		AddProvider(CreateProvider(jth.ndfh));
	}

	/// <summary>
	/// Finds the first filter that does not accept the given collection.
	/// </summary>
	/// <param name="allocationDirection">The collection to check.</param>
	/// <returns>
	/// Returns the name of that filter, or an empty name flagged as not found.
	/// </returns>
	public NamedFlag Map(INamedNodeCollection allocationDirection)
	{
		ContentFilter allocationObserver;
		foreach (ContentFilter observer in providers)
		{
			if (!observer.Accept(allocationDirection, owner))
			{
				allocationObserver = observer;
				return new NamedFlag(allocationObserver.GetName(), false);
			}
		}
		// Reached when every filter accepts, or when the chain is empty.
		return new NamedFlag(string.Empty, true);
	}

	/// <summary>
	/// Adds a concrete filter.
	/// </summary>
	/// <param name="allocationObserver">A filter to add.</param>
	protected void AddProvider(ContentFilter allocationObserver)
	{
		providers.Add(allocationObserver);
	}

	/// <summary>
	/// Creates a filter of the given kind.
	/// </summary>
	/// <param name="type">Kind of the filter to create.</param>
	/// <returns>Returns the new filter.</returns>
	protected static ContentFilter CreateProvider(jth type)
	{
		switch (type)
		{
		case jth.vnpb:
			return new zfx();
		case jth.btce:
			return new TextRuleMatcher();
		case jth.ndfh:
			return new SignatureChecker();
		default:
			// Kinds without a case throw.
			throw new NotImplementedException();
		}
	}
}

/// <summary>
/// Defines the font assigner.
/// </summary>
internal abstract class FontResolver
{
	/// <summary>
	/// Gets the font.
	/// </summary>
	/// <param name="fontName">Name of the font.</param>
	/// <param name="options">Font options.</param>
	/// <returns>The font, or null if it is not found.</returns>
	public abstract FontData2 __n739a4b898b8cb81dada6a74f(string fontName, FontStyle options);

	/// <summary>
	/// Gets a fallback font for the given options.
	/// </summary>
	/// <param name="options">Font options.</param>
	/// <returns>The font, or null if it is not found.</returns>
	internal abstract FontData2 GetFallbackFont(FontStyle options);

	/// <summary>
	/// Gets the default font.
	/// </summary>
	/// <returns>The font, or null if it is not found.</returns>
	internal abstract FontData2 GetDefaultFont();

	/// <summary>
	/// Gets the specified font created by font name and options.
	/// </summary>
	/// <param name="fontName">Name of the font.</param>
	/// <param name="options">Font options.</param>
	/// <param name="defaultFontName">Name of the default font.</param>
	/// <returns>The resolved font.</returns>
	/// <exception cref="T:System.InvalidOperationException">No font could be found.</exception>
	public FontData2 ResolveFont(string fontName, FontStyle options, string defaultFontName)
	{
		// Tries in order: the requested name, then the default name when the helper check passes,
		// then the fallback for the style, then the default font. This method never returns null.
		FontData2 font = __n739a4b898b8cb81dada6a74f(fontName, options);
		if (font == null && StreamCopier.beqi(defaultFontName))
		{
			font = __n739a4b898b8cb81dada6a74f(defaultFontName, options);
		}
		if (font == null)
		{
			font = GetFallbackFont(options);
		}
		if (font == null)
		{
			font = GetDefaultFont();
		}
		if (font == null)
		{
			throw new InvalidOperationException(StringTable5.Lookup(-843619139));
		}
		return font;
	}

	/// <summary>
	/// Initializes an instance of Font.
	/// </summary>
	/// <param name="fontName">The name of the font.</param>
	/// <param name="size">The size of the font.</param>
	/// <param name="options">The font options.</param>
	/// <returns>A font instance.</returns>
	public StyledFont CreateFont(string fontName, float size, FontStyle options)
	{
		// The cast picks the string overload, so the default name passed on is null.
		return CreateFont(fontName, size, options, (string)null);
	}

	/// <summary>
	/// Initializes an instance of Font.
	/// </summary>
	/// <param name="fontName">The name of the font.</param>
	/// <param name="size">The size of the font.</param>
	/// <param name="options">The font options.</param>
	/// <param name="unit">The unit of measure.</param>
	/// <returns>A font instance.</returns>
	public StyledFont CreateFont(string fontName, float size, FontStyle options, FontVariant unit)
	{
		// The default name passed on is null.
		return CreateFont(fontName, size, options, null, unit);
	}

	/// <summary>
	/// Initializes an instance of Font.
	/// </summary>
	/// <param name="fontName">The name of the font.</param>
	/// <param name="size">The size of the font.</param>
	/// <param name="options">The font options.</param>
	/// <param name="defaultName">Default name of font.</param>
	/// <returns>A font instance.</returns>
	public virtual StyledFont CreateFont(string fontName, float size, FontStyle options, string defaultName)
	{
		return new StyledFont(size, options, ResolveFont(fontName, options, defaultName));
	}

	/// <summary>
	/// Initializes an instance of Font.
	/// </summary>
	/// <param name="fontName">The name of the font.</param>
	/// <param name="size">The size of the font.</param>
	/// <param name="options">The font options.</param>
	/// <param name="defaultName">Default name of font.</param>
	/// <param name="unit">The unit of measure.</param>
	/// <returns>A font instance.</returns>
	public StyledFont CreateFont(string fontName, float size, FontStyle options, string defaultName, FontVariant unit)
	{
		return new StyledFont(size, options, ResolveFont(fontName, options, defaultName), unit);
	}
}
