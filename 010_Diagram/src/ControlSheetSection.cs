/*
 * Maps the rows of a shape's Control section onto one Control object, in both directions.
 * BuildSectionRows registers each of eight row names with a pair of method names on this instance.
 * ReadRows walks the sheet's tokens and sends each recognised row name to the matching
 * parameterless Put method. WriteRowsFromStorage calls the string-taking Put overloads in a fixed
 * order. ReadControlValues and WriteControlValues move the five header attributes between the
 * sheet or list and the control. Every Put method works on the cells of the single control given
 * to the constructor.
 */
using System;
using System.Collections.Generic;
using Aspose.Diagram;

/// <summary>
/// Provides support for Loading and Writing Control sections under the Shapesheet Element.
/// </summary>
internal sealed class ControlSheetSection : ElementBase
{
    /// <summary>
    /// The control whose cells every Put method reads or hands on. It is set once in the
    /// constructor and never replaced.
    /// </summary>
    private Control control;

    /// <summary>
    /// The diagram passed to the base comes from cc itself, so the section and its control always
    /// share one diagram. cc is dereferenced before the body runs, so it must not be null.
    /// </summary>
    public ControlSheetSection(Control cc, DisposableBase2 w)
        : base(cc.GetDiagram(), w)
    {
        control = cc;
    }

    protected override void BuildSectionRows()
    {
        // Each registration pairs a row name with two invoker targets, resolved on this instance
        // by name. The same eight row names are the keys of ReadRows' lookup table and the
        // arguments in WriteRowsFromStorage. A new row therefore has to be added in all three
        // places, keeping the index order.
        GetProperties().Register(StringTable.GetString2(-231420291), new MethodInvoker[]
        {
            new MethodInvoker(this, StringTable.GetString2(-231420299)),
            new MethodInvoker(this, StringTable.GetString2(-231420343))
        });
        GetProperties().Register(StringTable.GetString2(-231420323), new MethodInvoker[]
        {
            new MethodInvoker(this, StringTable.GetString2(-231420331)),
            new MethodInvoker(this, StringTable.GetString2(-231420375))
        });
        GetProperties().Register(StringTable.GetString2(-231412498), new MethodInvoker[]
        {
            new MethodInvoker(this, StringTable.GetString2(-231414864)),
            new MethodInvoker(this, StringTable.GetString2(-231414905))
        });
        GetProperties().Register(StringTable.GetString2(-231412511), new MethodInvoker[]
        {
            new MethodInvoker(this, StringTable.GetString2(-231414890)),
            new MethodInvoker(this, StringTable.GetString2(-231415195))
        });
        GetProperties().Register(StringTable.GetString2(-231412492), new MethodInvoker[]
        {
            new MethodInvoker(this, StringTable.GetString2(-231415180)),
            new MethodInvoker(this, StringTable.GetString2(-231415221))
        });
        GetProperties().Register(StringTable.GetString2(-231412529), new MethodInvoker[]
        {
            new MethodInvoker(this, StringTable.GetString2(-231415206)),
            new MethodInvoker(this, StringTable.GetString2(-231415255))
        });
        GetProperties().Register(StringTable.GetString2(-231412542), new MethodInvoker[]
        {
            new MethodInvoker(this, StringTable.GetString2(-231415240)),
            new MethodInvoker(this, StringTable.GetString2(-231415286))
        });
        GetProperties().Register(StringTable.GetString2(-231412635), new MethodInvoker[]
        {
            new MethodInvoker(this, StringTable.GetString2(-231413525)),
            new MethodInvoker(this, StringTable.GetString2(-231413516))
        });
    }

    protected override void ReadRows()
    {
        TokenReader token = new TokenReader();
        // Read fills token and returns false once the section ends. Tokens without a name are
        // skipped.
        while (GetSheet().Read(token, StringTable.GetString2(-231414878)))
        {
            string name;
            if ((name = token.GetName()) != null)
            {
                // The name-to-index table is built on first use and cached in a shared static
                // field, so later sections reuse it. Its indices 0 to 7 must stay in step with the
                // switch cases below.
                if (LookupTables.LookupTable083 == null)
                {
                    Dictionary<string, int> table = new Dictionary<string, int>(8);
                    table.Add(StringTable.GetString2(-231420291), 0);
                    table.Add(StringTable.GetString2(-231420323), 1);
                    table.Add(StringTable.GetString2(-231412498), 2);
                    table.Add(StringTable.GetString2(-231412511), 3);
                    table.Add(StringTable.GetString2(-231412492), 4);
                    table.Add(StringTable.GetString2(-231412529), 5);
                    table.Add(StringTable.GetString2(-231412542), 6);
                    table.Add(StringTable.GetString2(-231412635), 7);
                    LookupTables.LookupTable083 = table;
                }

                int index;
                // A name that is not in the table matches no case and is ignored, so unknown rows
                // do not stop the loop.
                if (LookupTables.LookupTable083.TryGetValue(name, out index))
                {
                    switch (index)
                    {
                        case 0:
                            PutX();
                            break;
                        case 1:
                            PutY();
                            break;
                        case 2:
                            PutXDyn();
                            break;
                        case 3:
                            PutYDyn();
                            break;
                        case 4:
                            PutXCon();
                            break;
                        case 5:
                            PutYCon();
                            break;
                        case 6:
                            PutCanGlue();
                            break;
                        case 7:
                            PutPrompt();
                            break;
                    }
                }
            }
        }
    }

    protected override void WriteRowsFromStorage()
    {
        // Rows are emitted in registration order: X, Y, XDyn, YDyn, XCon, YCon, CanGlue, Prompt.
        PutX(StringTable.GetString2(-231420291));
        PutY(StringTable.GetString2(-231420323));
        PutXDyn(StringTable.GetString2(-231412498));
        PutYDyn(StringTable.GetString2(-231412511));
        PutXCon(StringTable.GetString2(-231412492));
        PutYCon(StringTable.GetString2(-231412529));
        PutCanGlue(StringTable.GetString2(-231412542));
        PutPrompt(StringTable.GetString2(-231412635));
    }

    /// <summary>
    /// Each Read passes the control's current value as the fallback. An attribute missing from the
    /// sheet therefore leaves that property unchanged.
    /// </summary>
    protected override void ReadControlValues()
    {
        //-------------------Control Attribute-----------------------
        control.IX = GetSheet().Read(StringTable.GetString2(-231419198), control.IX);
        control.Name = GetSheet().Read(StringTable.GetString2(-231419173), control.Name);
        control.NameU = GetSheet().Read(StringTable.GetString2(-231419218), control.NameU);
        control.ID = GetSheet().Read(StringTable.GetString2(-231419230), control.ID);
        control.Del = GetSheet().Read(StringTable.GetString2(-231419205), control.Del);
    }

    /// <summary>
    /// Writes the same five attributes under the same names that ReadControlValues reads, so load
    /// and save stay symmetric.
    /// </summary>
    protected override void WriteControlValues()
    {
        //-------------------Control Attribute-----------------------
        GetList().Write(StringTable.GetString2(-231419198), control.IX);
        GetList().Write(StringTable.GetString2(-231419173), control.Name);
        GetList().Write(StringTable.GetString2(-231419218), control.NameU);
        GetList().Write(StringTable.GetString2(-231419230), control.ID);
        GetList().Write(StringTable.GetString2(-231419205), control.Del);
    }

    /// <summary>
    /// Processes X element in the Control section of a shape.
    /// </summary>
    public void PutX()
    {
        ReadControlAttributes(control.X);
    }

    /// <summary>
    /// Processes Y element in the Control section of a shape.
    /// </summary>
    public void PutY()
    {
        ReadControlAttributes(control.Y);
    }

    /// <summary>
    /// Processes XDyn element in the Control section of a shape.
    /// </summary>
    public void PutXDyn()
    {
        ReadControlAttributes(control.XDyn);
    }

    /// <summary>
    /// Processes YDyn element in the Control section of a shape.
    /// </summary>
    public void PutYDyn()
    {
        ReadControlAttributes(control.YDyn);
    }

    /// <summary>
    /// Processes XCon element in the Control section of a shape.
    /// </summary>
    public void PutXCon()
    {
        // XCon and YCon hold a cell plus a separate ConValue. The cell is handled first; then the
        // sheet's current value is read and cast to the ConValue enum.
        ReadControlAttributes(control.XCon.Ufe);
        control.XCon.Value = (ConValue)GetSheet().ReadValue();
    }

    /// <summary>
    /// Processes YCon element in the Control section of a shape.
    /// </summary>
    public void PutYCon()
    {
        ReadControlAttributes(control.YCon.Ufe);
        control.YCon.Value = (ConValue)GetSheet().ReadValue();
    }

    /// <summary>
    /// Processes CanGlue element in the Control section of a shape.
    /// </summary>
    public void PutCanGlue()
    {
        ReadControlAttributes(control.CanGlue);
    }

    /// <summary>
    /// Processes Prompt element in the Control section of a shape.
    /// </summary>
    public void PutPrompt()
    {
        ReadControlAttributes(control.Prompt);
    }

    /// <summary>
    /// These string overloads are the ones WriteRowsFromStorage calls. Each pairs the given row
    /// name with the matching cell of control.
    /// </summary>
    public void PutX(string attributeValue)
    {
        ReadControlAttributes(attributeValue, control.X);
    }

    public void PutY(string attributeValue)
    {
        ReadControlAttributes(attributeValue, control.Y);
    }

    public void PutXDyn(string attributeValue)
    {
        ReadControlAttributes(attributeValue, control.XDyn);
    }

    public void PutYDyn(string attributeValue)
    {
        ReadControlAttributes(attributeValue, control.YDyn);
    }

    public void PutXCon(string attributeValue)
    {
        // Passes the ConValue as its integer, alongside the cell. This mirrors the cast in the
        // parameterless PutXCon.
        ReadControlAttributes(attributeValue, control.XCon.Ufe, (int)control.XCon.Value);
    }

    public void PutYCon(string attributeValue)
    {
        ReadControlAttributes(attributeValue, control.YCon.Ufe, (int)control.YCon.Value);
    }

    public void PutCanGlue(string attributeValue)
    {
        ReadControlAttributes(attributeValue, control.CanGlue);
    }

    /// <summary>
    /// Processes Prompt element in the Control section of a shape.
    /// </summary>
    public void PutPrompt(string attributeValue)
    {
        ReadControlAttributes(attributeValue, control.Prompt);
    }
}
