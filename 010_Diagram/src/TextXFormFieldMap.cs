/*
 * Connects the seven text-transform cells of a TextXForm to named entries for a base element
 * class. One hook registers each name with two MethodInvoker entries. Another walks tokens from
 * abap() and dispatches each known name to the matching Show method, while a third passes the same
 * names to the Apply methods. Two more move the Del flag in and out. The Show and Apply methods
 * differ only in the cell and in whether a name is passed with it to fuq.
 */
using System.Collections.Generic;

internal sealed class TextXFormFieldMap : ElementBase
{
	/// <summary>
	/// Every method here uses the TxtPinX, TxtPinY, TxtWidth, TxtHeight, TxtLocPinX, TxtLocPinY and
	/// TxtAngle cells of this object.
	/// </summary>
	private Aspose.Diagram.TextXForm textXForm;

	/// <summary>
	/// The base receives form.afzm() and the owner; form is kept for the cell lookups.
	/// </summary>
	public TextXFormFieldMap(Aspose.Diagram.TextXForm form, DisposableBase2 owner)
		: base(form.afzm(), owner)
	{
		textXForm = form;
	}

	/// <summary>
	/// These seven names match the keys of the dispatch dictionary and the names passed to the
	/// Apply methods, so adding a cell means changing all three lists.
	/// </summary>
	protected override void __n1ad78548fe76a10e8a1a942b()
	{
		abar().Register(StringTable.GetString2(-231456291), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231281805)), new MethodInvoker(this, StringTable.GetString2(-231281717)) });
		abar().Register(StringTable.GetString2(-231456301), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231281827)), new MethodInvoker(this, StringTable.GetString2(-231281707)) });
		abar().Register(StringTable.GetString2(-231456351), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231281873)), new MethodInvoker(this, StringTable.GetString2(-231281753)) });
		abar().Register(StringTable.GetString2(-231456336), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231281862)), new MethodInvoker(this, StringTable.GetString2(-231281742)) });
		abar().Register(StringTable.GetString2(-231456384), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231281914)), new MethodInvoker(this, StringTable.GetString2(-231281762)) });
		abar().Register(StringTable.GetString2(-231456367), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231281901)), new MethodInvoker(this, StringTable.GetString2(-231282069)) });
		abar().Register(StringTable.GetString2(-231456670), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231281672)), new MethodInvoker(this, StringTable.GetString2(-231282064)) });
	}

	protected override void __n691e77c8599350f26b0efd8e()
	{
		TokenReader tokenReader = new TokenReader();
		// Loops while eyo reports another token; tokens with no text or an unknown name are
		// skipped.
		while (abap().eyo(tokenReader, StringTable.GetString2(-231277516)))
		{
			string text = tokenReader.ooh();
			if (text == null)
			{
				continue;
			}
			// The name-to-index map is built on first use and cached in the shared
			// LookupTables.acag field, so every instance reuses it. The index picks the Show
			// method, from 0 for PinX to 6 for Angle.
			Dictionary<string, int> dictionary = LookupTables.acag;
			if (dictionary == null)
			{
				Dictionary<string, int> dictionary2 = (LookupTables.acag = new Dictionary<string, int>(7)
				{
					{
						StringTable.GetString2(-231456291),
						0
					},
					{
						StringTable.GetString2(-231456301),
						1
					},
					{
						StringTable.GetString2(-231456351),
						2
					},
					{
						StringTable.GetString2(-231456336),
						3
					},
					{
						StringTable.GetString2(-231456384),
						4
					},
					{
						StringTable.GetString2(-231456367),
						5
					},
					{
						StringTable.GetString2(-231456670),
						6
					}
				});
				dictionary = dictionary2;
			}
			int value;
			if (!dictionary.TryGetValue(text, out value))
			{
				continue;
			}
			switch (value)
			{
			case 0:
				ShowPinX();
				break;
			case 1:
				ShowPinY();
				break;
			case 2:
				ShowWidth();
				break;
			case 3:
				ShowHeight();
				break;
			case 4:
				ShowLocPinX();
				break;
			case 5:
				ShowLocPinY();
				break;
			case 6:
				ShowAngle();
				break;
			}
		}
	}

	/// <summary>
	/// Calls the Apply methods in registration order, each with its cell's name.
	/// </summary>
	protected override void __n979130e1973f16aa12790e7b()
	{
		ApplyPinX(StringTable.GetString2(-231456291));
		ApplyPinY(StringTable.GetString2(-231456301));
		ApplyWidth(StringTable.GetString2(-231456351));
		ApplyHeight(StringTable.GetString2(-231456336));
		ApplyLocPinX(StringTable.GetString2(-231456384));
		ApplyLocPinY(StringTable.GetString2(-231456367));
		ApplyAngle(StringTable.GetString2(-231456670));
	}

	/// <summary>
	/// Del is set from eyo, which receives the current value as its second argument.
	/// </summary>
	protected override void __nae25cdb74345160c6cf524d2()
	{
		textXForm.Del = abap().eyo(StringTable.GetString2(-231419205), textXForm.Del);
	}

	/// <summary>
	/// Hands the same name and the current Del to snw.
	/// </summary>
	protected override void __n7d0d8a93699b79c17b1ee3ec()
	{
		abaq().snw(StringTable.GetString2(-231419205), textXForm.Del);
	}

	/// <summary>
	/// Passes only the cell to fuq; the other six Show methods differ only in the cell.
	/// </summary>
	public void ShowPinX()
	{
		this.fuq(textXForm.TxtPinX);
	}

	public void ShowPinY()
	{
		this.fuq(textXForm.TxtPinY);
	}

	public void ShowWidth()
	{
		this.fuq(textXForm.TxtWidth);
	}

	public void ShowHeight()
	{
		this.fuq(textXForm.TxtHeight);
	}

	public void ShowLocPinX()
	{
		this.fuq(textXForm.TxtLocPinX);
	}

	public void ShowLocPinY()
	{
		this.fuq(textXForm.TxtLocPinY);
	}

	public void ShowAngle()
	{
		this.fuq(textXForm.TxtAngle);
	}

	/// <summary>
	/// Passes the name together with the cell; the name comes from the calling hook.
	/// </summary>
	public void ApplyPinX(string name)
	{
		this.fuq(name, textXForm.TxtPinX);
	}

	public void ApplyPinY(string name)
	{
		this.fuq(name, textXForm.TxtPinY);
	}

	public void ApplyWidth(string name)
	{
		this.fuq(name, textXForm.TxtWidth);
	}

	public void ApplyHeight(string name)
	{
		this.fuq(name, textXForm.TxtHeight);
	}

	public void ApplyLocPinX(string name)
	{
		this.fuq(name, textXForm.TxtLocPinX);
	}

	public void ApplyLocPinY(string name)
	{
		this.fuq(name, textXForm.TxtLocPinY);
	}

	public void ApplyAngle(string name)
	{
		this.fuq(name, textXForm.TxtAngle);
	}
}
