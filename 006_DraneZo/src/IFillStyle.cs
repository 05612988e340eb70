/// <summary>
/// Fill style over fcb and aabl: opacity, width, fill, outline and a gnn transform; visible and
/// enabled are settable, locked only readable.
/// </summary>
internal interface IFillStyle : fcb, aabl
{
	int GetOpacity();

	int GetWidth();

	fcb GetFill();

	fcb GetOutline();

	bool IsVisible();

	bool IsEnabled();

	bool IsLocked();

	void SetVisible(bool visible);

	void SetOutline(fcb outline);

	void SetEnabled(bool enabled);

	gnn GetTransform();
}
