/// <summary>
/// Shape bound to scripts with two read-only point lists, named points and animatedPoints.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ComVisible]
[Scriptable]
[ElementType(ElementKind.All)]
internal interface IPolyShape
{
    [BindingName("points")]
    PointList Points { get; }
    [BindingName("animatedPoints")]
    PointList AnimatedPoints { get; }
}
