/*
 * Layout-tree node with get/set pairs for int width, height, X and Y, float X and Y scale, an
 * ITextLayout style and a list of child nodes of the same interface type.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

internal interface ILayoutNode2
{
    int GetWidth();
    void SetWidth( int width );
    int GetHeight();
    void SetHeight( int height );
    System.Collections.Generic.List<ILayoutNode2> GetChildren();
    void SetChildren( System.Collections.Generic.List<ILayoutNode2> children );

    int GetX();
    void SetX( int x );
    int GetY();
    void SetY( int y );
    ITextLayout GetStyle();
    void SetStyle( ITextLayout style );
    float GetScaleX();
    void SetScaleX( float scaleX );
    float GetScaleY();
    void SetScaleY( float scaleY );
}
