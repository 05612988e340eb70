/// <summary>
/// Projects vec points to PointF, and zjc lengths to doubles with a horizontal flag, under a
/// settable scale and origin. It also reports bounds, zoom, rotation and a settable visibility.
/// GetFill and CreateElement carry tuh(true).
/// </summary>
internal interface IViewport
{
    System.Drawing.PointF Project(vec point);
    double Project(zjc length, bool horizontal);
    void SetScale(double scaleX, double scaleY);
    System.Drawing.PointF GetOrigin();
    void SetOrigin(System.Drawing.PointF origin);
    iki GetBounds();
    [tuh(true)]
    emb GetFill();
    [tuh(true)]
    kka CreateElement(IValueConverter5 converter, ynt options);
    double GetZoom();
    double GetRotation();
    bool IsVisible();
    void SetVisible(bool visible);
}
