/// <summary>
/// Resolves an item view from an array of script object arguments and a target.
/// </summary>
internal interface IResolver6
{
    ItemViewBase Resolve(IScriptObject[] arguments, IScriptObject target);
}
