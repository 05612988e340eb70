/*
 * Connects a Prop row to ElementBase's read and write machinery. On reading, ReadPropertyRows
 * walks the child tokens, maps each token name to an index through a shared dictionary, and calls
 * the matching parameterless Apply method to fill one cell of the Prop. On writing, ApplyRowValues
 * calls the name-taking overloads in a fixed order, handing each cell and its element name to
 * HandleCell. ReadFields and WriteFields move the row's four attributes, and RegisterChildren
 * binds the same ten row names to pairs of MethodInvoker targets.
 */
using System;
using System.Collections.Generic;
using Aspose.Diagram;

sealed internal class PropRowBinding : ElementBase
{
	private readonly Prop prop;

	private readonly DisposableBase2 owner;

	/// <summary>
	/// The element info comes from the Prop, and the owner is kept so the Value cell can be passed
	/// to SolutionValueHandler.
	/// </summary>
	public PropRowBinding(Prop prop, DisposableBase2 owner) : base(prop.GetElementInfo(), owner)
	{
		this.prop = prop;
		this.owner = owner;
	}

	protected override void RegisterChildren()
	{
		// Each of the ten row names is registered with two MethodInvokers naming methods on this
		// instance. The names use the same StringTable entries as the dictionary keys in
		// ReadPropertyRows and the arguments in ApplyRowValues, so the three lists have to change
		// together.
		GetHandlerRegistry().Register(StringTable.GetString2(-231412614), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231454791)), new MethodInvoker(this, StringTable.GetString2(-231454839)) });
		GetHandlerRegistry().Register(StringTable.GetString2(-231412635), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231413525)), new MethodInvoker(this, StringTable.GetString2(-231413516)) });
		GetHandlerRegistry().Register(StringTable.GetString2(-231412924), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231396383)), new MethodInvoker(this, StringTable.GetString2(-231396367)) });
		GetHandlerRegistry().Register(StringTable.GetString2(-231412643), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231455113)), new MethodInvoker(this, StringTable.GetString2(-231455168)) });
		GetHandlerRegistry().Register(StringTable.GetString2(-231419386), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231419372)), new MethodInvoker(this, StringTable.GetString2(-231419162)) });
		GetHandlerRegistry().Register(StringTable.GetString2(-231412324), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231413719)), new MethodInvoker(this, StringTable.GetString2(-231413704)) });
		GetHandlerRegistry().Register(StringTable.GetString2(-231418906), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231418890)), new MethodInvoker(this, StringTable.GetString2(-231418942)) });
		GetHandlerRegistry().Register(StringTable.GetString2(-231412904), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231396415)), new MethodInvoker(this, StringTable.GetString2(-231396398)) });
		GetHandlerRegistry().Register(StringTable.GetString2(-231420599), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231420578)), new MethodInvoker(this, StringTable.GetString2(-231420625)) });
		GetHandlerRegistry().Register(StringTable.GetString2(-231412722), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231454991)), new MethodInvoker(this, StringTable.GetString2(-231455012)) });
	}

	protected override void ReadPropertyRows()
	{
		TokenReader reader = new TokenReader();
		// The loop runs for as long as Read reports another token inside the element named by the
		// table entry. Tokens with a null name or a name not in the dictionary are skipped.
		while (GetReader().Read(reader, StringTable.GetString2(-231413195)))
		{
			string name;
			if ((name = reader.CurrentName()) != null)
			{
				// The name-to-index dictionary is built on first use and stored in LookupTables,
				// so later calls and other instances reuse it.
				if (LookupTables.PropRowKeys == null)
				{
					Dictionary<string, int> keys = new Dictionary<string, int>(10);
					keys.Add(StringTable.GetString2(-231412614), 0);
					keys.Add(StringTable.GetString2(-231412635), 1);
					keys.Add(StringTable.GetString2(-231412924), 2);
					keys.Add(StringTable.GetString2(-231412643), 3);
					keys.Add(StringTable.GetString2(-231419386), 4);
					keys.Add(StringTable.GetString2(-231412324), 5);
					keys.Add(StringTable.GetString2(-231418906), 6);
					keys.Add(StringTable.GetString2(-231412904), 7);
					keys.Add(StringTable.GetString2(-231420599), 8);
					keys.Add(StringTable.GetString2(-231412722), 9);
					LookupTables.PropRowKeys = keys;
				}
				int index;
				// The switch cases follow the key insertion order; for example, the fifth key
				// (index 4) calls ApplySortKey.
				if (LookupTables.PropRowKeys.TryGetValue(name, out index))
				{
					switch (index)
					{
					case 0:
						ApplyValue();
						break;
					case 1:
						ApplyPrompt();
						break;
					case 2:
						ApplyLabel();
						break;
					case 3:
						ApplyFormat();
						break;
					case 4:
						ApplySortKey();
						break;
					case 5:
						ApplyType();
						break;
					case 6:
						ApplyInvisible();
						break;
					case 7:
						ApplyVerify();
						break;
					case 8:
						ApplyLangId();
						break;
					case 9:
						ApplyCalendar();
						break;
					}
				}
			}
		}
	}

	/// <summary>
	/// Cells are written in the same order as the dictionary keys, each paired with its element
	/// name from the same table entry.
	/// </summary>
	protected override void ApplyRowValues()
	{
		ApplyValue(StringTable.GetString2(-231412614));
		ApplyPrompt(StringTable.GetString2(-231412635));
		ApplyLabel(StringTable.GetString2(-231412924));
		ApplyFormat(StringTable.GetString2(-231412643));
		ApplySortKey(StringTable.GetString2(-231419386));
		ApplyType(StringTable.GetString2(-231412324));
		ApplyInvisible(StringTable.GetString2(-231418906));
		ApplyVerify(StringTable.GetString2(-231412904));
		ApplyLangId(StringTable.GetString2(-231420599));
		ApplyCalendar(StringTable.GetString2(-231412722));
	}

	protected override void ReadFields()
	{
		// The four attributes are read here under the same names and in the same order that
		// WriteFields writes them.
		prop.Del = GetReader().Read(StringTable.GetString2(-231419205), prop.Del);
		prop.Name = GetReader().Read(StringTable.GetString2(-231419173), prop.Name);
		prop.NameU = GetReader().Read(StringTable.GetString2(-231419218), prop.NameU);
		prop.ID = GetReader().Read(StringTable.GetString2(-231419230), prop.ID);
	}

	protected override void WriteFields()
	{
		GetWriter().WriteAttribute(StringTable.GetString2(-231419205), prop.Del);
		GetWriter().WriteAttribute(StringTable.GetString2(-231419173), prop.Name);
		GetWriter().WriteAttribute(StringTable.GetString2(-231419218), prop.NameU);
		GetWriter().WriteAttribute(StringTable.GetString2(-231419230), prop.ID);
	}

	/// <summary>
	/// Value is not handled as a plain cell; it is read by a new SolutionValueHandler bound to
	/// prop.Value and the owner.
	/// </summary>
	public void ApplyValue()
	{
		(new SolutionValueHandler(prop.Value, owner)).ReadValue();
	}

	public void ApplyPrompt()
	{
		HandleCell(prop.Prompt);
	}

	public void ApplyLabel()
	{
		HandleCell(prop.Label);
	}

	public void ApplyFormat()
	{
		HandleCell(prop.Format);
	}

	public void ApplySortKey()
	{
		HandleCell(prop.SortKey);
	}

	public void ApplyType()
	{
		// Type and Calendar read in two steps: first their Ufe part through HandleCell, then an
		// integer from the reader, cast to the enum.
		HandleCell(prop.Type.Ufe);
		prop.Type.Value = (TypePropValue)GetReader().ReadIntValue();
	}

	public void ApplyInvisible()
	{
		HandleCell(prop.Invisible);
	}

	public void ApplyVerify()
	{
		HandleCell(prop.Verify);
	}

	public void ApplyLangId()
	{
		HandleCell(prop.LangID);
	}

	public void ApplyCalendar()
	{
		HandleCell(prop.Calendar.Ufe);
		prop.Calendar.Value = (CalendarValue)GetReader().ReadIntValue();
	}

	/// <summary>
	/// On the write side, Value is likewise passed to a new SolutionValueHandler, through
	/// ApplyChanges instead of HandleCell.
	/// </summary>
	public void ApplyValue(string name)
	{
		(new SolutionValueHandler(prop.Value, owner)).ApplyChanges();
	}

	public void ApplyPrompt(string name)
	{
		HandleCell(name, prop.Prompt);
	}

	public void ApplyLabel(string name)
	{
		HandleCell(name, prop.Label);
	}

	public void ApplyFormat(string name)
	{
		HandleCell(name, prop.Format);
	}

	public void ApplySortKey(string name)
	{
		HandleCell(name, prop.SortKey);
	}

	public void ApplyType(string name)
	{
		// The enum value is passed as an int next to Ufe, mirroring the integer that ApplyType
		// reads. ApplyCalendar below does the same.
		HandleCell(name, prop.Type.Ufe, (int)prop.Type.Value);
	}

	public void ApplyInvisible(string name)
	{
		HandleCell(name, prop.Invisible);
	}

	public void ApplyVerify(string name)
	{
		HandleCell(name, prop.Verify);
	}

	public void ApplyLangId(string name)
	{
		HandleCell(name, prop.LangID);
	}

	public void ApplyCalendar(string name)
	{
		HandleCell(name, prop.Calendar.Ufe, (int)prop.Calendar.Value);
	}
}
