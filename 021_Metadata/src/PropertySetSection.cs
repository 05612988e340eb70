/*
 * Loads one property-set section: it reads the section offset from a SectionSource, fetches the
 * bytes found there and parses them into an array of properties. FormatId returns the same static
 * FormatGuid for every instance.
 */
using System;
using System.Collections.Generic;
using System.IO;

internal sealed class PropertySetSection : PropertySetBase
{
	public override Guid FormatId()
	{
		return PropertySetSection.FormatGuid;
	}

	public uint GetSectionOffset()
	{
		return this.sectionOffset;
	}

	private void SetSectionOffset(uint a)
	{
		this.sectionOffset = a;
	}

	public PropertyItem[] GetProperties()
	{
		return this.properties;
	}

	private void SetProperties(PropertyItem[] a)
	{
		this.properties = a;
	}

	protected override void LoadProperties(SectionSource a)
	{
		// lok and loh are called only for their effect on a, before loi supplies the section
		// offset.
		a.lok();
		a.loh();
		this.SetSectionOffset(a.loi());
		PropertyReader propertyReader = new PropertyReader(new MemoryStream(a.hsg(this.GetSectionOffset())));
		List<PropertyEntry> list = propertyReader.gta();
		PropertyItem[] array = new PropertyItem[list.Count];
		int num = 0;
		foreach (PropertyEntry entry in list)
		{
			array[num++] = entry;
		}
		this.SetProperties(array);
	}

	public static readonly Guid FormatGuid = new Guid(StringLookup.goo(-510351488));

	private uint sectionOffset;

	private PropertyItem[] properties;
}
