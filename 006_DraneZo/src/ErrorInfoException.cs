using System;

internal sealed class ErrorInfoException : Exception
{
    /// <summary>
    /// The fields start empty rather than null, so the getters return "" until a setter is called.
    /// </summary>
    private string code = string.Empty;
    private string detail = string.Empty;
    private string hint = string.Empty;

    public ErrorInfoException()
    {
    }

    public string GetCode()
    {
        return this.code;
    }

    public string GetDetail()
    {
        return this.detail;
    }

    public string GetHint()
    {
        return this.hint;
    }

    public void SetCode(string s)
    {
        code = s;
    }

    public void SetDetail(string s)
    {
        detail = s;
    }

    public void SetHint(string s)
    {
        hint = s;
    }
}
