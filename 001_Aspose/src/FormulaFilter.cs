/*
 * A formula filter that returns a value at once when nqn is true and maps ajot values to
 * ErrorValue.agsc. Other values are converted through ziu with the stored context, and a
 * conversion that still fails nqn also becomes agsc. Enabled is always false and ignores sets, and
 * ApplyContext does nothing.
 */
using Aspose.Cells.Tables;

#nullable disable
internal sealed class FormulaFilter : ArgumentEvaluator, FormulaCopy
{
  private readonly EvalContext3 context;

  internal FormulaFilter(EvalContext3 context) => this.context = context;

  public FormulaValue2 Filter(FormulaValue2 value)
  {
    if (value.nqn())
      return value;
    if (value.ajot())
      return ErrorValue.agsc;
    // Conversion uses the context given at construction; ApplyContext never replaces it.
    value = value.ziu(this.context);
    return value.nqn() ? value : ErrorValue.agsc;
  }

  public FormulaValue2 FilterWithFlag(FormulaValue2 value, bool flag) => this.Filter(value);

  public bool Enabled
  {
    get => false;
    set
    {
    }
  }

  public void ApplyContext(EvalContext3 context)
  {
  }

  public ValueKind4 FilterKind => ValueKind4.Function;

  public FormulaCopy CreateFilter(EvalContext3 context) => (FormulaCopy) new FormulaFilter(context);
}
