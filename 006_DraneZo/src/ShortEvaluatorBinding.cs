/*
 * Registers one method on an evaluator that casts its first argument's object to ArgumentNode. It
 * evaluates that node as a short through EvaluateShort and returns the boxed result via
 * CreateValue.
 */
using System.Text;

internal sealed class ShortEvaluatorBinding : BindingBase<Evaluator>
{
    public ShortEvaluatorBinding(BindingContext b) : base(b) { }

    #region Properties implementation
    public override string DisplayName { get { return StringTable.GetString(1666242910); } }

    protected override void Register(BindingRegistry<Evaluator>.Registrar i)
    {
        i.AddMethod(StringTable.GetString(1666242925), (c,a)=> {
            ArgumentNode name = (ArgumentNode)a[0].GetObject();
            short t = c.EvaluateShort(name);
            return CreateValue((object)t); });
    }
    #endregion
}
