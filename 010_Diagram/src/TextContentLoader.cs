/*
 * Reads the mixed content of a shape's text element into text.Value and writes it back as one text
 * run. OnFinish switches the sheet into text mode and then walks child nodes. A node with the flag
 * set is wrapped in Txt; otherwise its element name selects a method that reads IX and appends an
 * indexed entry. Text mode is switched off when the loop ends.
 */
using System;
using Aspose.Diagram;

sealed class TextContentLoader : DocumentProcessorBase
{
    Text text;

    Shape shape;

    public TextContentLoader(Shape shape, DisposableBase2 owner) : base(shape.Text.GetElementInfo(), owner)
    {
        // The shape is kept as well as its text because Fld entries are built with the shape.
        text = shape.Text;
        this.shape = shape;
    }

    override protected void OnInitialize()
    {
        GetProperties().Register("Value",
         new MethodInvoker[] { new MethodInvoker(this,"WriteTxtValue") });
        GetProperties().Register("cp",
         new MethodInvoker[] { new MethodInvoker(this,"WriteCpValue") });
        GetProperties().Register("pp",
         new MethodInvoker[] { new MethodInvoker(this,"WritePpValue") });
        GetProperties().Register("tp",
         new MethodInvoker[] { new MethodInvoker(this,"WriteTpValue") });
    }

    override protected void OnFinish()
    {
        TokenReader str = new TokenReader();
        // The name starts empty and the flag false before the first read.
        str.SetValue(String.Empty);
        OptionalFlag flag = new OptionalFlag();
        flag.SetValue(false);
        GetSheet().SetTextMode(true);
        // One call fills both the flag and the name, with the text element's tag name as the third
        // argument.
        while (GetSheet().ReadNextElement(flag, str, text.GetElementInfo().GetTagName()))
        {
            try
            {
                if (flag.GetValue())
                {
                    text.Value.Add(new Txt(str.GetValue()));

                }
                else
                {
                    // Element names other than these four are ignored.
                    switch (str.GetValue())
                    {
                        case "Value":
                            {
                                WriteTxtValue();
                                break;
                            }
                        case "cp":
                            {
                                WriteCpValue();
                                break;
                            }
                        case "pp":
                            {
                                WritePpValue();
                                break;
                            }
                        case "tp":
                            {
                                WriteTpValue();
                                break;
                            }
                    }
                }
            }
            catch (Exception exception)
            {
                // A failure on one node is reported through DiagramErrors with the node name, the
                // element's display name and the exception message, and text mode is switched off.
                DiagramErrors.ThrowDiagramError(LocalizedStrings.LookupFormat(StringTable.GetString2(-231421885), new String[]
				{
					str.GetValue(),
					text.GetElementInfo().GetDisplayName()
				}) + exception.Message);
                GetSheet().SetTextMode(false);
            }
        }
        // Text mode is reset after the loop so later reads from the sheet run outside it.
        GetSheet().SetTextMode(false);
    }

    override protected void WriteFooter()
    {
        GetList().WriteText(text.Value.Text);
    }

    public void WriteTxtValue()
    {
        // int.MinValue is the default for a missing IX, so an entry is added only when IX is
        // present; IX="2" adds Cp(2).
        int i = GetSheet().ReadAttribute("IX", int.MinValue);
        if (i != Int32.MinValue)
        {
            text.Value.Add(new Cp(i));
        }
    }

    public void WriteCpValue()
    {
        int i = GetSheet().ReadAttribute("IX", int.MinValue);
        if (i != Int32.MinValue)
        {
            text.Value.Add(new Pp(i));
        }
    }

    public void WritePpValue()
    {
        int i = GetSheet().ReadAttribute("IX", int.MinValue);
        if (i != Int32.MinValue)
        {
            text.Value.Add(new IndexTxt(i));
        }
    }

    public void WriteTpValue()
    {
        int index = GetSheet().ReadAttribute("IX", Int32.MinValue);
        if (index != Int32.MinValue)
        {
            text.Value.Add(new Fld(index, shape));
        }
        TokenReader str = new TokenReader();
        str.SetValue(String.Empty);
        OptionalFlag flag = new OptionalFlag();
        // After the Fld entry, one more element is read with "fld", into a local reader whose
        // result is not used.
        GetSheet().ReadNextElement(flag, str, "fld");
    }
}
