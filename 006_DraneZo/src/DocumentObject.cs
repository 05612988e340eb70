/*
 * Base for objects written as sections through a PdfDocumentWriter. ResetState opens a section
 * named by prefix, writes the fixed entries, lets the subclass add its own through WriteEntries,
 * closes the section and only then calls OnWritten. SetWidths writes a 256-entry width list under
 * a name the section refers to, and WriteIndex writes a separate 257-entry list of code names.
 * GetName2 and ComposeKey can be overridden to change the names used.
 */
using System;

internal abstract class DocumentObject : GlyphRenderer2
{
	protected internal PdfDocumentWriter Context;

	private SectionWriter5 section;

	private string prefix;

	private CallbackRegistry registry;

	internal ConfigTable owner;

	private bool flagged;

	protected internal abstract string GetTypeName();

	protected internal abstract void WriteEntries(SectionWriter5 section);

	protected internal abstract void OnWritten();

	public DocumentObject(PdfDocumentWriter pdfStructureAdapter, string prefix, CallbackRegistry settings, ConfigTable options)
	{
		Context = pdfStructureAdapter;
		this.prefix = prefix;
		registry = settings;
		owner = options;
	}

	protected internal virtual string GetName2()
	{
		return prefix;
	}

	public bool IsFlagged()
	{
		return flagged;
	}

	public void SetFlagged(bool value)
	{
		flagged = value;
	}

	protected internal override void ResetState()
	{
		section = Context.__n6abeb56fcec36c9c1ec634ec(prefix);
		section.Write(StringDecoder2.GetString(1580725613), Context.__nd98743de65af039bc802a614(StringDecoder2.GetString(1580727635)));
		section.Write(StringDecoder2.GetString(1580230355), Context.__nd98743de65af039bc802a614(GetTypeName()));
		section.Write(StringDecoder2.GetString(1580722739), Context.__nd98743de65af039bc802a614(GetName2()));
		// The 0 and 255 entries match the 256 codes covered by SetWidths and WriteIndex.
		section.Write(StringDecoder2.GetString(1580230369), 0);
		section.Write(StringDecoder2.GetString(1580230385), 255);
		// FontResourceWriter instances get no registered entry; every other object registers its
		// formatter with NameTableSerializer as the callback.
		if (!(this is FontResourceWriter))
		{
			section.Write(StringDecoder2.GetString(1580571784), registry.Register(GetFormatter(), (CallbackRegistry.IRegistrationCallback)NameTableSerializer.GetInstance()));
		}
		// Refers to the name prefix plus the same suffix that SetWidths writes its list under.
		section.Write(StringDecoder2.GetString(1580230278), Context.__na55a13cd94c665dc56851789(prefix + StringDecoder2.GetString(1580230278)));
		WriteEntries(section);
		// The section is closed before OnWritten runs, so subclasses react after all entries are
		// out.
		Context.__nd7e435e8ab07035f6ae380b3(section);
		OnWritten();
	}

	protected internal override void EndRender()
	{
	}

	protected internal override void SetWidths(double[] widths)
	{
		// Expects at least 256 widths. Each is rounded with Math.Round's default to-even rule, so
		// 2.5 becomes 2 and 3.5 becomes 4.
		object[] array = new object[256];
		for (int i = 0; i < array.Length; i++)
		{
			array[i] = (int)Math.Round(widths[i]);
		}
		Context.WriteOperator(prefix + StringDecoder2.GetString(1580230278), array);
	}

	protected internal override void LoadFormat(IStringFormatter2 formatter)
	{
	}

	public static void WriteIndex(PdfDocumentWriter writer, string name, IStringFormatter2 formatter)
	{
		SectionWriter5 section = writer.__n6abeb56fcec36c9c1ec634ec(name);
		section.Write(StringDecoder2.GetString(1580725613), writer.__nd98743de65af039bc802a614(StringDecoder2.GetString(1580571784)));
		// Slot 0 holds the starting code 0, followed by one name per code from 0 to 255; codes
		// without a name get a fixed fallback name.
		object[] array = new object[257];
		array[0] = 0;
		for (int i = 0; i < 256; i++)
		{
			string code = formatter.NameForCode(i);
			array[i + 1] = ((code == null) ? writer.__nd98743de65af039bc802a614(StringDecoder2.GetString(1580668227)) : writer.__nd98743de65af039bc802a614(code));
		}
		section.WriteList(StringDecoder2.GetString(1580212074), array);
		writer.__nd7e435e8ab07035f6ae380b3(section);
	}

	protected internal virtual string ComposeKey(string name)
	{
		return StringDecoder2.GetString(1580230293) + prefix + StringDecoder2.GetString(1580706436) + name;
	}
}
