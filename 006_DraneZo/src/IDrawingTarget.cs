/// <summary>
/// Drawing target that accepts shapes, points and items, then completes.
/// </summary>
internal 
    interface IDrawingTarget
        :kif {
        void Draw(tbe  shape) ;
        void Draw(Point2D  point) ;
        void Draw(pwi  item) ;
        void  Complete() ;
    }
