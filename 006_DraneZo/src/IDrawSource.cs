/// <summary>
/// Returns the drawer for this source, typed as IHasType.
/// </summary>
internal interface IDrawSource { IHasType GetDrawer(); }
