using DraneZo;

using DraneZo.Forms;

/// <summary>
/// Callbacks for walking a script tree. EnterScope/ExitScope, EnterLoop/ExitLoop and
/// EnterWith/ExitWith are named pairs, and each exit takes the same node type as its enter.
/// </summary>
internal interface IScriptVisitor : IScriptInvoker
{
    void EnterScope(cdl scope);

    void ExitScope(cdl scope);

    void VisitStatement(uwl statement);

    void VisitExpression(klq expression);

    void PushValue(object value);

    void VisitReference(rmq reference);

    void SetResult(object result);

    void Call(object target, ValueList<object> arguments);

    void PushArguments(ValueList<object> arguments);

    void VisitFunction(gvd function);

    void VisitLiteral(ldh literal);

    void VisitOperator(mql op);

    void VisitBinding(vbd binding);

    void Assign(zwe target, object value, bool strict);

    void Return();

    void PopArguments(ValueList<object> arguments);

    void Define(string name, object value);

    void EnterLoop(klr loop);

    void ExitLoop(klr loop);

    void VisitCatch(fak clause);

    void EnterWith(foh block);

    void ExitWith(foh block);

    void Declare(zwe target, object value);

    void Complete();
}
