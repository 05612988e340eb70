/*
 * Binds TypeInfo2 for script with four constants, two read-only name members and one check method.
 * The check method forwards two strings and a number to crqp and returns its boolean result
 * wrapped by cxub.
 */
using System;

internal sealed class TypeInfoBindings : ElementBinding<TypeInfo2>
{
    public TypeInfoBindings(BindingContext a) : base(a)
    {
    }

    public override string ElementName()
    {
        return StringTable.zlf(-880895719);
    }

    protected override void RegisterMembers(AttributeRegistry<TypeInfo2>.Builder a)
    {
        // The constant values 1, 2, 4 and 8 are each a distinct power of two.
        a.cxuj(StringTable.zlf(-880895722), this.ejdp(1d));
        a.cxuj(StringTable.zlf(-880895499), this.ejdp(2d));
        a.cxuj(StringTable.zlf(-880895522), this.ejdp(4d));
        a.cxuj(StringTable.zlf(-880895577), this.ejdp(8d));
        a.cxuh(StringTable.zlf(-880895603), MemberKind.ReadOnly, new Func<TypeInfo2, ScriptValue2>(GetTypeName), (Action<TypeInfo2, ScriptValue2>)null);
        a.cxuh(StringTable.zlf(-880895590), MemberKind.ReadOnly, new Func<TypeInfo2, ScriptValue2>(GetTypeNamespace), (Action<TypeInfo2, ScriptValue2>)null);
        a.cxug(StringTable.zlf(-880874640), new Func<TypeInfo2, ScriptValue2[], ScriptValue2>(InvokeCheck));
    }

    private ScriptValue2 GetTypeName(TypeInfo2 a)
    {
        return cxub(a.TypeName);
    }

    private ScriptValue2 GetTypeNamespace(TypeInfo2 a)
    {
        return cxub(a.TypeNamespace);
    }

    private ScriptValue2 InvokeCheck(TypeInfo2 a, ScriptValue2[] b)
    {
        string text;
        string text2;
        ulong num;
        bool info;
        text = (string)b[0].zoz();
        text2 = (string)b[1].zoz();
        // Convert.ChangeType to ulong rounds halves to even, so 2.5 becomes 2. It raises
        // OverflowException for negative values such as -1.
        num = (ulong)Convert.ChangeType(b[2].zoz(), typeof(ulong));
        info = a.crqp(text, text2, num);
        return cxub(info);
    }
}
