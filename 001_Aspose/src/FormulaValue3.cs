/*
 * Base for typed formula values whose kind comes from GetKind. The virtual accessors return 0,
 * null or false unless a subclass overrides them. Three renderers switch on the kind to build
 * display text, edit text and a boxed value, reading through those accessors, and kinds they do
 * not handle fall back to a default string. At this level, equality compares only kinds, and
 * AreEqual adds the reference and null cases.
 */
using Aspose.Cells;
using Aspose.Cells.Tables;
using System;
using Aspose.Cells.Charts;
using Aspose.Cells.Drawing;
using Aspose.Cells.Slicers;
using System.Data.Common;
internal abstract class FormulaValue3
{
    /// <summary>
    /// CopyFlagsFrom copies these two together; it does not copy Text and Indexes.
    /// </summary>
    internal bool IsModified;
    internal bool IsShared;
    internal string Text;
    internal int[] Indexes;
    internal abstract ValueKind7 GetKind();
    protected FormulaValue3()
    {
    }

    internal virtual double GetNumber()
    {
        return 0d;
    }

    /// <summary>
    /// 3.0 gives true and 3.5 gives false; with the base GetNumber of 0 the result is always true.
    /// </summary>
    internal bool IsWholeNumber()
    {
        return this.GetNumber() == (int)this.GetNumber();
    }

    internal virtual short GetInt16Value()
    {
        return 0;
    }

    internal virtual object GetObjectValue(bool c)
    {
        return null;
    }

    /// <summary>
    /// Kind 4 and unhandled kinds give PivotTable.cgpb.
    /// </summary>
    internal virtual string GetDisplayString(Workbook c)
    {
        ValueKind7 e = this.GetKind();
        switch (e)
        {
            case (ValueKind7)4:
                return Aspose.Cells.Pivot.PivotTable.cgpb;
            case (ValueKind7)0:
                {
                    if (!this.IsError())
                    {
                        return StringTable.xjd(-301184287);
                    }

                    return StringTable.xjd(-301184312);
                }

            // Zero gets its own string; other numbers get a prefix plus aped with 15 as the second
            // argument.
            case (ValueKind7)1:
                {
                    if (this.GetNumber() == 0d)
                    {
                        return StringTable.xjd(-301184501);
                    }

                    return StringTable.xjd(-301184386) + NumberFormatter.aped(this.GetNumber(), 15);
                }

            case (ValueKind7)3:
                {
                    double g = this.GetNumber();
                    return StringTable.xjd(-301184475) + c.Settings.ciwy().xoo(StringTable.xjd(-301118837), g, true).brtp();
                }

            // A kind-2 value whose GetStringValue is still the base null makes ToUpper throw
            // NullReferenceException.
            case (ValueKind7)2:
                return this.GetStringValue().ToUpper();
            case (ValueKind7)7:
                return this.GetInt16Value().ToString();
            case (ValueKind7)5:
                return StringTable.xjd(-301184464) + AlignmentCode.ler(this.GetByteValue());
        }

        return Aspose.Cells.Pivot.PivotTable.cgpb;
    }

    internal virtual string GetEditString(Workbook c)
    {
        ValueKind7 e = this.GetKind();
        switch (e)
        {
            case (ValueKind7)4:
                return c.Settings.GlobalizationSettings.GetEmptyDataName();
            case (ValueKind7)0:
                {
                    if (!this.IsError())
                    {
                        return StringTable.xjd(-301351972);
                    }

                    return StringTable.xjd(-301351961);
                }

            case (ValueKind7)1:
                // double.ToString() formats with the current culture.
                return this.GetNumber().ToString();
            case (ValueKind7)3:
                {
                    double i = this.GetNumber();
                    // Format code 18 is used for values up to 1, 14 for other whole values and 22
                    // otherwise. So 0.5 uses 18, and 1.0 also uses 18 because this test comes
                    // first; 45000 uses 14 and 45000.25 uses 22.
                    if (i <= 1d)
                    {
                        return c.Settings.ciwy().xoo(18, i).brtp();
                    }

                    if (i == (int)i)
                    {
                        return c.Settings.ciwy().xoo(14, i).brtp();
                    }

                    return c.Settings.ciwy().xoo(22, i).brtp();
                }

            case (ValueKind7)2:
                return this.GetStringValue();
            case (ValueKind7)7:
                return this.GetInt16Value().ToString();
            case (ValueKind7)5:
                return AlignmentCode.ler(this.GetByteValue());
        }

        return c.Settings.GlobalizationSettings.GetEmptyDataName();
    }

    /// <summary>
    /// Boxes a bool for kind 0, a double for kinds 1 and 3, and strings for the other kinds, so the
    /// runtime type depends on the kind.
    /// </summary>
    internal virtual object GetFormattedValue(Workbook c)
    {
        switch (this.GetKind())
        {
            case (ValueKind7)4:
                return c.Settings.GlobalizationSettings.GetEmptyDataName();
            case (ValueKind7)0:
                return this.IsError();
            case (ValueKind7)1:
                return this.GetNumber();
            case (ValueKind7)3:
                return this.GetNumber();
            case (ValueKind7)2:
                return this.GetStringValue();
            case (ValueKind7)7:
                return this.GetInt16Value().ToString();
            case (ValueKind7)5:
                return AlignmentCode.ler(this.GetByteValue());
        }

        return c.Settings.GlobalizationSettings.GetEmptyDataName();
    }

    internal virtual string GetStringValue()
    {
        return null;
    }

    internal virtual byte GetByteValue()
    {
        return 0;
    }

    internal virtual string GetErrorText()
    {
        return AlignmentCode.ler(this.GetByteValue());
    }

    internal virtual bool IsError()
    {
        return false;
    }

    internal virtual bool IsEmptyResult()
    {
        return false;
    }

    /// <summary>
    /// A null argument counts as equal only to kind 4; otherwise any two values of the same kind
    /// are equal here, whatever their content.
    /// </summary>
    internal virtual bool IsEqualTo(FormulaValue3 c)
    {
        if (c == null)
        {
            return this.GetKind() == (ValueKind7)4;
        }

        if (this.GetKind() != c.GetKind())
        {
            return false;
        }

        return true;
    }

    internal virtual void CopyFlagsFrom(FormulaValue3 c)
    {
        this.IsModified = c.IsModified;
        this.IsShared = c.IsShared;
    }

    /// <summary>
    /// The same reference, including two nulls, counts as equal, and a single null does not. So
    /// AreEqual(x, null) is false even for a kind-4 x whose IsEqualTo(null) is true.
    /// </summary>
    internal static bool AreEqual(FormulaValue3 c, FormulaValue3 e)
    {
        if ((object)c == (object)e)
        {
            return true;
        }

        if (c == null || e == null)
        {
            return false;
        }

        return c.IsEqualTo(e);
    }
}
