/// <summary>
/// A scene object with a validity check, a settable position, a material, a resolver, a normal, a
/// point transform and a render call that takes a pass, a material and points.
/// </summary>
internal interface ISceneObject
{
    bool IsValid();
    
    Vector3 GetPosition();

    void SetPosition(Vector3 position);
    
    Material GetMaterial();
    
    IObjectResolver GetResolver();
    
    Vector3 GetNormal();
    
    Vector3 Transform(Vector3 point);
    
    void Render(RenderPass pass, Material material, Vector3[] points);
}
