/// <summary>
/// Creates whz runs for an owv owner from four source types: yfg, djp, ylh and ekj. Each source
/// type has two overloads, one taking the text string directly and one taking an
/// IResourceStreamProvider.
/// </summary>
internal interface IRunFactory
{
    whz CreateRun(owv owner, yfg source, string text);
    whz CreateRun(owv owner, yfg source, IResourceStreamProvider provider);
    whz CreateRun(owv owner, djp source, string text);
    whz CreateRun(owv owner, djp source, IResourceStreamProvider provider);
    whz CreateRun(owv owner, ylh source, string text);
    whz CreateRun(owv owner, ylh source, IResourceStreamProvider provider);
    whz CreateRun(owv owner, ekj source, string text);
    whz CreateRun(owv owner, ekj source, IResourceStreamProvider provider);
}
