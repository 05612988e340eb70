/// <summary>
/// Binds an item to a gsr or rkh source and returns a whz result. Every overload takes a path
/// string. For ylh, yfg, ekj and wxb items, an rkh source also has an overload that takes an
/// IResourceStreamProvider instead. aqa, mnp and sly items have path overloads only.
/// </summary>
internal interface IDrawingBinder
{
	whz Bind(gsr source, ylh item, string path);
	whz Bind(rkh source, ylh item, string path);
	whz Bind(rkh source, ylh item, IResourceStreamProvider provider);
	whz Bind(gsr source, aqa item, string path);
	whz Bind(rkh source, aqa item, string path);
	whz Bind(gsr source, mnp item, string path);
	whz Bind(rkh source, mnp item, string path);
	whz Bind(gsr source, yfg item, string path);
	whz Bind(rkh source, yfg item, string path);
	whz Bind(rkh source, yfg item, IResourceStreamProvider provider);
	whz Bind(gsr source, ekj item, string path);
	whz Bind(rkh source, ekj item, string path);
	whz Bind(rkh source, ekj item, IResourceStreamProvider provider);
	whz Bind(gsr source, sly item, string path);
	whz Bind(rkh source, sly item, string path);
	whz Bind(gsr source, wxb item, string path);
	whz Bind(rkh source, wxb item, string path);
	whz Bind(rkh source, wxb item, IResourceStreamProvider provider);
}
