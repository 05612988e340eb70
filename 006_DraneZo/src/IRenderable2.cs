/// <summary>
/// Renders against a QualifiedReference.
/// </summary>
internal interface IRenderable2
{
void Render(QualifiedReference reference);
}
