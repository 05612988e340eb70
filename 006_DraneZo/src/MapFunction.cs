/// <summary>
/// Delegate mapping an hwe and an object to an mpa.
/// </summary>
internal delegate mpa MapFunction(hwe p0, object p1);
