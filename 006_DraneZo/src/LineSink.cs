/// <summary>
/// Plain holder of three integers, three strings and an Action2 kind, read and written through
/// get/set pairs with no validation.
/// </summary>
internal sealed class LineSink
{
    public LineSink()
    {
    }
    /// <summary>
    /// Only title and code are set here; level, depth and rank start at 0 and description stays
    /// null.
    /// </summary>
    public LineSink(string a, string b)
    {
        title = a;
        code = b;
    }
    public int GetLevel()
    {
        return level;
    }
    public void SetLevel(int a)
    {
        level = a;
    }
    public int GetDepth()
    {
        return depth;
    }
    public void SetDepth(int a)
    {
        depth = a;
    }
    public int GetRank()
    {
        return rank;
    }
    public void SetRank(int a)
    {
        rank = a;
    }
    public string GetDescription()
    {
        return description;
    }
    public void SetDescription(string a)
    {
        description = a;
    }
    public string GetTitle()
    {
        return title;
    }
    public void SetTitle(string a)
    {
        title = a;
    }
    public string GetCode()
    {
        return code;
    }
    public void SetCode(string a)
    {
        code = a;
    }
    internal Action2 GetKind()
    {
        return kind;
    }
    internal void SetKind(Action2 a)
    {
        kind = a;
    }
    private int level;
    private int depth;
    private int rank;
    private string description;
    private string title;
    private string code;
    /// <summary>
    /// The field initializer runs before either constructor body, so both constructors start with
    /// Action2.Default.
    /// </summary>
    private Action2 kind = Action2.Default;
}
