/// <summary>
/// Handler shape that takes an object and a tbq argument and returns nothing.
/// </summary>
internal delegate void ItemEventHandler(object p0, tbq p1);
