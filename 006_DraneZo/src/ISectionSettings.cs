/// <summary>
/// Section settings with a getter and setter for each value: header and footer sets, a
/// first-page-differs flag, columns, a continuous flag, a break source and a title.
/// </summary>
internal interface ISectionSettings
{
    Url GetHeaderSet();

    void SetHeaderSet(Url value);

    hat GetFooterSet();

    void SetFooterSet(hat value);

    bool IsFirstPageDifferent();

    void SetFirstPageDifferent(bool value);

    IWriterHandler GetColumns();

    void SetColumns(IWriterHandler value);

    bool IsContinuous();

    void SetContinuous(bool value);

    DataSource GetBreak();

    void SetBreak(DataSource value);

    string GetTitle();

    void SetTitle(string value);
}
