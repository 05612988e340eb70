/// <summary>
/// Plug-in step that takes an ns source and PathOptions and returns a PathOptions result.
/// </summary>
internal interface IConverterPlugin
{
	PathOptions Convert(ns source, PathOptions options);
}
