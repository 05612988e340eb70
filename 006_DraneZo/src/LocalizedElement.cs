/*
 * Holds a width, a height and a culture string for a page element owned by a PageLayout; these are
 * read from XML, copied between instances and cloned. Every constructor chains to the two-argument
 * one, which zeroes the size and stores the owner, and the others then set values or copy them
 * from a source. Visiting walks the children between the visitor's two calls, and Accept forwards
 * to the owner.
 */
using System;
using System.Xml;

internal sealed partial class LocalizedElement : ReportElementBase
{
	internal LocalizedElement(PageLayout owner, PageContext context, float height, float width, string culture = "en-US")
		: this(owner, context)
	{
		Width = width;
		Height = height;
		Culture = culture;
	}

	internal LocalizedElement(PageLayout owner, PageContext context, LocalizedElement source)
		: this(owner, context)
	{
		CopyFrom(source);
		futh(source, true);
	}

	internal LocalizedElement(PageLayout owner, PageContext context)
		: base(context, bqh.Page)
	{
		Width = 0f;
		Height = 0f;
		ownerReport = owner;
	}

	internal override void ReadXml(XmlElement element)
	{
		// The attribute must be present: XmlAttributeCollection's indexer returns null for a
		// missing name, and reading .Value would then throw. An empty value falls back to a table
		// string for the namespace.
		string value = element.Attributes[StringTable.foup(619614939)].Value;
		ownerReport.dkfi().flrm().AddNamespace(StringTable.foup(619090568), (!string.IsNullOrEmpty(value)) ? value : StringTable.foup(619308628));
		bool logging = emmu.gdxz();
		if (logging)
		{
			ElementFactory.ebdi(DateTime.Now.ToString() + StringTable.foup(619090564) + emmu.gdzh().Key.ToString() + StringTable.foup(619090543));
		}
		// gdya and gdyb bracket the whole read; the timestamped lines before and after it are
		// written only when gdxz() is true.
		emmu.gdya();
		emmu.gdyn(this, element);
		Width = ElementFactory.ebeb(element, StringTable.foup(619624877), 0f, true);
		Height = ElementFactory.ebeb(element, StringTable.foup(619619981), 0f, true);
		Culture = ElementFactory.ebed(element, StringTable.foup(619597250), true);
		// Missing size attributes default to 0f, and an empty or absent culture falls back to a
		// table string.
		Culture = ((!string.IsNullOrEmpty(Culture)) ? Culture : StringTable.foup(619632502));
		base.ReadXml(element);
		fuuc(new jay(true), element);
		emmu.gdyb();
		if (emmu.gdxz())
		{
			ElementFactory.ebdi(DateTime.Now.ToString() + StringTable.foup(619090554) + emmu.gdzh().Key.ToString() + StringTable.foup(619090543));
		}
	}

	internal override void Visit(ShapeVisitor visitor)
	{
		// When the first visitor call returns false, both the children and the closing call are
		// skipped.
		bool flag = !visitor.__n7ab2355676a57cbb025dafae(this);
		if (!flag)
		{
			base.fuuc(visitor);
			visitor.__na4f03f6327b05f7807ada3f7(this);
		}
	}

	internal PageLayout GetOwner()
	{
		return ownerReport;
	}

	public float GetWidth()
	{
		return Width;
	}

	public void SetWidth(float width)
	{
		Width = width;
	}

	public float GetHeight()
	{
		return Height;
	}

	public void SetHeight(float height)
	{
		Height = height;
	}

	public string GetCulture()
	{
		return Culture;
	}

	public void SetCulture(string culture)
	{
		Culture = culture;
	}

	internal override void Accept(rup visitor)
	{
		ownerReport.__n943f05fde8bd7874276801c1(visitor);
	}

	public LocalizedElement CloneTyped()
	{
		return (LocalizedElement)__n8a01598f886420f771a285e5(true, emmu, null, -1);
	}

	internal override ReportElementBase Clone(bool deep, PageContext context, ReportElementBase parent, int index)
	{
		emne();
		// The clone keeps this element's owner but takes the given context.
		LocalizedElement clone = new LocalizedElement(ownerReport, context);
		clone.CopyFrom(this);
		clone.futh(this, true);
		return clone;
	}

	internal override void CopyFrom(AnchorBase source)
	{
		LocalizedElement other = (LocalizedElement)source;
		Width = other.Width;
		Height = other.Height;
		Culture = other.Culture;
	}
}
