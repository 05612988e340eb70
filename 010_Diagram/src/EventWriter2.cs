/*
 * Reads and writes the event cells of an Event through the ElementBase framework. CreateTriggers
 * registers five element names, each with two invokers built from this object and a string.
 * ReadEventDetails walks the child elements and sends six names to the matching Write* helper,
 * which hands one Event field to WriteEventField. WriteEventsByName writes five fields under names
 * given by the caller. ReadDel and WriteDel move the Del attribute between the XML and the event.
 */
using Aspose.Diagram;

internal class EventWriter2 : ElementBase
{
	private Event evt;

	public EventWriter2(Event evt, DisposableBase2 owner) : base(evt.GetOwner(), owner)
	{
		this.evt = evt;
	}

	/// <summary>
	/// Each Register call pairs one element name with an array of two invokers; five names are
	/// registered here.
	/// </summary>
	protected override void CreateTriggers()
	{
		this.GetRegistry().Register(StringTable.GetString2(-231451296), new MethodInvoker[]
		{
			new MethodInvoker(this, StringTable.GetString2(-231451362)),
			new MethodInvoker(this, StringTable.GetString2(-231451236))
		});
		this.GetRegistry().Register(StringTable.GetString2(-231451274), new MethodInvoker[]
		{
			new MethodInvoker(this, StringTable.GetString2(-231451160)),
			new MethodInvoker(this, StringTable.GetString2(-231451538))
		});
		this.GetRegistry().Register(StringTable.GetString2(-231451324), new MethodInvoker[]
		{
			new MethodInvoker(this, StringTable.GetString2(-231451142)),
			new MethodInvoker(this, StringTable.GetString2(-231451528))
		});
		this.GetRegistry().Register(StringTable.GetString2(-231451312), new MethodInvoker[]
		{
			new MethodInvoker(this, StringTable.GetString2(-231451198)),
			new MethodInvoker(this, StringTable.GetString2(-231451584))
		});
		this.GetRegistry().Register(StringTable.GetString2(-231451359), new MethodInvoker[]
		{
			new MethodInvoker(this, StringTable.GetString2(-231451217)),
			new MethodInvoker(this, StringTable.GetString2(-231451603))
		});
	}

	protected override void ReadEventDetails()
	{
		TokenReader token = new TokenReader();
		// Loops over the child elements under the given element name; a token whose name is null
		// or matches none of the six cases is skipped.
		while (this.GetXmlReader().MoveToNextChild(token, StringTable.GetString2(-231450968)))
		{
			string obj;
			if ((obj = token.GetName()) != null)
			{
				if (obj == StringTable.GetString2(-231451296))
				{
					this.WriteData();
				}
				else if (obj == StringTable.GetString2(-231451274))
				{
					this.WriteText();
				}
				else if (obj == StringTable.GetString2(-231451324))
				{
					this.WriteDblClick();
				}
				else if (obj == StringTable.GetString2(-231451312))
				{
					this.WriteXfMod();
				}
				else if (obj == StringTable.GetString2(-231451359))
				{
					this.WriteDrop();
				}
				else if (obj == StringTable.GetString2(-231451343))
				{
					this.WriteMultiDrop();
				}
			}
		}
	}

	/// <summary>
	/// The field written for each name is set by the helper's body: the first name goes with
	/// TheData, the second with TheText, then EventDblClick, EventXFMod and EventDrop for the
	/// fifth.
	/// </summary>
	protected override void WriteEventsByName()
	{
		this.WriteNamedMultiDrop(StringTable.GetString2(-231451296));
		this.WriteNamedData(StringTable.GetString2(-231451274));
		this.WriteNamedText(StringTable.GetString2(-231451324));
		this.WriteNamedDblClick(StringTable.GetString2(-231451312));
		this.WriteNamedXfMod(StringTable.GetString2(-231451359));
	}

	protected override void ReadDel()
	{
		this.evt.Del = this.GetXmlReader().ReadAttribute(StringTable.GetString2(-231419205), this.evt.Del);
	}

	protected override void WriteDel()
	{
		this.GetXmlWriter().WriteAttribute(StringTable.GetString2(-231419205), this.evt.Del);
	}

	/// <summary>
	/// Each of these six helpers passes exactly one Event field to WriteEventField, with no name of
	/// its own.
	/// </summary>
	public void WriteMultiDrop()
	{
		this.WriteEventField(this.evt.EventMultiDrop);
	}

	public void WriteData()
	{
		this.WriteEventField(this.evt.TheData);
	}

	public void WriteText()
	{
		this.WriteEventField(this.evt.TheText);
	}

	public void WriteDblClick()
	{
		this.WriteEventField(this.evt.EventDblClick);
	}

	public void WriteXfMod()
	{
		this.WriteEventField(this.evt.EventXFMod);
	}

	public void WriteDrop()
	{
		this.WriteEventField(this.evt.EventDrop);
	}

	/// <summary>
	/// The WriteNamed* helpers take the element name from the caller, so WriteEventsByName alone
	/// decides which name each field is written under.
	/// </summary>
	public void WriteNamedMultiDrop(string name)
	{
		this.WriteEventField(name, this.evt.TheData);
	}

	public void WriteNamedData(string name)
	{
		this.WriteEventField(name, this.evt.TheText);
	}

	public void WriteNamedText(string name)
	{
		this.WriteEventField(name, this.evt.EventDblClick);
	}

	public void WriteNamedDblClick(string name)
	{
		this.WriteEventField(name, this.evt.EventXFMod);
	}

	public void WriteNamedXfMod(string name)
	{
		this.WriteEventField(name, this.evt.EventDrop);
	}
}
