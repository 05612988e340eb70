/// <summary>
/// Contract for an element that is started, stopped, paused, resumed and reset, with float speed,
/// volume and pan settings and a readable frame index. Placement uses paired getters and setters
/// for origin, area, size, center, offset, anchor, scale, index, z-order, layer and priority.
/// SetBounds takes an index along with a rectangle, and depth has only a setter. A stroke style is
/// both applied as an effect and stored as a filter, and IsCovered checks an lnh region with a
/// partial flag.
/// </summary>
internal interface IAnimatedElement
{
    void ApplyEffect(IStrokeStyle effect);
    void Reset();
    void Start();
    void Stop();
    void Pause();
    void Resume();
    float GetSpeed();
    void SetSpeed(float speed);
    float GetVolume();
    void SetVolume(float volume);
    float GetPan();
    void SetPan(float pan);
    int GetFrameIndex();
    void SetBounds(int index, float x, float y, float width, float height);
    System.Drawing.PointF GetOrigin();
    void SetOrigin(System.Drawing.PointF origin);
    System.Drawing.RectangleF GetArea();
    void SetArea(System.Drawing.RectangleF area);
    float GetWidth();
    void SetWidth(float width);
    float GetHeight();
    void SetHeight(float height);
    int GetIndex();
    void SetIndex(int index);
    int GetZOrder();
    void SetZOrder(int zOrder);
    int GetLayer();
    void SetLayer(int layer);
    int GetPriority();
    void SetPriority(int priority);
    float GetScale();
    void SetScale(float scale);
    void SetDepth(int depth);
    System.Drawing.PointF GetCenter();
    void SetCenter(System.Drawing.PointF center);
    System.Drawing.PointF GetOffset();
    void SetOffset(System.Drawing.PointF offset);
    System.Drawing.PointF GetAnchor();
    void SetAnchor(System.Drawing.PointF anchor);
    IStrokeStyle GetFilter();
    void SetFilter(IStrokeStyle filter);
    bool IsCovered(lnh region, bool partial);
    zlw GetPath();
    void SetPath(zlw path);
}
