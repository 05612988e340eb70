using System.Text;
using System.Web;
using System.Xml.Xsl;
using System.Xml.Serialization;
using System.Security.Cryptography;

internal abstract class NodeEmitterBase : RuleBase2
{

    protected abstract int GetRepeatCount();

    /// <summary>
    /// Pushes a scope that CanRestore later pops, so the two calls must stay paired; the first
    /// string is emitted GetRepeatCount times and then the closing string once.
    /// </summary>
    public override bool __n5e86a54b6ddd527ddee0fec7(Element6 element, ScopeContext2 scope)
    {
        scope.PushScope(AccessLevel.Internal);

        for (int i = 0; i < this.GetRepeatCount(); ++i)
            scope.GetEnvironment().exgu(scope, StringDecoder2.GetString(1580711850));

        scope.GetEnvironment().exgu(scope, StringDecoder2.GetString(1580706615));

        return false;
    }

    public override bool CanRestore(Element6 element, ScopeContext2 scope)
    {
        scope.PopScope();

        return false;
    }

    public override CheckResult ClassifyTarget(ScopeContext2 scope)
    {
        return CheckResult.Continue;
    }

    public override CheckResult ClassifyPair(ScopeContext2 left, ScopeContext2 right)
    {
        return CheckResult.Continue;
    }

    /// <summary>
    /// Continues only when the right-hand resolver has the Terminal flag set; otherwise it stops.
    /// </summary>
    public override CheckResult ClassifyLeftFlag(ScopeContext2 left, ScopeContext2 right)
    {
        if ((right.GetResolver().GetFlags() & NodeFlags.Terminal) == NodeFlags.Terminal)
        {
            return CheckResult.Continue;
        }
        else
        {
            return CheckResult.Stop;
        }
    }

    public override CheckResult __nafe6bf81469b5a5c393999cf(ScopeContext2 left, ScopeContext2 right)
    {
        if ((right.GetResolver().GetFlags() & NodeFlags.Terminal) == NodeFlags.Terminal)
        {

            return CheckResult.Continue;
        }
        else
        {
            return CheckResult.Stop;
        }
    }

    public override ValueKind5 Mode()
    {
        return ValueKind5.Composite;
    }
}
