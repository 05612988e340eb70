/// <summary>
/// Integer-backed render intents numbered 0 to 3, with Last set to 4 after them.
/// </summary>
internal enum RenderIntent : int
{
    Default = 0,
    Picture = 1,
    Photo = 2,
    Graph = 3,
    Last = 4,
}
