/*
 * Reads the control rows of a shape sheet from the source one element at a time. A control element
 * creates a Control, and the elements after it fill that control's cells. OnEnd maps each element
 * name to one of nine handlers through a lookup table that is built once and kept in LookupTables.
 * RegisterHandlers gives the same nine keys to the options registry, each with an invoker bound to
 * this instance. Every handler works on currentControl, so a control element must be read before
 * its cell elements.
 */
using System.Collections.Generic;
using Aspose.Diagram;

internal sealed class ControlSectionReader : TextSheetWriter
{
    /// <summary>
    /// Collection that receives each new Control; the value its Add returns also sets the control's
    /// ID.
    /// </summary>
    private ControlCollection controls;
    /// <summary>
    /// Control that the cell handlers write into; it is null until the first CreateControl.
    /// </summary>
    private Control currentControl;

    public ControlSectionReader(ParentContext parent, ControlCollection controls, DisposableBase owner)
        : base(parent, owner)
    {
        this.controls = controls;
    }

    protected override void OnEnd()
    {
        TokenReader reader = new TokenReader();
        reader.SetName(string.Empty);
        // Loops while ReadElement reports another element for the given key. Null names and names
        // missing from the table are skipped without error.
        while (source.ReadElement(reader, StringTable.GetString2(-231419257)))
        {
            string name;
            if ((name = reader.GetName()) != null)
            {
                // The table lives in a static slot, so it is built on the first call and then
                // reused by every later reader instance.
                if (LookupTables.LookupTable043 == null)
                {
                    Dictionary<string, int> table = new Dictionary<string, int>(9);
                    table.Add(StringTable.GetString2(-231419251), 0);
                    table.Add(StringTable.GetString2(-231420291), 1);
                    table.Add(StringTable.GetString2(-231420323), 2);
                    table.Add(StringTable.GetString2(-231412498), 3);
                    table.Add(StringTable.GetString2(-231412511), 4);
                    table.Add(StringTable.GetString2(-231412492), 5);
                    table.Add(StringTable.GetString2(-231412529), 6);
                    table.Add(StringTable.GetString2(-231412542), 7);
                    table.Add(StringTable.GetString2(-231412635), 8);
                    LookupTables.LookupTable043 = table;
                }
                int index;
                if (LookupTables.LookupTable043.TryGetValue(name, out index))
                {
                    // Index 0 starts a new control; indexes 1 to 8 fill cells of the current one.
                    switch (index)
                    {
                        case 0:
                            CreateControl();
                            break;
                        case 1:
                            WriteX();
                            break;
                        case 2:
                            WriteY();
                            break;
                        case 3:
                            WriteXDyn();
                            break;
                        case 4:
                            WriteYDyn();
                            break;
                        case 5:
                            WriteXCon();
                            break;
                        case 6:
                            WriteYCon();
                            break;
                        case 7:
                            WriteCanGlue();
                            break;
                        case 8:
                            WritePrompt();
                            break;
                    }
                }
            }
        }
    }

    protected void RegisterHandlers()
    {
        // Uses the same nine element keys as the table in OnEnd, and each key gets exactly one
        // invoker.
        GetOptions().Register(StringTable.GetString2(-231419251), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231415125)) });
        GetOptions().Register(StringTable.GetString2(-231420291), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231420299)) });
        GetOptions().Register(StringTable.GetString2(-231420323), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231420331)) });
        GetOptions().Register(StringTable.GetString2(-231412498), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231414864)) });
        GetOptions().Register(StringTable.GetString2(-231412511), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231414890)) });
        GetOptions().Register(StringTable.GetString2(-231412492), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231415180)) });
        GetOptions().Register(StringTable.GetString2(-231412529), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231415206)) });
        GetOptions().Register(StringTable.GetString2(-231412542), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231415240)) });
        GetOptions().Register(StringTable.GetString2(-231412635), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231413525)) });
    }

    public void CreateControl()
    {
        currentControl = new Control(GetOwner());
        // Name and NameU are read from the same attribute, and each keeps its current value when
        // the attribute is absent.
        currentControl.Name = GetSource().GetAttribute(StringTable.GetString2(-231419542), currentControl.Name);
        currentControl.NameU = GetSource().GetAttribute(StringTable.GetString2(-231419542), currentControl.NameU);
        // The ID is one more than the value Add returns, so a return of 0 gives ID 1.
        currentControl.ID = controls.Add(currentControl) + 1;
    }

    public void WriteX()
    {
        ApplyValue(currentControl.X);
    }

    public void WriteY()
    {
        ApplyValue(currentControl.Y);
    }

    public void WriteXDyn()
    {
        ApplyValue(currentControl.XDyn);
    }

    public void WriteYDyn()
    {
        ApplyValue(currentControl.YDyn);
    }

    public void WriteXCon()
    {
        // A connection cell first takes its formula-error flag, then an enum read from the source
        // and cast to ConValue.
        ApplyFormulaError(currentControl.XCon.Ufe);
        currentControl.XCon.Value = (ConValue)GetSource().ReadEnumValue();
    }

    public void WriteYCon()
    {
        // Same two steps as WriteXCon, applied to the Y connection cell.
        ApplyFormulaError(currentControl.YCon.Ufe);
        currentControl.YCon.Value = (ConValue)GetSource().ReadEnumValue();
    }

    public void WriteCanGlue()
    {
        ApplyValue(currentControl.CanGlue);
    }

    public void WritePrompt()
    {
        ApplyValue(currentControl.Prompt);
    }
}
