/*
 * Exposes four read-write members of a ScriptTarget to a scripting host. ExecuteOperator maps a
 * member name to the matching getter or setter on the resolved target. Getters return a wrapped
 * value. Setters apply args[0] and then defer to the base implementation.
 */
using System;
using DraneZo;

internal sealed partial class OperatorRegistry : HostBindingBase
{
    /// <summary>
    /// The primary type is fixed once for the class, and GetPrimaryType returns it.
    /// </summary>
    static OperatorRegistry()
    {
        targetType = typeof(ScriptTarget);
    }

    public override void RegisterOperators()
    {
        RegisterMember(StringTable.GetString(-320842598), AccessLevel.ReadWrite);
        RegisterMember(StringTable.GetString(-320096325), AccessLevel.ReadWrite);
        RegisterMember(StringTable.GetString(-320488149), AccessLevel.ReadWrite);
        RegisterMember(StringTable.GetString(-319895551), AccessLevel.ReadWrite);
    }

    public override Type GetPrimaryType()
    {
        return targetType;
    }

    protected override Type GetSecondaryType()
    {
        return HostObjectBinding.hdkType;
    }

    protected override ScriptValue ExecuteOperator(string text, ScriptValue self, ScriptValue[] args)
    {
        ScriptTarget target = (ScriptTarget)self.ResolvedValue();
        // The hash only narrows the candidates; each case still compares the full string, so a
        // name whose hash collides with a case but whose text differs falls through to the
        // exception.
        switch (HashFunction.ComputeHash(text))
        {
            case 1465882933u:
                if (text == StringTable.GetString(-320842582))
                {
                    return this.Wrap(target.GetName());
                }
                break;
            case 1004589009u:
                if (text == StringTable.GetString(-320842682))
                {
                    // Setters read args[0] without checking the length, so a call with no
                    // arguments fails on the array index.
                    target.SetName(args[0].ToString());
                    return base.ExecuteOperator(text, self, args);
                }
                break;
            case 3584675115u:
                if (text == StringTable.GetString(-320842670))
                {
                    return this.Wrap(target.GetValue());
                }
                break;
            case 2435123967u:
                if (text == StringTable.GetString(-320842652))
                {
                    target.SetValue(args[0].ToString());
                    return base.ExecuteOperator(text, self, args);
                }
                break;
            case 3118792910u:
                if (text == StringTable.GetString(-320842634))
                {
                    return this.Wrap(target.GetTitle());
                }
                break;
            case 1457600882u:
                if (text == StringTable.GetString(-320842748))
                {
                    target.SetTitle(args[0].ToString());
                    return base.ExecuteOperator(text, self, args);
                }
                break;
            // This name and the next one reach the same GetName/SetName pair as the first two
            // cases, so two names alias one member.
            case 3844420137u:
                if (text == StringTable.GetString(-320249981))
                {
                    return this.Wrap(target.GetName());
                }
                break;
            case 2288413965u:
                if (text == StringTable.GetString(-320249965))
                {
                    target.SetName(args[0].ToString());
                    return base.ExecuteOperator(text, self, args);
                }
                break;
        }
        // Reached for any name not matched above, including hash matches whose text differs.
        throw new OperationException(StringTable.GetString(-320842734));
    }
}
