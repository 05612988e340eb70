/// <summary>
/// Page layout contract applied from a LayoutSource, with accessors for page size, scale factor,
/// margin, orientation source and a landscape flag.
/// </summary>
internal interface IPageLayout
{
    void Apply(LayoutSource source);
    PageSize GetPageSize();
    double GetScaleFactor();
    void SetScaleFactor(double value);
    double GetMargin();
    void SetMargin(double value);
    IMeasurementSource GetOrientation();
    bool IsLandscape();
    void SetLandscape(bool value);
}
