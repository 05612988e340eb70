/*
 * Collects text in a StringBuilder and exposes it to a dynamic member layer. SetMember, GetFlags
 * and Invoke match numeric ids for the builder, a get-text method and an append method, and pass
 * any other id on to the base class.
 */
using System.Text;

internal sealed class TextAccumulator : DynamicMemberBase
{
    private const int BuilderMemberId = 98;
    private const int GetTextMethodId = 946786476;
    private const int AppendMethodId = 2113708439;

    public StringBuilder Builder;

    public TextAccumulator()
    {
        // The builder is created in the constructor and stays in place until SetMember replaces
        // it.
        InitializeBuilder(this);
    }

    protected static void InitializeBuilder(TextAccumulator accumulator)
    {
        accumulator.Builder = new StringBuilder();
    }

    public void AppendCodePoint(int codePoint)
    {
        // Code points below 65536 go in as one char, and larger ones are split into a UTF-16
        // surrogate pair. For U+1F600 (128512): 128512 >> 10 = 125, plus 55232 gives 0xD83D;
        // 128512 & 1023 = 512, plus 56320 gives 0xDE00.
        if (codePoint < 65536)
        {
            Builder.Append((char)codePoint);
            return;
        }
        Builder.Append((char)((codePoint >> 10) + 55232));
        Builder.Append((char)((codePoint & 1023) + 56320));
    }

    public string GetText()
    {
        return Builder.ToString();
    }

    public override object SetMember(string name, int id, object value, bool ignoreCase)
    {
        if (id == BuilderMemberId)
        {
            // The cast throws InvalidCastException for a value that is not a StringBuilder.
            Builder = (StringBuilder)value;
            return value;
        }
        return base.SetMember(name, id, value, ignoreCase);
    }

    public override object GetFlags(string name, int id, bool ignoreCase, bool isStatic, bool throwIfMissing)
    {
        if (id == BuilderMemberId)
        {
            return Builder;
        }
        if (id == GetTextMethodId)
        {
            // A method id returns a binding to this instance, not a value; the call itself arrives
            // later through Invoke with the same id.
            return new TargetMethodBinding(this, StringDecoder2.GetString(1580888417), GetTextMethodId);
        }
        if (id == AppendMethodId)
        {
            return new TargetMethodBinding(this, StringDecoder2.GetString(1579334957), AppendMethodId);
        }
        return base.GetFlags(name, id, ignoreCase, isStatic, throwIfMissing);
    }

    public override object Invoke(string name, int id, object[] arguments)
    {
        if (id == GetTextMethodId)
        {
            return GetText();
        }
        if (id == AppendMethodId)
        {
            // The first argument is converted with StringOps.ToInt32 and appended as one code
            // point; the call returns null.
            AppendCodePoint(StringOps.ToInt32(arguments[0]));
            return null;
        }
        return base.Invoke(name, id, arguments);
    }

    public override void SetHandler(DynamicArray<string> names)
    {
        names.Add(StringDecoder2.GetString(1580711592));
        base.SetHandler(names);
    }

    public override string ToString()
    {
        return GetText();
    }
}
