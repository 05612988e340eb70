/// <summary>
/// Handler shape that takes an object and a vgp argument and returns nothing.
/// </summary>
internal delegate void ItemChangedHandler(object p0, vgp p1);
