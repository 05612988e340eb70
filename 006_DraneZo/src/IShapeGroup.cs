/// <summary>
/// Group of ShapeBase items with PathPoint width and height, opacity, visibility and a transform.
/// Items are added singly or as a list and removed singly.
/// </summary>
interface IShapeGroup
{
    PathPoint Width();
    void Width(PathPoint p0);
    PathPoint Height();
    void Height(PathPoint p0);
    float Opacity();
    void Opacity(float p0);
    bool IsVisible();
    void IsVisible(bool p0);
    void Add(System.Collections.Generic.List<ShapeBase> p0);
    void Add(ShapeBase p0);
    rqs Transform();
    void Remove(ShapeBase p0);
}
