/*
 * Applies one license stream to twelve library license objects in turn, with one private helper
 * per library. Each helper creates that library's License object, rewinds the shared stream to
 * position zero and passes it to SetLicense, so every library reads the stream from its start. The
 * helpers run in a fixed order and nothing is caught, so an exception from one SetLicense call
 * stops the libraries after it from being licensed.
 */
using System.IO;
using Aspose.Cells;
using ZenviNor;
using Aspose.Diagram;
using Aspose.Email;
using SelneNo;
using Aspose.Note;
using DraneZo;
using Aspose.PSD;
using Aspose.Slides;
using PribeVik;
using ZenbeMex;
using Aspose.Zip;

internal static class LicenseLoader
{
	/// <summary>
	/// The same stream object is passed to all twelve helpers and is neither closed nor disposed
	/// here, so the caller keeps ownership of it.
	/// </summary>
	public static void ApplyAllLicenses(ReadOnlyMemoryStream stream)
	{
		LicenseLoader.ApplyCellsLicense(stream);
		LicenseLoader.ApplyPdfLicense(stream);
		LicenseLoader.ApplySlidesLicense(stream);
		LicenseLoader.ApplyWordsLicense(stream);
		LicenseLoader.ApplyDiagramLicense(stream);
		LicenseLoader.ApplyEmailLicense(stream);
		LicenseLoader.ApplyTasksLicense(stream);
		LicenseLoader.ApplyImagingLicense(stream);
		LicenseLoader.ApplyCadLicense(stream);
		LicenseLoader.ApplyNoteLicense(stream);
		LicenseLoader.ApplyZipLicense(stream);
		LicenseLoader.ApplyPsdLicense(stream);
	}

	private static void ApplyCellsLicense(ReadOnlyMemoryStream stream)
	{
		Aspose.Cells.License license = new Aspose.Cells.License();
		// Without this rewind, the stream position would be wherever the previous SetLicense call
		// stopped reading. Each helper repeats the step, so the order of calls does not matter for
		// positioning.
		stream.Seek(0L, SeekOrigin.Begin);
		license.SetLicense(stream);
	}

	private static void ApplyPdfLicense(ReadOnlyMemoryStream stream)
	{
		DraneZo.License license = new DraneZo.License();
		stream.Seek(0L, SeekOrigin.Begin);
		license.SetLicense(stream);
	}

	private static void ApplySlidesLicense(ReadOnlyMemoryStream stream)
	{
		Aspose.Slides.License license = new Aspose.Slides.License();
		stream.Seek(0L, SeekOrigin.Begin);
		license.SetLicense(stream);
	}

	private static void ApplyWordsLicense(ReadOnlyMemoryStream stream)
	{
		ZenbeMex.License license = new ZenbeMex.License();
		stream.Seek(0L, SeekOrigin.Begin);
		license.SetLicense(stream);
	}

	private static void ApplyDiagramLicense(ReadOnlyMemoryStream stream)
	{
		Aspose.Diagram.License license = new Aspose.Diagram.License();
		stream.Seek(0L, SeekOrigin.Begin);
		license.SetLicense(stream);
	}

	private static void ApplyEmailLicense(ReadOnlyMemoryStream stream)
	{
		Aspose.Email.License license = new Aspose.Email.License();
		stream.Seek(0L, SeekOrigin.Begin);
		license.SetLicense(stream);
	}

	private static void ApplyTasksLicense(ReadOnlyMemoryStream stream)
	{
		PribeVik.License license = new PribeVik.License();
		stream.Seek(0L, SeekOrigin.Begin);
		license.SetLicense(stream);
	}

	private static void ApplyImagingLicense(ReadOnlyMemoryStream stream)
	{
		SelneNo.License license = new SelneNo.License();
		stream.Seek(0L, SeekOrigin.Begin);
		license.SetLicense(stream);
	}

	private static void ApplyCadLicense(ReadOnlyMemoryStream stream)
	{
		ZenviNor.License license = new ZenviNor.License();
		stream.Seek(0L, SeekOrigin.Begin);
		license.SetLicense(stream);
	}

	private static void ApplyNoteLicense(ReadOnlyMemoryStream stream)
	{
		Aspose.Note.License license = new Aspose.Note.License();
		stream.Seek(0L, SeekOrigin.Begin);
		license.SetLicense(stream);
	}

	private static void ApplyZipLicense(ReadOnlyMemoryStream stream)
	{
		Aspose.Zip.License license = new Aspose.Zip.License();
		stream.Seek(0L, SeekOrigin.Begin);
		license.SetLicense(stream);
	}

	private static void ApplyPsdLicense(ReadOnlyMemoryStream stream)
	{
		Aspose.PSD.License license = new Aspose.PSD.License();
		stream.Seek(0L, SeekOrigin.Begin);
		license.SetLicense(stream);
	}
}
