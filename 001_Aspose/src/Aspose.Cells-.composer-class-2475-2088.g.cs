using System.Collections;

internal sealed class PageSetupData {
    internal int RowIndex;

    internal int ColumnIndex;

    internal int HorizontalResolution = 1000;

    internal int VerticalResolution = 1000;

    internal int FirstPageNumber = -1;

    internal string HeaderText = string.Empty;

    internal string FooterText = string.Empty;

    internal string SheetName;

    internal string Title;

    internal string Author;

    internal string Subject;

    internal string Keywords;

    internal ArrayList Items = new ArrayList();

    public PageSetupData() {
    }
}
