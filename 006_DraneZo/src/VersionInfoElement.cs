using System;

internal sealed class VersionInfoElement : LayoutElementBase
{
	private string companyName;

	private string legalCopyright;

	private string productName;

	private string trademark;

	private string comments;

	private string privateBuild;

	private string specialBuild;

	private string fileVersion;

	/// <summary>
	/// If no date is set, Render writes DateTime.MinValue.
	/// </summary>
	private DateTime buildDate = DateTime.MinValue;

	public VersionInfoElement(DocumentContext5 context)
		: base(context)
	{
	}

	internal string GetCompanyName()
	{
		return companyName;
	}

	internal void SetCompanyName(string value)
	{
		companyName = value;
	}

	internal string GetLegalCopyright()
	{
		return legalCopyright;
	}

	internal void SetLegalCopyright(string value)
	{
		legalCopyright = value;
	}

	internal string GetProductName()
	{
		return productName;
	}

	internal void SetProductName(string value)
	{
		productName = value;
	}

	internal string GetTrademark()
	{
		return trademark;
	}

	internal void SetTrademark(string value)
	{
		trademark = value;
	}

	internal string GetComments()
	{
		return comments;
	}

	internal void SetComments(string value)
	{
		comments = value;
	}

	internal string GetPrivateBuild()
	{
		return privateBuild;
	}

	internal void SetPrivateBuild(string value)
	{
		privateBuild = value;
	}

	internal string GetSpecialBuild()
	{
		return specialBuild;
	}

	internal void SetSpecialBuild(string value)
	{
		specialBuild = value;
	}

	internal DateTime GetBuildDate()
	{
		return buildDate;
	}

	internal void SetBuildDate(DateTime value)
	{
		buildDate = value;
	}

	internal string GetFileVersion()
	{
		return fileVersion;
	}

	internal void SetFileVersion(string value)
	{
		fileVersion = value;
	}

	public override void Render(AttributeWriter writer)
	{
		// The segment, element push and attribute block are opened in this order; EndAttributes
		// and PopElement close the last two in reverse.
		writer.BeginSegment(CreateSegment());
		writer.PushElement(this);
		writer.BeginAttributes();
		// Padded with spaces to at least 30 characters, so "Tool" is written followed by 26
		// spaces; longer names are not cut. A null product name throws NullReferenceException
		// here.
		writer.WriteAttribute(StringTable5.Lookup(-845083946), productName.PadRight(30));
		// string.Format writes a null file version as an empty string, so an unset version still
		// produces the attribute.
		writer.WriteAttribute(StringTable5.Lookup(-845082917), string.Format(StringTable5.Lookup(-845089513), fileVersion));
		writer.WriteAttribute(StringTable5.Lookup(-845089562), StringTable5.Lookup(-845086264));
		writer.WriteAttribute(StringTable5.Lookup(-845089386), string.Format(StringTable5.Lookup(-845088962), companyName));
		writer.WriteAttribute(StringTable5.Lookup(-845083931), string.Format(StringTable5.Lookup(-845088962), legalCopyright));
		writer.WriteOptionalAttribute(StringTable5.Lookup(-845083916), trademark);
		writer.WriteOptionalAttribute(StringTable5.Lookup(-845084031), comments);
		writer.WriteOptionalAttribute(StringTable5.Lookup(-845084015), privateBuild);
		writer.WriteOptionalAttribute(StringTable5.Lookup(-845083997), specialBuild);
		writer.WriteAttribute(StringTable5.Lookup(-845083977), buildDate);
		writer.EndAttributes();
		writer.PopElement();
	}
}
