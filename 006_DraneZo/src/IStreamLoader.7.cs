/// <summary>
/// Loads within a context from an opener, a path or a stream.
/// </summary>
internal interface IStreamLoader
{
	vxy<gal.gam, xjy> Load(xjy context, IStreamOpener2 opener);

	vxy<gal.gam, xjy> Load(xjy context, string path);

	vxy<gal.gam, xjy> Load(xjy context, System.IO.Stream stream);
}
