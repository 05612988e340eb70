/*
 * Holds a list of vCard contacts. LoadDocument reads them from the source stream with the encoding
 * from the load options. The document reports a single page no matter how many contacts it holds.
 */
using System.Collections.Generic;
using System.Text;
using Aspose.Email.PersonalInfo.VCard;
using GalnoRas.Conversion;
using GalnoRas.Conversion.Contracts;
using GalnoRas.Conversion.Options.Convert;
using GalnoRas.Conversion.Options.Load;

internal sealed class VcfDocument : LoadedDocument<List<VCardContact>>
{
	internal VcfDocument(ConvertRequestBuilder cfg) : base(cfg, new ConverterRegistry())
	{
	}

	internal VcfDocument(ConvertRequestBuilder cfg, LoadSettings loadSettings) : base(cfg, loadSettings)
	{
	}

	public override void LoadDocument()
	{
		VCardLoadOptions vcardLoadOptions = new VCardLoadOptions();
		// The load options must be VcfLoadOptions; any other type throws InvalidCastException
		// here.
		vcardLoadOptions.PreferredEncoding = ((VcfLoadOptions)base.GetLoadOptions()).Encoding;
		this.document = DocumentLoader2.LoadVCardContacts(base.GetSourceStream(), vcardLoadOptions);
	}

	public override IDocumentInfo GetDocumentInfo()
	{
		return new VcfDocumentInfo(base.GetDocument(), base.GetSourceFileType(), base.GetSourceSize());
	}

	/// <summary>
	/// Fixed at one, so page-based callers treat all contacts as one page.
	/// </summary>
	public override int GetPageCount2()
	{
		return 1;
	}
}
