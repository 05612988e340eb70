/// <summary>
/// Abstract ObjectRoot subclass requiring a validity check and a font matrix.
/// </summary>
internal abstract class ObjectBase : ObjectRoot
{
	public abstract bool IsValid();

	public abstract FontMatrix GetFontMatrix();
}
