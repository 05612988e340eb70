/*
 * Rule that pushes a NestedText scope and hands a fresh StringBuilder to the environment through
 * exgp. CanRestore pops that scope. Both methods return false.
 */
using System.Text;

sealed class NestedTextCollector : RuleBase2
{
    public override bool __n5e86a54b6ddd527ddee0fec7(Element6 a, ScopeContext2 b)
    {
        b.PushScope(AccessLevel.NestedText);
        // When ehvn() is true the builder goes into ehvj; otherwise it goes into the last list of
        // ehvk.
        if (b.GetBuffer().ehvn())
        {
            StringBuilder c = new StringBuilder();
            b.GetBuffer().ehvj.Add(c);
            b.GetEnvironment().exgp(c);
        }
        else
        {
            StringBuilder c = new StringBuilder();
            b.GetBuffer().ehvk[b.GetBuffer().ehvk.Count - 1].Add(c);
            b.GetEnvironment().exgp(c);
        }

        return false;
    }

    public override bool CanRestore(Element6 a, ScopeContext2 b)
    {
        b.PopScope();
        return false;
    }
}
