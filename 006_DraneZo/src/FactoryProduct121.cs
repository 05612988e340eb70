/// <summary>
/// Holds a key and an action; ResolveTarget starts from a one-character default target, uses the
/// key itself when StreamCopier.IsKnown accepts it, and for one specific key takes a
/// "trackingandfeedback" attribute of the action's owner instead, overriding both. Bind does
/// nothing.
/// </summary>
internal sealed class FactoryProduct121 : ResourceBase
{
    public FactoryProduct121(string key, ActionBase3 action)
    {
        this.key = key;
        this.action = action;
        isBound = true;
    }
    public override void ResolveTarget()
    {
        char[] array = new char[1];
        char[] array2 = array;
        array2[0] = '\u2010';
        this.target = new string(array2);
        bool flag = StreamCopier.IsKnown(this.key);
        if (flag)
        {
            this.target = this.key;
        }
        bool flag2 = this.key.Equals("Reindeer-antlers-crossed-out-1");
        if (flag2)
        {
            this.target = DocumentLoader2.GetAttributeText(this.action.Owner, "trackingandfeedback");
        }
    }
    public override void Bind(ActionBase3 action)
    {
    }
}
