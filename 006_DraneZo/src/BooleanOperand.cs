/// <summary>
/// Holds an integer flag read from a token and applies it to a render context: only 0 enables, and
/// any other value, including the unset -1, disables. ToString writes the value into a looked-up
/// template after the shared separator.
/// </summary>
internal sealed class BooleanOperand : ValueBase3
{
    private int ValType = -1;

    public override string Prefix()
    {
        return StringTable5.Lookup(-844198055);
    }

    public int GetFlag()
    {
        return ValType;
    }

    public void SetFlag(int value)
    {
        ValType = value;
    }

    public override int ParseFlag(string k)
    {
        // Keeps the text between the first two characters and the last one, so "ab12c" yields 12.
        ValType = int.Parse(k.Substring(2, k.Length - 1 - 2));
        return 0;
    }

    public override void Emit(RenderContext2 imageBuilder)
    {
        if (ValType == 0)
        {
            imageBuilder.SetEnabled(true);
        }
        else
        {
            imageBuilder.SetEnabled(false);
        }
    }

    public override string ToString()
    {
        string SAVEVERIFYSIGNATURE =
            ValueBase3.Separator +
            StringTable5.Lookup(-844198033).Replace(StringTable5.Lookup(-844751025), ValType.ToString());
        return SAVEVERIFYSIGNATURE;
    }
}
