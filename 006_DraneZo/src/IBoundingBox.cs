/*
 * Read-only bounding box given as X, Y, width and height floats.
 */
using DraneZo.Text;
using DraneZo.Operators;
internal interface IBoundingBox
{
float GetX();
float GetY();
float GetWidth();
float GetHeight();
}
