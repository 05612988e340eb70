/*
 * Content writer base that requires each subclass to supply a display name.
 */
#pragma warning disable CS1591
internal abstract class NamedComponent : ContentWriterBase
{
	internal abstract string GetDisplayName();
}
#pragma warning restore CS1591
