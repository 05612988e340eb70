/// <summary>
/// Read-only getters for a dam fill, a jtd.jtz kind, min and max X and Y, angle, opacity, spacing
/// and width as floats, and an int count.
/// </summary>
interface IShapeStyle
{
    
    dam GetFill();
    
    jtd.jtz GetKind();
    
    float GetMinX();
    
    float GetMinY();
    
    float GetMaxX();
    
    float GetMaxY();
    
    float GetAngle();
    
    float GetOpacity();
    
    float GetSpacing();
    
    float GetWidth();
    
    int GetCount();
}
