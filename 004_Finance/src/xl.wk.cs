/// <summary>
/// A plain holder of 28 independent boolean options, each read and written through its own getter
/// and setter pair. No option depends on another, and nothing here validates, combines or reacts to
/// any value, so callers alone decide what each option means and when it is set.
/// </summary>
internal sealed class FlagSet2
{
    /// <summary>
    /// All 28 fields start false, because the constructor assigns none of them.
    /// </summary>
    private bool option01;
    private bool option02;
    private bool option03;
    private bool option04;
    private bool option05;
    private bool option06;
    private bool option07;
    private bool option08;
    private bool option09;
    private bool option10;
    private bool option11;
    private bool option12;
    private bool option13;
    private bool option14;
    private bool option15;
    private bool option16;
    private bool option17;
    private bool option18;
    private bool option19;
    private bool option20;
    private bool option21;
    private bool option22;
    private bool option23;
    private bool option24;
    private bool option25;
    private bool option26;
    private bool option27;
    private bool option28;

    public FlagSet2()
    {
    }

    public bool GetOption01()
    {
        return this.option01;
    }

    /// <summary>
    /// Each setter stores its value directly, so repeated or redundant sets are harmless and the
    /// last write wins.
    /// </summary>
    public void SetOption01(bool value)
    {
        this.option01 = value;
    }

    public bool GetOption02()
    {
        return this.option02;
    }

    public void SetOption02(bool value)
    {
        this.option02 = value;
    }

    public bool GetOption03()
    {
        return this.option03;
    }

    public void SetOption03(bool value)
    {
        this.option03 = value;
    }

    public bool GetOption04()
    {
        return this.option04;
    }

    public void SetOption04(bool value)
    {
        this.option04 = value;
    }

    public bool GetOption05()
    {
        return this.option05;
    }

    public void SetOption05(bool value)
    {
        this.option05 = value;
    }

    public bool GetOption06()
    {
        return this.option06;
    }

    public void SetOption06(bool value)
    {
        this.option06 = value;
    }

    public bool GetOption07()
    {
        return this.option07;
    }

    public void SetOption07(bool value)
    {
        this.option07 = value;
    }

    public bool GetOption08()
    {
        return this.option08;
    }

    public void SetOption08(bool value)
    {
        this.option08 = value;
    }

    public bool GetOption09()
    {
        return this.option09;
    }

    public void SetOption09(bool value)
    {
        this.option09 = value;
    }

    public bool GetOption10()
    {
        return this.option10;
    }

    public void SetOption10(bool value)
    {
        this.option10 = value;
    }

    public bool GetOption11()
    {
        return this.option11;
    }

    public void SetOption11(bool value)
    {
        this.option11 = value;
    }

    public bool GetOption12()
    {
        return this.option12;
    }

    public void SetOption12(bool value)
    {
        this.option12 = value;
    }

    public bool GetOption13()
    {
        return this.option13;
    }

    public void SetOption13(bool value)
    {
        this.option13 = value;
    }

    public bool GetOption14()
    {
        return this.option14;
    }

    public void SetOption14(bool value)
    {
        this.option14 = value;
    }

    public bool GetOption15()
    {
        return this.option15;
    }

    public void SetOption15(bool value)
    {
        this.option15 = value;
    }

    public bool GetOption16()
    {
        return this.option16;
    }

    public void SetOption16(bool value)
    {
        this.option16 = value;
    }

    public bool GetOption17()
    {
        return this.option17;
    }

    public void SetOption17(bool value)
    {
        this.option17 = value;
    }

    public bool GetOption18()
    {
        return this.option18;
    }

    public void SetOption18(bool value)
    {
        this.option18 = value;
    }

    public bool GetOption19()
    {
        return this.option19;
    }

    public void SetOption19(bool value)
    {
        this.option19 = value;
    }

    public bool GetOption20()
    {
        return this.option20;
    }

    public void SetOption20(bool value)
    {
        this.option20 = value;
    }

    public bool GetOption21()
    {
        return this.option21;
    }

    public void SetOption21(bool value)
    {
        this.option21 = value;
    }

    public bool GetOption22()
    {
        return this.option22;
    }

    public void SetOption22(bool value)
    {
        this.option22 = value;
    }

    public bool GetOption23()
    {
        return this.option23;
    }

    public void SetOption23(bool value)
    {
        this.option23 = value;
    }

    public bool GetOption24()
    {
        return this.option24;
    }

    public void SetOption24(bool value)
    {
        this.option24 = value;
    }

    public bool GetOption25()
    {
        return this.option25;
    }

    public void SetOption25(bool value)
    {
        this.option25 = value;
    }

    public bool GetOption26()
    {
        return this.option26;
    }

    public void SetOption26(bool value)
    {
        this.option26 = value;
    }

    public bool GetOption27()
    {
        return this.option27;
    }

    public void SetOption27(bool value)
    {
        this.option27 = value;
    }

    public bool GetOption28()
    {
        return this.option28;
    }

    public void SetOption28(bool value)
    {
        this.option28 = value;
    }
}
