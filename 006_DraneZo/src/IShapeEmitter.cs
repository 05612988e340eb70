/// <summary>
/// Emits four element kinds separately: groups, text, images and shapes.
/// </summary>
internal interface IShapeEmitter
{
    void EmitGroup(global::ygw group);
    void EmitText(global::wbi text);
    void EmitImage(global::aasi image);
    void EmitShape(global::jpr shape);
}
