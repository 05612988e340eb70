/// <summary>
/// Delegate that maps an array of woe arguments to one woe result.
/// </summary>
internal delegate woe NodeTransform(woe[] arguments);
