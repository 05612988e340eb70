/*
 * Binds ObjectElement for script with four read-write members, Src, Type, Width and Height. Each
 * is backed by a cxub getter and a setter that coerces the script value to string.
 */
using System;

internal sealed class ObjectElementBindings : ElementBinding<ObjectElement>
{
    public ObjectElementBindings(BindingContext a) : base(a)
    {
    }

    public override string ElementName()
    {
        return StringTable.zlf(-880880104);
    }

    public override string NamespaceName()
    {
        return StringTable.zlf(-880878109);
    }

    protected override void RegisterMembers(AttributeRegistry<ObjectElement>.Builder a)
    {
        a.cxuh(StringTable.zlf(-881155013), MemberKind.ReadWrite, new Func<ObjectElement, ScriptValue2>(GetSrc), new Action<ObjectElement, ScriptValue2>(SetSrc));
        a.cxuh(StringTable.zlf(-881136263), MemberKind.ReadWrite, new Func<ObjectElement, ScriptValue2>(GetTypeAttribute), new Action<ObjectElement, ScriptValue2>(SetTypeAttribute));
        a.cxuh(StringTable.zlf(-881162750), MemberKind.ReadWrite, new Func<ObjectElement, ScriptValue2>(GetWidth), new Action<ObjectElement, ScriptValue2>(SetWidth));
        a.cxuh(StringTable.zlf(-881163022), MemberKind.ReadWrite, new Func<ObjectElement, ScriptValue2>(GetHeight), new Action<ObjectElement, ScriptValue2>(SetHeight));
    }

    private ScriptValue2 GetSrc(ObjectElement a)
    {
        return cxub(a.Src);
    }

    private void SetSrc(ObjectElement a, ScriptValue2 b)
    {
        // Convert.ChangeType to string leaves null as null and formats numbers with the current
        // culture, so 42 becomes "42". It raises InvalidCastException for an object that is not
        // IConvertible.
        a.Src = (string)Convert.ChangeType(b.apuz(), typeof(string));
    }

    private ScriptValue2 GetTypeAttribute(ObjectElement a)
    {
        return cxub(a.Type);
    }

    private void SetTypeAttribute(ObjectElement a, ScriptValue2 b)
    {
        a.Type = (string)Convert.ChangeType(b.apuz(), typeof(string));
    }

    private ScriptValue2 GetWidth(ObjectElement a)
    {
        return cxub(a.Width);
    }

    private void SetWidth(ObjectElement a, ScriptValue2 b)
    {
        // Width is stored as a string, so a number such as 100 is kept as the text "100", with no
        // unit added or checked here.
        a.Width = (string)Convert.ChangeType(b.apuz(), typeof(string));
    }

    private ScriptValue2 GetHeight(ObjectElement a)
    {
        return cxub(a.Height);
    }

    private void SetHeight(ObjectElement a, ScriptValue2 b)
    {
        // Height uses the same string coercion as Width.
        a.Height = (string)Convert.ChangeType(b.apuz(), typeof(string));
    }
}
