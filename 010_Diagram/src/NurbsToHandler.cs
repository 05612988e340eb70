/*
 * Reads and writes one NURBSTo row: the IX and Del attributes and the seven cells X, Y, A, B, C, D
 * and E. While reading, each child token name is looked up in a static name-to-index table and
 * sent to the matching parameterless Apply method, which passes that cell to fuq. Writing walks
 * the seven cells in a fixed order through the named Apply overloads, using the same seven strings
 * as the table.
 */
using System.Collections.Generic;

internal sealed class NurbsToHandler : ElementBase
{
	private Aspose.Diagram.NURBSTo nurbsTo;

	public NurbsToHandler(Aspose.Diagram.NURBSTo nurbsTo, DisposableBase2 owner) : base(nurbsTo.__nb8570371d9e171c0af5c0cd1(), owner)
	{
		this.nurbsTo = nurbsTo;
	}

	protected override void ReadNurbsEntries()
	{
		TokenReader reader = new TokenReader();
		while (abap().eyo(reader, StringTable.GetString2(-231466315)))
		{
			string name;
			if ((name = reader.ooh()) != null)
			{
				// The table is built on first use and kept in LookupTables for every later read,
				// so a name changed here needs the same change in WriteNurbsEntries.
				if (LookupTables.LookupTable087 == null)
				{
					System.Collections.Generic.Dictionary<string, int> table = new System.Collections.Generic.Dictionary<string, int>(7);
					table.Add(StringTable.GetString2(-231420291), 0);
					table.Add(StringTable.GetString2(-231420323), 1);
					table.Add(StringTable.GetString2(-231420797), 2);
					table.Add(StringTable.GetString2(-231412290), 3);
					table.Add(StringTable.GetString2(-231422198), 4);
					table.Add(StringTable.GetString2(-231421462), 5);
					table.Add(StringTable.GetString2(-231412528), 6);
					LookupTables.LookupTable087 = table;
				}

				int index;
				// A name missing from the table is skipped and the loop moves to the next token; a
				// token whose ooh() is null is skipped too.
				if (LookupTables.LookupTable087.TryGetValue(name, out index))
				{
					switch (index)
					{
						case 0:
						{
							ApplyX();
							break;
						}

						case 1:
						{
							ApplyY();
							break;
						}

						case 2:
						{
							ApplyA();
							break;
						}

						case 3:
						{
							ApplyB();
							break;
						}

						case 4:
						{
							ApplyC();
							break;
						}

						case 5:
						{
							ApplyD();
							break;
						}

						case 6:
						{
							ApplyE();
							break;
						}
					}
				}
			}
		}
	}

	protected override void WriteNurbsEntries()
	{
		ApplyX(StringTable.GetString2(-231420291));
		ApplyY(StringTable.GetString2(-231420323));
		ApplyA(StringTable.GetString2(-231420797));
		ApplyB(StringTable.GetString2(-231412290));
		ApplyC(StringTable.GetString2(-231422198));
		ApplyD(StringTable.GetString2(-231421462));
		ApplyE(StringTable.GetString2(-231412528));
	}

	protected override void ReadNurbsAttributes()
	{
		// The current IX and Del are handed to eyo, and its result is stored back, so the row is
		// updated in place.
		nurbsTo.IX = abap().eyo(StringTable.GetString2(-231419198), nurbsTo.IX);
		nurbsTo.Del = abap().eyo(StringTable.GetString2(-231419205), nurbsTo.Del);
	}

	protected override void WriteNurbsAttributes()
	{
		abaq().snw(StringTable.GetString2(-231419198), nurbsTo.IX);
		abaq().snw(StringTable.GetString2(-231419205), nurbsTo.Del);
	}

	/// <summary>
	/// The parameterless overloads serve the read dispatch once a name has matched; the named
	/// overloads serve WriteNurbsEntries.
	/// </summary>
	public void ApplyX()
	{
		fuq(nurbsTo.X);
	}

	public void ApplyY()
	{
		fuq(nurbsTo.Y);
	}

	public void ApplyA()
	{
		fuq(nurbsTo.A);
	}

	public void ApplyB()
	{
		fuq(nurbsTo.B);
	}

	public void ApplyC()
	{
		fuq(nurbsTo.C);
	}

	public void ApplyD()
	{
		fuq(nurbsTo.D);
	}

	public void ApplyE()
	{
		fuq(nurbsTo.E);
	}

	public void ApplyX(string name)
	{
		fuq(name, nurbsTo.X);
	}

	public void ApplyY(string name)
	{
		fuq(name, nurbsTo.Y);
	}

	public void ApplyA(string name)
	{
		fuq(name, nurbsTo.A);
	}

	public void ApplyB(string name)
	{
		fuq(name, nurbsTo.B);
	}

	public void ApplyC(string name)
	{
		fuq(name, nurbsTo.C);
	}

	public void ApplyD(string name)
	{
		fuq(name, nurbsTo.D);
	}

	public void ApplyE(string name)
	{
		fuq(name, nurbsTo.E);
	}
}
