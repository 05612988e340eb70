/*
 * Reads Scratch rows into a ScratchCollection. Child elements named IX, X, Y and A to D go to
 * handlers that first select or create the current Scratch and then set its fields. IX must come
 * first in each row, because every other handler writes through current, which stays null until
 * SelectScratch runs. RegisterHandlers binds the same names to the same methods through
 * MethodInvoker.
 */
using System.Collections.Generic;
using System.Security.Authentication;
using Aspose.Diagram;

internal sealed class ScratchReader2 : TextSheetWriter
{
	public ScratchReader2(ParentContext parent, ScratchCollection scratches, DisposableBase owner) : base(parent, owner)
	{
		this.scratches = scratches;
	}

	protected override void OnEnd()
	{
		TokenReader reader = new TokenReader();
		reader.ooh("");
		// The loop runs while ReaderHelper.dst returns true for the Scratch element, and each
		// child's local name picks a handler.
		while (ReaderHelper.dst(reader, "Scratch"))
		{
			string localName;
			if ((localName = reader.ooh()) != null)
			{
				string key;
				if ((key = localName) != null)
				{
					// The seven-entry table is built on first use and cached in the shared
					// LookupTables field; unknown names are ignored.
					if (LookupTables.abyp == null)
					{
						Dictionary<string, int> dictionary = new Dictionary<string, int>(7);
						dictionary.Add("IX", 0);
						dictionary.Add("X", 1);
						dictionary.Add("Y", 2);
						dictionary.Add("A", 3);
						dictionary.Add("B", 4);
						dictionary.Add("C", 5);
						dictionary.Add("D", 6);
						LookupTables.abyp = dictionary;
					}
					int num;
					if (LookupTables.abyp.TryGetValue(key, out num))
					{
						switch (num)
						{
						case 0:
							this.SelectScratch();
							break;
						case 1:
							this.WriteXPosition();
							break;
						case 2:
							this.WriteYPosition();
							break;
						case 3:
							this.WriteAValue();
							break;
						case 4:
							this.WriteBValue();
							break;
						case 5:
							this.WriteCValue();
							break;
						case 6:
							this.WriteDValue();
							break;
						}
					}
				}
			}
		}
	}

	protected void RegisterHandlers()
	{
		// Handlers are named by string, so each string here must match its method's name.
		base.GetOptions().Register("IX", new MethodInvoker[] { new MethodInvoker(this, "SelectScratch") });
		base.GetOptions().Register("X", new MethodInvoker[] { new MethodInvoker(this, "WriteXPosition") });
		base.GetOptions().Register("Y", new MethodInvoker[] { new MethodInvoker(this, "WriteYPosition") });
		base.GetOptions().Register("A", new MethodInvoker[] { new MethodInvoker(this, "WriteAValue") });
		base.GetOptions().Register("B", new MethodInvoker[] { new MethodInvoker(this, "WriteBValue") });
		base.GetOptions().Register("C", new MethodInvoker[] { new MethodInvoker(this, "WriteCValue") });
		base.GetOptions().Register("D", new MethodInvoker[] { new MethodInvoker(this, "WriteDValue") });
	}

	public void SelectScratch()
	{
		// IX defaults to int.MinValue when absent. An existing row at that index becomes current;
		// otherwise a new Scratch with that IX is added, so a later row with the same IX reuses it
		// instead of duplicating it.
		int num = this.GetSource().dsr("IX", -2147483648);
		if (this.scratches.acxw(num))
		{
			this.current = this.scratches[num];
		}
		else
		{
			this.current = new Scratch(this.GetOwner());
			this.current.IX = num;
			this.scratches.Add(this.current);
		}
	}

	public void WriteXPosition()
	{
		base.ApplyValue(this.current.X);
	}

	public void WriteYPosition()
	{
		base.ApplyValue(this.current.Y);
	}

	public void WriteAValue()
	{
		// A to D each apply their Ufev part first and then read the V attribute, keeping the old
		// Val when V is absent.
		base.ApplyFormulaErrorValue(this.current.A.Ufev);
		this.current.A.Val = this.GetSource().dsr("V", this.current.A.Val);
	}

	public void WriteBValue()
	{
		base.ApplyFormulaErrorValue(this.current.B.Ufev);
		this.current.B.Val = this.GetSource().dsr("V", this.current.B.Val);
	}

	public void WriteCValue()
	{
		base.ApplyFormulaErrorValue(this.current.C.Ufev);
		this.current.C.Val = this.GetSource().dsr("V", this.current.C.Val);
	}

	public void WriteDValue()
	{
		base.ApplyFormulaErrorValue(this.current.D.Ufev);
		this.current.D.Val = this.GetSource().dsr("V", this.current.D.Val);
	}

	private ScratchCollection scratches;

	private Scratch current;
}
