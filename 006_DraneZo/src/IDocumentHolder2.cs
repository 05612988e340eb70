/// <summary>
/// Exposes a TransformMatrix4 tree, a GraphicsPath2 path, and a read-only flag with a getter and
/// setter.
/// </summary>
internal interface IDocumentHolder2

{

	public abstract TransformMatrix4 GetTree();

	public abstract GraphicsPath2 GetPath();

	public abstract bool IsReadOnly();

	public abstract void SetReadOnly(bool readOnly);
}
