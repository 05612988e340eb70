/// <summary>
/// COM-visible 2D context contract whose only member, setTransform, takes a TransformMatrix2.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ObsoleteMarker]
[ComVisibleAttribute(CompatibilityLevel.Level1)]
internal interface IContext2D
{
    [DomName("setTransform")]
    void SetTransform(TransformMatrix2 matrix);
}
