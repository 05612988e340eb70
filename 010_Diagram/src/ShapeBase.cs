/*
 * Abstract base that keeps an owner, a cgj formula and a name, and writes the formula out as
 * cells. The Formula setter rejects null and the Name setter replaces null with a constant
 * default. Subclasses implement WriteCells and can call WriteFormula.
 */
using System;
using Aspose.Diagram;

internal abstract class ShapeBase : chl

{
    private readonly box owner;
    private cgj formula;
    private string name;
    [ConditionalWrite(true)]
    public abstract void WriteCells(CellStream stream);

    protected ShapeBase(box owner, string text)
        : base(text)
    {
        this.owner = owner;
        formula = cgj.vwb();
        name = StringTable.GetString2(-231417702);
    }


    public cgj Formula()
    {
        return formula;
    }

    public void Formula(cgj value)
    {
        if (value == null)
        {
            throw new System.ArgumentNullException(string.Empty);
        }

        formula = value;
    }

    public string Name()
    {
        return name;
    }

    public void Name(string value)
    {
        name = value != null ? value : StringTable.GetString2(-231417702);
    }

    /// <summary>
    /// Writes nothing when vwn() is true; otherwise it writes cell 62 from vwt(), and cell 420 from
    /// cgj.vwb(formula) only when vws() is true.
    /// </summary>
    protected void WriteFormula(CellStream stream)
    {
        if (formula == null || formula.vwn())
        {
            return;
        }

        stream.prh(62, formula.vwt());
        if (formula.vws())
        {
            stream.prh(420, cgj.vwb(formula));
        }
    }
}
