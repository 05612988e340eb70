/*
 * Reads property entries into a PropCollection. OnEnd loops while ReaderHelper.dst reports more
 * input and uses a lazily built name-to-index table to pass each recognized name to its Read
 * method. RegisterHandlers links the same names to methods identified by name strings. ReadName
 * selects the current Prop by creating it or reusing one with the same name. The other Read
 * methods fill cells on that Prop, so they depend on a name row having come first.
 */
using System;
using Aspose.Diagram;

internal sealed class PropReader2 : TextSheetWriter
{
    /// <summary>
    /// The current property. Only ReadName assigns it; every other Read method writes into it.
    /// </summary>
    private Prop prop;

    private PropCollection props;

    public PropReader2(ParentContext context, PropCollection props, DisposableBase owner) : base(context, owner)
    {
        this.props = props;
    }

    protected override void OnEnd()
    {
        TokenReader reader = new TokenReader();
        reader.ooh(string.Empty);
        while (ReaderHelper.dst(reader, StringTable.GetString2(-231419257)))
        {
            string name;
            if ((name = reader.ooh()) != null)
            {
                // The table is built on first use and cached in a static field; it maps 11 names
                // to 0 through 10.
                if (LookupTables.abyo == null)
                {
                    System.Collections.Generic.Dictionary<string, int> map = new System.Collections.Generic.Dictionary<string, int>(11);
                    map.Add(StringTable.GetString2(-231419251), 0);
                    map.Add(StringTable.GetString2(-231412614), 1);
                    map.Add(StringTable.GetString2(-231412635), 2);
                    map.Add(StringTable.GetString2(-231412924), 3);
                    map.Add(StringTable.GetString2(-231412643), 4);
                    map.Add(StringTable.GetString2(-231419386), 5);
                    map.Add(StringTable.GetString2(-231412324), 6);
                    map.Add(StringTable.GetString2(-231418906), 7);
                    map.Add(StringTable.GetString2(-231412904), 8);
                    map.Add(StringTable.GetString2(-231420599), 9);
                    map.Add(StringTable.GetString2(-231412722), 10);
                    LookupTables.abyo = map;
                }

                int index;
                // Names missing from the table are ignored, and the loop reads on.
                if (LookupTables.abyo.TryGetValue(name, out index))
                {
                    switch (index)
                    {
                        case 0:
                            {
                                ReadName();
                                break;
                            }

                        case 1:
                            {
                                ReadValue();
                                break;
                            }

                        case 2:
                            {
                                ReadPrompt();
                                break;
                            }

                        case 3:
                            {
                                ReadLabel();
                                break;
                            }

                        case 4:
                            {
                                ReadFormat();
                                break;
                            }

                        case 5:
                            {
                                ReadSortKey();
                                break;
                            }

                        case 6:
                            {
                                ReadType();
                                break;
                            }

                        case 7:
                            {
                                ReadInvisible();
                                break;
                            }

                        case 8:
                            {
                                ReadVerify();
                                break;
                            }

                        case 9:
                            {
                                ReadLangId();
                                break;
                            }

                        case 10:
                            {
                                ReadCalendar();
                                break;
                            }

                        default:
                            {
                                continue;
                            }
                    }
                }
            }
        }
    }

    protected void RegisterHandlers()
    {
        // Each registration pairs one of the names used in OnEnd with a MethodInvoker on this
        // instance, identified by a method-name string.
        GetOptions().Register(StringTable.GetString2(-231419251), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231396703)) });
        GetOptions().Register(StringTable.GetString2(-231412614), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231454791)) });
        GetOptions().Register(StringTable.GetString2(-231412635), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231413525)) });
        GetOptions().Register(StringTable.GetString2(-231412924), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231396383)) });
        GetOptions().Register(StringTable.GetString2(-231412643), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231455113)) });
        GetOptions().Register(StringTable.GetString2(-231419386), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231419372)) });
        GetOptions().Register(StringTable.GetString2(-231412324), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231413719)) });
        GetOptions().Register(StringTable.GetString2(-231418906), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231418890)) });
        GetOptions().Register(StringTable.GetString2(-231412904), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231396415)) });
        GetOptions().Register(StringTable.GetString2(-231420599), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231420578)) });
        GetOptions().Register(StringTable.GetString2(-231412722), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231454991)) });
    }

    public void ReadName()
    {
        // A new Prop is built every time, even when an existing one with the same name replaces it
        // below.
        prop = new Prop(GetOwner());
        prop.Name = GetSource().dsr(StringTable.GetString2(-231375560), prop.Name);
        // The deleted flag is read now but applied after the lookup, so it lands on whichever Prop
        // is kept.
        BOOL deleted = GetSource().dsr(StringTable.GetString2(-231419205), prop.Del);
        prop.NameU = GetSource().dsr(StringTable.GetString2(-231419542), prop.NameU);
        // When NameU has text and Name is null or empty, Name copies NameU, so the lookup below
        // still has a key.
        if (prop.NameU.Length > 0)
        {
            if (prop.Name == null || prop.Name.Length == 0)
            {
                prop.Name = prop.NameU;
            }
        }

        // A match replaces the new Prop, so rows that repeat a name merge into one property.
        Prop existing = props.aexg(prop.Name);
        if (existing != null)
        {
            prop = existing;
        }
        else
        {
            // IDs are the value Add returns plus one, so a return of 0 gives ID 1.
            prop.ID = props.Add(prop) + 1;
        }

        prop.Del = deleted;
    }

    public void ReadValue()
    {
        // The formula is cleared first, so it stays empty unless ApplyFormulaErrorValue sets one.
        prop.Value.Ufev.F = string.Empty;
        ApplyFormulaErrorValue(prop.Value.Ufev);
        // Val is read unless F and V both equal two fixed strings; even then, it is read when dss
        // returns true.
        if (!(prop.Value.Ufev.F == StringTable.GetString2(-231421910) && prop.Value.Ufev.V == StringTable.GetString2(-231417702)) || GetSource().dss())
        {
            prop.Value.Val = GetSource().dsr(StringTable.GetString2(-231423295), prop.Value.Val);
        }
    }

    public void ReadPrompt()
    {
        ApplyValue(prop.Prompt);
    }

    public void ReadLabel()
    {
        ApplyValue(prop.Label);
    }

    public void ReadFormat()
    {
        ApplyValue(prop.Format);
    }

    public void ReadSortKey()
    {
        ApplyValue(prop.SortKey);
    }

    public void ReadType()
    {
        ApplyFormulaError(prop.Type.Ufe);
        // Read as text with an empty default and parsed only if ValueChecks.xdc accepts it, so a
        // rejected value leaves Type.Value unchanged.
        string text = GetSource().dsr(StringTable.GetString2(-231423295), string.Empty);
        if (ValueChecks.xdc(text))
        {
            // Invariant culture makes the parse independent of the machine's locale; the integer
            // is cast straight to the enum.
            prop.Type.Value = (TypePropValue)int.Parse(text, System.Globalization.CultureInfo.InvariantCulture);
        }
    }

    public void ReadInvisible()
    {
        ApplyValue(prop.Invisible);
    }

    public void ReadVerify()
    {
        ApplyValue(prop.Verify);
    }

    public void ReadLangId()
    {
        ApplyFormulaError(prop.LangID.Ufe);
        string text = GetSource().dsr(StringTable.GetString2(-231423295), string.Empty);
        // Unlike Type and Calendar, the result of ValueChecks.xcx is assigned whatever the text
        // is.
        prop.LangID.Value = ValueChecks.xcx(text);
    }

    public void ReadCalendar()
    {
        ApplyFormulaError(prop.Calendar.Ufe);
        string text = GetSource().dsr(StringTable.GetString2(-231423295), string.Empty);
        // Same pattern as ReadType: a rejected value leaves Calendar.Value as it was.
        if (ValueChecks.xdc(text))
        {
            prop.Calendar.Value = (CalendarValue)int.Parse(text, System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}
