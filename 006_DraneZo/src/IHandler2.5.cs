/// <summary>
/// Single Handle method taking an fwe drawing surface.
/// </summary>
internal interface IHandler2
{
	void Handle(fwe drawingSurface);
}
