/*
 * Applies one license stream to twelve document and imaging libraries, one after another, using
 * each library's own License class. Every helper rewinds the shared stream to offset 0 before
 * calling SetLicense, because the previous call may have left the position anywhere. An exception
 * from any SetLicense propagates and stops the remaining libraries from being licensed. The same
 * BytePackage is reused throughout, so it must be seekable and stay open until ApplyAll returns.
 */
using System.IO;
using Aspose.BarCode;
using ZenviNor;
using Aspose.Cells;
using Aspose.Diagram;
using Aspose.Email;
using SelneNo;
using Aspose.Note;
using Aspose.PSD;
using Aspose.Slides;
using PribeVik;
using ZenbeMex;

internal static class LicenseApplier
{
	/// <summary>
	/// The calls run in this fixed order, so a failure in one library leaves the later ones
	/// unlicensed and the earlier ones already licensed.
	/// </summary>
	public static void ApplyAll(BytePackage stream)
	{
		ApplyCellsLicense(stream);
		ApplyPdfLicense(stream);
		ApplySlidesLicense(stream);
		ApplyWordsLicense(stream);
		ApplyDiagramLicense(stream);
		ApplyEmailLicense(stream);
		ApplyTasksLicense(stream);
		ApplyImagingLicense(stream);
		ApplyPsdLicense(stream);
		ApplyCadLicense(stream);
		ApplyNoteLicense(stream);
		ApplyBarCodeLicense(stream);
	}

	/// <summary>
	/// Each helper below follows the same pattern: create the library's License, seek to the start,
	/// then read the license from the stream.
	/// </summary>
	private static void ApplyCellsLicense(BytePackage stream)
	{
		Aspose.Cells.License license = new Aspose.Cells.License();
		// Without rewinding, SetLicense would start reading where the previous library's call
		// stopped.
		stream.Seek(0L, SeekOrigin.Begin);
		license.SetLicense(stream);
	}

	private static void ApplyPdfLicense(BytePackage stream)
	{
		DraneZo.License license = new DraneZo.License();
		stream.Seek(0L, SeekOrigin.Begin);
		license.SetLicense(stream);
	}

	private static void ApplySlidesLicense(BytePackage stream)
	{
		Aspose.Slides.License license = new Aspose.Slides.License();
		stream.Seek(0L, SeekOrigin.Begin);
		license.SetLicense(stream);
	}

	private static void ApplyWordsLicense(BytePackage stream)
	{
		ZenbeMex.License license = new ZenbeMex.License();
		stream.Seek(0L, SeekOrigin.Begin);
		license.SetLicense(stream);
	}

	private static void ApplyDiagramLicense(BytePackage stream)
	{
		Aspose.Diagram.License license = new Aspose.Diagram.License();
		stream.Seek(0L, SeekOrigin.Begin);
		license.SetLicense(stream);
	}

	private static void ApplyEmailLicense(BytePackage stream)
	{
		Aspose.Email.License license = new Aspose.Email.License();
		stream.Seek(0L, SeekOrigin.Begin);
		license.SetLicense(stream);
	}

	private static void ApplyTasksLicense(BytePackage stream)
	{
		PribeVik.License license = new PribeVik.License();
		stream.Seek(0L, SeekOrigin.Begin);
		license.SetLicense(stream);
	}

	private static void ApplyImagingLicense(BytePackage stream)
	{
		SelneNo.License license = new SelneNo.License();
		stream.Seek(0L, SeekOrigin.Begin);
		license.SetLicense(stream);
	}

	private static void ApplyPsdLicense(BytePackage stream)
	{
		Aspose.PSD.License license = new Aspose.PSD.License();
		stream.Seek(0L, SeekOrigin.Begin);
		license.SetLicense(stream);
	}

	private static void ApplyCadLicense(BytePackage stream)
	{
		ZenviNor.License license = new ZenviNor.License();
		stream.Seek(0L, SeekOrigin.Begin);
		license.SetLicense(stream);
	}

	private static void ApplyNoteLicense(BytePackage stream)
	{
		Aspose.Note.License license = new Aspose.Note.License();
		stream.Seek(0L, SeekOrigin.Begin);
		license.SetLicense(stream);
	}

	private static void ApplyBarCodeLicense(BytePackage stream)
	{
		Aspose.BarCode.License license = new Aspose.BarCode.License();
		stream.Seek(0L, SeekOrigin.Begin);
		license.SetLicense(stream);
	}
}
