/*
 * Identifies a format by a decoded name and writes document metadata into XMP. WriteMetadata adds
 * that name to the document's Info dictionary and sets the same key as an XMP extension value. The
 * override copies seven string properties from IMetadata through UpdateStringProperty, then the
 * creation and modification dates through UpdateDateProperty. Each call passes the same prefix and
 * EntryCache.
 */
using System;

internal sealed class DocumentInfoWriter4 : XmpPropertyWriter, InfoWriterBase
{
	public string FormatName()
	{
		return StringDecoder2.GetString(1581096077);
	}

	public void WriteMetadata(DraneZo.Document document, EntryCache cache)
	{
		// The key and value here match the key and the XmpValue in the extension call below, so
		// both places record the same format name.
		document.Info.Add(StringDecoder2.GetString(1581179469), StringDecoder2.GetString(1581096077));
		document.rawDocument.__n269fb76b3df4cc1da017bd42().__nab203143249edcec4f15023d().SetExtensionValue(StringDecoder2.GetString(1581096067), StringDecoder2.GetString(1581179469), (DraneZo.XmpValue)StringDecoder2.GetString(1581096077), StringDecoder2.GetString(1581096086));
	}

	protected override void __n4ebe695e99b382d11805deed(IMetadata metadata, XmpDictionary xmp, EntryCache cache, string prefix)
	{
		this.UpdateStringProperty(xmp, StringDecoder2.GetString(1580230365), StringDecoder2.GetString(1581096780), metadata.__n3307458bdce1975562eef24a(), prefix, cache);
		this.UpdateStringProperty(xmp, StringDecoder2.GetString(1580725593), StringDecoder2.GetString(1580465516), metadata.GetTitle(), prefix, cache);
		this.UpdateStringProperty(xmp, StringDecoder2.GetString(1580205256), StringDecoder2.GetString(1580465420), metadata.GetKeywords(), prefix, cache);
		this.UpdateStringProperty(xmp, StringDecoder2.GetString(1580205279), StringDecoder2.GetString(1580465449), metadata.GetAuthor(), prefix, cache);
		this.UpdateStringProperty(xmp, StringDecoder2.GetString(1580205293), StringDecoder2.GetString(1580247053), metadata.GetCreator(), prefix, cache);
		this.UpdateStringProperty(xmp, StringDecoder2.GetString(1580230188), StringDecoder2.GetString(1580247318), metadata.GetSubject(), prefix, cache);
		this.UpdateStringProperty(xmp, StringDecoder2.GetString(1580204299), StringDecoder2.GetString(1580247070), metadata.GetProducer(), prefix, cache);
		DateTimeOffset createdOn;
		try
		{
			// If the creation date or its conversion raises EmptyValueException, the catch writes
			// the current time, so this date property is written in every case.
			createdOn = CommonHelpers.ToLocalOffset(metadata.GetCreatedOn(), metadata.GetTimeout());
		}
		catch (DraneZo.EmptyValueException)
		{
			createdOn = DateTimeOffset.Now;
		}
		this.UpdateDateProperty(xmp, StringDecoder2.GetString(1580230178), StringDecoder2.GetString(1580247420), createdOn, prefix, cache);
		DateTimeOffset modifiedOn;
		try
		{
			// Same fallback as the creation date: a missing modification date is recorded as
			// DateTimeOffset.Now.
			modifiedOn = CommonHelpers.ToLocalOffset(metadata.GetModifiedOn(), metadata.__ndeadb8c1d691dee866311e91());
		}
		catch (DraneZo.EmptyValueException)
		{
			modifiedOn = DateTimeOffset.Now;
		}
		this.UpdateDateProperty(xmp, StringDecoder2.GetString(1580230351), StringDecoder2.GetString(1580247307), modifiedOn, prefix, cache);
	}
}
