#pragma warning disable
internal sealed class PageRange : FileDescriptor
{
    private int startPage;

    private int endPage;

    public PageRange(int startPage, int endPage, FileFormat2 format, string name) : base(format, name)
    {
        SetStartPage(startPage);
        SetEndPage(endPage);
    }

    public int GetStartPage()
    {
        return startPage;
    }

    public void SetStartPage(int value)
    {
        startPage = value;
    }

    public int GetEndPage()
    {
        return endPage;
    }

    public void SetEndPage(int value)
    {
        endPage = value;
    }
}
