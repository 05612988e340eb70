/*
 * Stack operator whose Execute calls one method on the handler's current object and always returns
 * true. It pushes nothing onto the stack and pops nothing from it.
 */
using System;
using System.Linq;

[Serializable]
internal sealed class NoOpOperator : ActionRegistry
{
    public override string GetOperatorName()
    {
        return StringTable5.Lookup(-845042388);
    }

    public override bool Execute(EvalStack pHandler)
    {
        pHandler.__n9ceaa4ac80af10b144b7e2f3().__n9814e8fc3077d80de2329aa7();
        return true;
    }

}
