/*
 * Pen origin, size and scale settings applied to a drawing state with a metric calculator, plus
 * clipping. SizeY is read-only here, while ScaleX and ScaleY are write-only.
 */
using System.Drawing.Drawing2D;
using DraneZo;
internal interface IPenSettings
{
void Apply(IDrawingState state, IMetricCalculator calculator);
void SetOriginX(double originX);
void SetOriginY(double originY);
void SetClip(IDrawingState state);
double GetOriginX();
void SetSizeX(double sizeX);
double GetOriginY();
void SetScaleX(double scaleX);
double GetSizeX();
void SetScaleY(double scaleY);
double GetSizeY();
void SetScale(double scale);
double GetScale();
}
