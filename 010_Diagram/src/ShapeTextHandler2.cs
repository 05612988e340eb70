/*
 * Reads a shape's text content from a token source into shapeText.Value. OnEnd appends a Txt for
 * plain text. For four marker names, it appends a Cp, Pp, IndexTxt or Fld built from an integer
 * read from the source. RegisterFieldHandlers maps the same four names to method invokers looked
 * up by name. The source is switched with dsr(true) before the loop and dsr(false) after it. A
 * failing token is reported via ThrowDiagramError with the token and a value from afxx().wok().
 */
using System;
using Aspose.Diagram;

internal sealed class ShapeTextHandler2 : ProcessorBase
{
	private Text shapeText;

	private Shape shape;

	public ShapeTextHandler2(Shape owner, DisposableBase parent)
		: base(owner.Text.afxx(), parent)
	{
		shapeText = owner.Text;
		shape = owner;
	}

	protected void RegisterFieldHandlers()
	{
		GetOptions().Register(StringTable.GetString2(-231415116), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231281502)) });
		GetOptions().Register(StringTable.GetString2(-231281481), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231281528)) });
		GetOptions().Register(StringTable.GetString2(-231281507), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231281514)) });
		GetOptions().Register(StringTable.GetString2(-231281813), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231281795)) });
	}

	protected override void OnEnd()
	{
		TokenReader reader = new TokenReader();
		reader.ooh(string.Empty);
		OptionalFlag isText = new OptionalFlag();
		// Starts false; each dsr call in the loop condition receives it, and it then decides
		// whether the token is text or a name.
		isText.SetValue(false);
		GetSource().dsr(true);
		while (GetSource().dsr(isText, reader, shapeText.afxx().wom()))
		{
			try
			{
				if (isText.GetValue())
				{
					// Plain text skips the name matching entirely.
					shapeText.Value.Add(new Txt(reader.ooh()));
					continue;
				}
				string text = reader.ooh();
				// Null names and names matching none of the four markers add nothing.
				if (text != null)
				{
					if (text == StringTable.GetString2(-231415116))
					{
						AddCharacter();
						continue;
					}
					if (text == StringTable.GetString2(-231281481))
					{
						AddParagraph();
						continue;
					}
					if (text == StringTable.GetString2(-231281507))
					{
						AddTab();
						continue;
					}
					if (text == StringTable.GetString2(-231281813))
					{
						AddField();
					}
				}
			}
			catch (Exception ex)
			{
				string[] obj = new string[2] { reader.ooh(), shapeText.afxx().wok() };
				DiagramErrors.ThrowDiagramError(LocalizedStrings.LookupFormat(StringTable.GetString2(-231421885), obj) + ex.Message);
				// Runs only if ThrowDiagramError returns normally.
				GetSource().dsr(false);
			}
		}
		GetSource().dsr(false);
	}

	public void AddCharacter()
	{
		// int.MinValue is passed as the default and serves as a sentinel: a result equal to it
		// adds nothing.
		int num = GetSource().dsr(StringTable.GetString2(-231419198), int.MinValue);
		if (num != int.MinValue)
		{
			shapeText.Value.Add(new Cp(num));
		}
	}

	public void AddParagraph()
	{
		int num = GetSource().dsr(StringTable.GetString2(-231419198), int.MinValue);
		if (num != int.MinValue)
		{
			shapeText.Value.Add(new Pp(num));
		}
	}

	public void AddTab()
	{
		int num = GetSource().dsr(StringTable.GetString2(-231419198), int.MinValue);
		if (num != int.MinValue)
		{
			shapeText.Value.Add(new IndexTxt(num));
		}
	}

	public void AddField()
	{
		int num = GetSource().dsr(StringTable.GetString2(-231419198), int.MinValue);
		if (num != int.MinValue)
		{
			// Unlike the other entries, Fld also receives the owning shape.
			shapeText.Value.Add(new Fld(num, shape));
		}
		TokenReader reader = new TokenReader();
		reader.ooh(string.Empty);
		// Makes a further dsr call with a fresh reader, a fresh flag and the field marker name;
		// neither result is kept.
		GetSource().dsr(new OptionalFlag(), reader, StringTable.GetString2(-231281813));
	}
}
