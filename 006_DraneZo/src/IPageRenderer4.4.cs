/// <summary>
/// Page output contract: begin and end pages, set fonts, and draw strings at a point, links between
/// two positions, images from bytes into a rectangle, and shapes.
/// </summary>
internal 
    interface IPageRenderer4 {
        void DrawString(string  text,bvx  font,System.Drawing.PointF  origin,float  size) ;
        void DrawLink(string  target,IHasType  start,IHasType  end) ;
        void DrawImage(byte[]  data,ImageFormatRef  format,System.Drawing.RectangleF  bounds,aqd  options) ;
        void DrawShape(qve  shape) ;
        void EndPage() ;
        void BeginPage(ElementInfo  info) ;
        void Finish() ;
        void SetFont(bvx  font) ;
    }
