/*
 * Reads the field rows of a shape's text into a field collection. OnEnd walks the rows with a
 * token reader and maps each tag name to one of ten handlers through a static lookup table built
 * on first use. AddCellDefinitions registers the same ten names against handler names for the
 * options-driven path. SelectField picks or creates the current field, and every other handler
 * writes into that field, so it must run first for each row. Enum cells read a missing value as
 * int.MinValue before casting.
 */
using System;
using System.Collections.Generic;

internal sealed class ShapeFieldVisitor : TextSheetWriter
{
    private Aspose.Diagram.FieldCollection _fields;
    private Aspose.Diagram.Field _field;

    public ShapeFieldVisitor(ParentContext p, Aspose.Diagram.FieldCollection fields, DisposableBase baseAtom)
        : base(p, baseAtom)
    {
        _fields = fields;
    }

    protected override void OnEnd()
    {
        var scanner = new TokenReader();
        scanner.ooh(string.Empty);
        while (ReaderHelper.dst(scanner, StringTable.GetString2(-231419257)))
        {
            string tagName;
            if ((tagName = scanner.ooh()) != null)
            {
                // The table is shared static state: it is filled once, on the first call, and
                // reused by every later visitor. The names and numbers here must match the cases
                // in the switch below.
                if (LookupTables.LookupTable047 == null)
                {
                    var dictionary = new Dictionary<string, int>(10);
                    dictionary.Add(StringTable.GetString2(-231419251), 0);
                    dictionary.Add(StringTable.GetString2(-231412614), 1);
                    dictionary.Add(StringTable.GetString2(-231412658), 2);
                    dictionary.Add(StringTable.GetString2(-231412643), 3);
                    dictionary.Add(StringTable.GetString2(-231412324), 4);
                    dictionary.Add(StringTable.GetString2(-231412654), 5);
                    dictionary.Add(StringTable.GetString2(-231412698), 6);
                    dictionary.Add(StringTable.GetString2(-231412678), 7);
                    dictionary.Add(StringTable.GetString2(-231412722), 8);
                    dictionary.Add(StringTable.GetString2(-231412707), 9);
                    LookupTables.LookupTable047 = dictionary;
                }
                int num;
                // Names missing from the table reach no handler, so unknown cells are skipped and
                // the loop moves on.
                if (LookupTables.LookupTable047.TryGetValue(tagName, out num))
                {
                    switch (num)
                    {
                        case 0:
                            this.SelectField();
                            continue;
                        case 1:
                            this.ReadValue();
                            continue;
                        case 2:
                            this.ReadEditMode();
                            continue;
                        case 3:
                            this.ReadFormat();
                            continue;
                        case 4:
                            this.ReadType();
                            continue;
                        case 5:
                            this.ReadUICategory();
                            continue;
                        case 6:
                            this.ReadUICode();
                            continue;
                        case 7:
                            this.ReadUIFormat();
                            continue;
                        case 8:
                            this.ReadCalendar();
                            continue;
                        case 9:
                            this.ReadObjectKind();
                            continue;
                        default:
                            continue;
                    }
                }
            }
        }
    }

    protected void AddCellDefinitions()
    {
        // Each name is the same key used in the OnEnd table, paired with a handler name to invoke
        // on this visitor. Both lists must stay in step when a cell is added.
        GetOptions().Register(StringTable.GetString2(-231419251), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231442577)) });
        GetOptions().Register(StringTable.GetString2(-231412614), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231454791)) });
        GetOptions().Register(StringTable.GetString2(-231412658), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231454823)) });
        GetOptions().Register(StringTable.GetString2(-231412643), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231455113)) });
        GetOptions().Register(StringTable.GetString2(-231412324), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231413719)) });
        GetOptions().Register(StringTable.GetString2(-231412654), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231455151)) });
        GetOptions().Register(StringTable.GetString2(-231412698), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231455183)) });
        GetOptions().Register(StringTable.GetString2(-231412678), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231455215)) });
        GetOptions().Register(StringTable.GetString2(-231412722), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231454991)) });
        GetOptions().Register(StringTable.GetString2(-231412707), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231455057)) });
    }

    public void SelectField()
    {
        // A missing index reads as int.MinValue and is checked by IsValidIndex like any other
        // value. An index not yet present creates a new field for the current owner and appends
        // it.
        int ix = GetSource().dsr(StringTable.GetString2(-231419198), int.MinValue);
        if (_fields.IsValidIndex(ix))
        {
            _field = _fields[ix]; //if reading of the same field header was already. E.g. when use different ShapeNodeParsers.
        }
        else
        {
            _field = new Aspose.Diagram.Field(GetOwner());
            _field.IX = ix;
            _fields.Add(_field);
        }
    }

    public void ReadValue()
    {
        ApplyFormulaErrorValue(_field.Value.Ufev);
        // The attribute read uses the field's current value as its default, so a row without it
        // leaves the value unchanged.
        _field.Value.Val = GetSource().dsr(StringTable.GetString2(-231423295), _field.Value.Val);
        // If the value is still empty, dsu() supplies it instead. The flag returned by dst() is
        // saved, set to true for that read, and restored afterwards so later reads run with the
        // original setting.
        if (_field.Value.Val.Length == 0)
        {
            bool swch = GetSource().dst();
            GetSource().dsr(true);
            _field.Value.Val = GetSource().dsu();
            GetSource().dsr(swch);
        }
    }

    public void ReadEditMode()
    {
        // EditMode and the three UI cells go through ApplyValue with no extra handling.
        ApplyValue(_field.EditMode);
    }

    public void ReadFormat()
    {
        ApplyFormulaErrorValue(_field.Format.Ufev);
        // As in ReadValue, a missing attribute keeps the current format, but an empty string has
        // no fallback here.
        _field.Format.Val = GetSource().dsr(StringTable.GetString2(-231423295), _field.Format.Val);
    }

    public void ReadType()
    {
        ApplyFormulaError(_field.Type.Ufe);
        // A missing attribute gives int.MinValue, which is cast to the enum as is instead of
        // keeping the previous type.
        _field.Type.Value = (Aspose.Diagram.TypeFieldValue)GetSource().dsr(StringTable.GetString2(-231423295), int.MinValue);
    }

    public void ReadUICategory()
    {
        ApplyValue(_field.UICat);
    }

    public void ReadUICode()
    {
        ApplyValue(_field.UICod);
    }

    public void ReadUIFormat()
    {
        ApplyValue(_field.UIFmt);
    }

    public void ReadCalendar()
    {
        ApplyFormulaError(_field.Calendar.Ufe);
        // Same pattern as ReadType: the error flag comes first, then the cast value, with
        // int.MinValue when the value is missing.
        _field.Calendar.Value = (Aspose.Diagram.CalendarValue)GetSource().dsr(StringTable.GetString2(-231423295), int.MinValue);
    }

    public void ReadObjectKind()
    {
        ApplyFormulaError(_field.ObjectKind.Ufe);
        _field.ObjectKind.Value = (Aspose.Diagram.ObjectKindValue)GetSource().dsr(StringTable.GetString2(-231423295), int.MinValue);
    }
}
