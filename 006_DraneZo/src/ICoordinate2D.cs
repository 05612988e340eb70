/// <summary>
/// Holds an x and y position that can be set, bound to a surface and a scaler, with a zoom that can
/// only be read.
/// </summary>
internal interface ICoordinate2D
{
void Bind(ScreenSurface index, IScaler value);
void SetX(double x);
void SetY(double y);
double GetX();
double GetY();
double GetZoom();
} // END interface
