/*
 * Saves a workbook in the zip-based Office Open XML formats, and can also pack a single shape or a
 * workbook's exported items into a zip archive. The constructor normalizes the save options and
 * the sheet types. PrepareSave sets the archive format and compression before content is written,
 * and WriteDocumentSignature registers extra parts. Close then decides whether the package goes
 * straight to the stream, through encryption, or through repackaging.
 */
using static adg;
using System.IO;
using Aspose.Cells;
using Aspose.Cells.Charts;
using Aspose.Cells.Drawing;
/// <summary>
///  专门用于写Excel2007的格式
/// </summary>
internal sealed class ShapeWriter2 : WorkbookWriter2
{
	internal ShapeWriter2(Workbook book, FileFormatType fft, SaveOptions options) : base(book, options)
	{
		// Options is converted to OoxmlSaveOptions; other option types are carried over through
		// cdfm.
		if (options == null)
		{
			Options = new OoxmlSaveOptions();
		}
		else if (options is OoxmlSaveOptions)
		{
			Options = options;
		}
		else
		{
			Options = new OoxmlSaveOptions();
			Options.cdfm(options);
		}
		Format = fft;
		if (fft == FileFormatType.Xlsm || fft == FileFormatType.Xltm || fft == FileFormatType.Xlam)
		{
			IsMacroEnabled = true;
		}
		else
		{
			// For formats other than Xlsm, Xltm and Xlam, BIFF4 macro sheets are turned into plain
			// worksheets and their formulas are removed, which changes the workbook being saved.
			foreach (Worksheet sheet in book.Worksheets)
			{
				if (sheet.Type == SheetType.BIFF4Macro)
				{
					sheet.Type = SheetType.Worksheet;
					sheet.Cells.RemoveFormulas();
				}
			}
		}
	}
	public override void Close(Stream stream)
	{
		WorkbookSettings settings = Book.Settings;
		string password = settings.Password;
		// Even with no explicit password, a default-encrypted, protected workbook with a nonzero
		// bmuw() count is encrypted with a fixed fallback password.
		if (string.IsNullOrEmpty(password) && settings.IsDefaultEncrypted && settings.IsProtected && Book.Worksheets.cjca.bmuw() != 0)
		{
			password = "VelvetSweatshop";
		}
		Stream target = stream;
		bool repackage = false;
		if (string.IsNullOrEmpty(password))
		{
			OoxmlSaveOptions ooxmlOptions = Options as OoxmlSaveOptions;
			if (ooxmlOptions != null && ooxmlOptions.cgcg)
			{
				repackage = true;
				target = CellsHelper.CustomImplementationFactory.CreateMemoryStream();
			}
		}
		else
		{
			//需要加密
			target = CellsHelper.CustomImplementationFactory.CreateMemoryStream();
		}
		// The package is written either straight to stream or to a memory buffer; encryption and
		// repackaging both read from that buffer, write the final bytes to stream, and then close
		// the buffer.
		SaveTo(target);
		if (!string.IsNullOrEmpty(password))
		{
			WorkbookEncryption2.EncryptWorkbook(stream, (MemoryStream)target
			   , password, settings.cixb(), Book.Worksheets, Options);
			target.Close();
		}
		else if (repackage)
		{
			// Repackaging happens only when cgcg is set and no password applies.
			PackageCopier copier = new PackageCopier(SaveContext.cano, target);
			copier.WriteDocument(stream);
			stream.Flush();
			target.Close();
		}
	}
	internal static void WriteShapeToStream(Shape shape, Stream outstream, bool isSaveAsTiff, SaveOptions options)
	{
		if (options == null)
		{
			options = new XlsSaveOptions();
		}
		ArchiveEntryStream archive = new ArchiveEntryStream(outstream);
		archive.SetCompressionMethod(CompressionMethod.Normal);
		archive.SetArchiveFormat(ArchiveFormat.Zip);
		ExportContext7 context = new ExportContext7(shape, isSaveAsTiff, options);
		WriteItems(archive, context.cang);
		archive.Flush();
		archive.Finish();
	}
	internal static Stream SaveWorkbookToMemory(Workbook book, SaveOptions options)
	{
		if (options == null)
		{
			options = new XlsSaveOptions();
		}
		ExportContext7 context = new ExportContext7();
		context.InitializeFromWorkbook(book, true, options);
		// When caox is empty the method returns null; otherwise the stream is rewound to 0 so that
		// callers read from the start.
		if (context.caox != null && context.caox.Count > 0)
		{
			MemoryStream memory = new MemoryStream();
			ArchiveEntryStream archive = new ArchiveEntryStream(memory);
			archive.SetCompressionMethod(CompressionMethod.Normal);
			archive.SetArchiveFormat(ArchiveFormat.Zip);
			WriteItems(archive, context.cang);
			archive.Flush();
			archive.Finish();
			memory.Seek(0, SeekOrigin.Begin);
			return memory;
		}
		return null;
	}
	internal override void WriteDocumentSignature()
	{
		// Nothing is registered when there is no part collection; otherwise the parts are listed
		// before the base method runs, and the ribbon and tp parts are added only when their data
		// exists.
		if (PartCollection == null)
		{
			return;
		}
		if (Book.RibbonXml != null && Book.RibbonXml.Length > 0)
		{
			HasPart("$_RIBBON_$_");
			HasPart("m.customUI");
		}
		if (Book.ciru != null && Book.ciru.bcjr != null)
		{
			HasPart("m.xl/cm/tp.xml");
		}
		HasPart("m.xl/cm/wb.xml");
		HasPart("m.xl/cm/ss.xml");
		if (!Book.cirt.ciuu.cfkd)
		{
			CopyPart("m.xl/cm/ql.xml", "m.xl/cm/ql.xml");
		}
		CopyPart("m.xl/cm/ttsssh.xml", "m.xl/cm/ttsssh.xml");
		base.WriteDocumentSignature();
	}
	internal override void PrepareSave()
	{
		base.PrepareSave();
		OoxmlSaveOptions ooxmlOptions = Options as OoxmlSaveOptions;
		if (ooxmlOptions != null)
		{
			// Zip64 is used only when EnableZip64 is set, and the compression method is cgcl cast
			// to CompressionMethod; options of other types fall back to plain Zip with Normal
			// compression.
			if (ooxmlOptions.EnableZip64)
			{
				ContentWriter.SetArchiveFormat(ArchiveFormat.Zip64);
			}
			else
			{
				ContentWriter.SetArchiveFormat(ArchiveFormat.Zip);
			}
			ContentWriter.SetCompressionMethod((CompressionMethod)ooxmlOptions.cgcl);
		}
		else
		{
			ContentWriter.SetArchiveFormat(ArchiveFormat.Zip);
			ContentWriter.SetCompressionMethod(CompressionMethod.Normal);
		}
	}
	public override int Count()
	{
		return 16777238;
	}
}
