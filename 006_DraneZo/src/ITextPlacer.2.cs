/*
 * Places text by string, by int, by index and string, or by PointF, index and string. PlaceRect
 * takes an int and a RectangleF, and GetRegions returns rectangle lists keyed by int.
 */
using System.Collections.Generic;
using System.Drawing;

interface ITextPlacer
{
    
    void Place(string p0);
    
    void Place(int p0);
    
    void PlaceAt(int p0, string p1);
    
    void PlaceAt(PointF p0, int p1, string p2);
    
    void PlaceRect(int p0, RectangleF p1);
    
    IDictionary<int, List<RectangleF>> GetRegions();
}
