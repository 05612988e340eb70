/// <summary>
/// Loads a transformable object from a font source, raw bytes and a name.
/// </summary>
[ScriptAccess(ScriptAccessKinds.Extended)]
internal interface IFontLoader
{
	ITransformable2 Load(FontSource source, byte[] data, string name);
}
