/// <summary>
/// Dynamic member object that exposes one extra member, id 589990625. GetFlags returns a
/// TargetMethodBinding for it under a decoded name, and Invoke with that id returns
/// ConcatenatedText. All other ids go to DynamicMemberBase.
/// </summary>
sealed class TypedProxy : DynamicMemberBase
{
    public TypedProxy()
    {
        InitializeHook(this);
    }
    
    protected static void InitializeHook(TypedProxy proxy)
    {
    }

    public string ConcatenatedText()
    {
        // Each id is decoded separately and folded left with StringOps.ahhf, starting from the
        // first; ids that repeat are decoded again at each occurrence.
        int[] partIds =
        {
            1579398407, 1579399682, 1579385925, 1579400281, 1579400237, 1579400227,
            1579400417, 1579400438, 1579400330, 1579400337, 1579398494, 1579385973,
            1579385857, 1579400281, 1579400237, 1579400227, 1579400417, 1579400438,
            1579401083, 1579400337, 1579398494, 1579385973, 1579386058
        };

        string text = StringDecoder2.GetString(partIds[0]);
        for (int i = 1; i < partIds.Length; i++)
        {
            text = StringOps.ahhf(text, StringDecoder2.GetString(partIds[i]));
        }

        return text;
    }

    public override object GetFlags(string name, int memberId, bool option1, bool option2, bool option3)
    {
        if (memberId == 589990625)
        {
            return new TargetMethodBinding(this, StringDecoder2.GetString(1579400993), 589990625);
        }

        return base.GetFlags(name, memberId, option1, option2, option3);
    }

    public override object Invoke(string name, int memberId, object[] args)
    {
        if (memberId == 589990625)
        {
            return this.ConcatenatedText();
        }

        return base.Invoke(name, memberId, args);
    }
}
