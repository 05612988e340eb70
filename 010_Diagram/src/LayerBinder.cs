/*
 * Maps a Layer's fields to named keys for reading and writing. DefineFields registers eleven keys,
 * each with a pair of handler names, in the registry from abar. ReadFields loops while abap().eyo
 * with "endLayer" returns true and sends each key token through a cached lookup table to the Bind
 * method for one layer field. WriteFields writes the same fields under the same keys. ReadValues
 * and WriteValues handle IX and Del, with Del stored under "clear".
 */
using System.Collections.Generic;
using Aspose.Diagram;

internal sealed class LayerBinder : ElementBase
{
	private Layer layer;

	public LayerBinder(Layer layer, DisposableBase2 owner)
		: base(layer.aedt(), owner)
	{
		this.layer = layer;
	}

	/// <summary>
	/// Each block fetches the registry from abar again and registers one key with two handler
	/// names; keys "A" and "L" get the same pair.
	/// </summary>
	protected override void DefineFields()
	{
		HandlerRegistry registry = abar();
		string text = "def";
		MethodInvoker[] e = new MethodInvoker[2]
		{
			new MethodInvoker(this, "id"),
			new MethodInvoker(this, "clear")
		};
		registry.Register(text, e);
		HandlerRegistry registry2 = abar();
		string text2 = "UberDef";
		MethodInvoker[] e2 = new MethodInvoker[2]
		{
			new MethodInvoker(this, "U"),
			new MethodInvoker(this, "UMeaning")
		};
		registry2.Register(text2, e2);
		HandlerRegistry registry3 = abar();
		string text3 = "Value";
		MethodInvoker[] e3 = new MethodInvoker[2]
		{
			new MethodInvoker(this, "NameU"),
			new MethodInvoker(this, "N")
		};
		registry3.Register(text3, e3);
		HandlerRegistry registry4 = abar();
		string text4 = "A";
		MethodInvoker[] e4 = new MethodInvoker[2]
		{
			new MethodInvoker(this, "ColorTrans"),
			new MethodInvoker(this, "colorTrans")
		};
		registry4.Register(text4, e4);
		HandlerRegistry registry5 = abar();
		string text5 = "L";
		MethodInvoker[] e5 = new MethodInvoker[2]
		{
			new MethodInvoker(this, "ColorTrans"),
			new MethodInvoker(this, "colorTrans")
		};
		registry5.Register(text5, e5);
		HandlerRegistry registry6 = abar();
		string text6 = "U";
		MethodInvoker[] e6 = new MethodInvoker[2]
		{
			new MethodInvoker(this, "color"),
			new MethodInvoker(this, "Status")
		};
		registry6.Register(text6, e6);
		HandlerRegistry registry7 = abar();
		string text7 = "Lock";
		MethodInvoker[] e7 = new MethodInvoker[2]
		{
			new MethodInvoker(this, "V"),
			new MethodInvoker(this, "Visible")
		};
		registry7.Register(text7, e7);
		HandlerRegistry registry8 = abar();
		string text8 = "Snap";
		MethodInvoker[] e8 = new MethodInvoker[2]
		{
			new MethodInvoker(this, "p"),
			new MethodInvoker(this, "Print")
		};
		registry8.Register(text8, e8);
		HandlerRegistry registry9 = abar();
		string text9 = "Glue";
		MethodInvoker[] e9 = new MethodInvoker[2]
		{
			new MethodInvoker(this, "Annotate"),
			new MethodInvoker(this, "P")
		};
		registry9.Register(text9, e9);
		HandlerRegistry registry10 = abar();
		string text10 = "NameUniv";
		MethodInvoker[] e10 = new MethodInvoker[2]
		{
			new MethodInvoker(this, "Lock"),
			new MethodInvoker(this, "A")
		};
		registry10.Register(text10, e10);
		HandlerRegistry registry11 = abar();
		string text11 = "ColorTransU";
		MethodInvoker[] e11 = new MethodInvoker[2]
		{
			new MethodInvoker(this, "Snap"),
			new MethodInvoker(this, "L")
		};
		registry11.Register(text11, e11);
	}

	protected override void ReadFields()
	{
		TokenReader reader = new TokenReader();
		while (abap().eyo(reader, "endLayer"))
		{
			string text;
			// A null token or a key not in the table is skipped, and the loop goes on to the next
			// token.
			if ((text = reader.ooh()) != null)
			{
				// The table is built once on first use and cached in LookupTables. Codes 0 to 10
				// follow the key order of WriteFields, so each key reads and writes the same layer
				// field: "UberDef" binds Color and "A" binds Visible.
				if (LookupTables.LookupTable086 == null)
				{
					Dictionary<string, int> dictionary = new Dictionary<string, int>(11);
					dictionary.Add("def", 0);
					dictionary.Add("UberDef", 1);
					dictionary.Add("Value", 2);
					dictionary.Add("A", 3);
					dictionary.Add("L", 4);
					dictionary.Add("U", 5);
					dictionary.Add("Lock", 6);
					dictionary.Add("Snap", 7);
					dictionary.Add("Glue", 8);
					dictionary.Add("NameUniv", 9);
					dictionary.Add("ColorTransU", 10);
					LookupTables.LookupTable086 = dictionary;
				}
				if (LookupTables.LookupTable086.TryGetValue(text, out int value))
				{
					switch (value)
					{
					case 0:
						BindName();
						continue;
					case 1:
						BindColor();
						continue;
					case 2:
						BindStatus();
						continue;
					case 3:
						BindVisible();
						continue;
					case 4:
						BindPrint();
						continue;
					case 5:
						BindActive();
						continue;
					case 6:
						BindLock();
						continue;
					case 7:
						BindSnap();
						continue;
					case 8:
						BindGlue();
						continue;
					case 9:
						BindNameUniv();
						continue;
					case 10:
						BindColorTrans();
						continue;
					}
				}
			}
		}
	}

	protected override void WriteFields()
	{
		// Keys are written in a fixed order; BindStatusKey writes nothing when the status is
		// default.
		BindNameKey("def");
		BindColorKey("UberDef");
		BindStatusKey("Value");
		BindVisibleKey("A");
		BindPrintKey("L");
		BindActiveKey("U");
		BindLockKey("Lock");
		BindSnapKey("Snap");
		BindGlueKey("Glue");
		BindNameUnivKey("NameUniv");
		BindColorTransKey("ColorTransU");
	}

	protected override void ReadValues()
	{
		// The layer's current IX and Del are passed as fallbacks for the reads.
		layer.IX = abap().eyo("IX", layer.IX);
		layer.Del = abap().eyo("clear", layer.Del);
	}

	protected override void WriteValues()
	{
		abaq().snw("IX", layer.IX);
		abaq().snw("clear", layer.Del);
	}

	/// <summary>
	/// Read-side binders take no key and pass the layer field to fuq; ReadFields picks one of them
	/// from the key token.
	/// </summary>
	public void BindName()
	{
		fuq(layer.Name);
	}

	public void BindColor()
	{
		fuq(layer.Color);
	}

	public void BindStatus()
	{
		fuq(layer.Status.Ufe);
		// fuq receives Status.Ufe first, then the value read by eyw is stored inverted: False
		// becomes True and any other value becomes False.
		layer.Status.Value = ((abap().eyw() == BOOL.False) ? BOOL.True : BOOL.False);
	}

	public void BindVisible()
	{
		fuq(layer.Visible);
	}

	public void BindPrint()
	{
		fuq(layer.Print);
	}

	public void BindActive()
	{
		fuq(layer.Active);
	}

	public void BindLock()
	{
		fuq(layer.Lock);
	}

	public void BindSnap()
	{
		fuq(layer.Snap);
	}

	public void BindGlue()
	{
		fuq(layer.Glue);
	}

	public void BindNameUniv()
	{
		fuq(layer.NameUniv);
	}

	public void BindColorTrans()
	{
		fuq(layer.ColorTrans);
	}

	/// <summary>
	/// Write-side binders pass their key with the matching layer field to the two-argument fuq and
	/// are called only from WriteFields.
	/// </summary>
	public void BindNameKey(string qname)
	{
		fuq(qname, layer.Name);
	}

	public void BindColorKey(string qname)
	{
		fuq(qname, layer.Color);
	}

	public void BindStatusKey(string qname)
	{
		// A default status is skipped entirely, so no "Value" key is written for it.
		if (!layer.Status.IsDefault)
		{
			// The key is opened, Ufe is passed to fur, the value is written and snw() is called
			// last; this is the same Ufe-then-value order that BindStatus reads.
			abaq().snv(qname, WriteMode.Default);
			fur(layer.Status.Ufe);
			// On write, the value is inverted (False is written as True, any other value is
			// written as False), so it mirrors the read in BindStatus.
			abaq().snv((layer.Status.Value == BOOL.False) ? BOOL.True : BOOL.False);
			abaq().snw();
		}
	}

	public void BindVisibleKey(string qname)
	{
		fuq(qname, layer.Visible);
	}

	public void BindPrintKey(string qname)
	{
		fuq(qname, layer.Print);
	}

	public void BindActiveKey(string qname)
	{
		fuq(qname, layer.Active);
	}

	public void BindLockKey(string qname)
	{
		fuq(qname, layer.Lock);
	}

	public void BindSnapKey(string qname)
	{
		fuq(qname, layer.Snap);
	}

	public void BindGlueKey(string qname)
	{
		fuq(qname, layer.Glue);
	}

	public void BindNameUnivKey(string qname)
	{
		fuq(qname, layer.NameUniv);
	}

	public void BindColorTransKey(string qname)
	{
		fuq(qname, layer.ColorTrans);
	}
}
