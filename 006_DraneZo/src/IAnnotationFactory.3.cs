/// <summary>
/// Factory contract that builds whz results from an owner, an item and a location. Each of the four
/// item types (yfg, djp, ylh, ekj) has three overloads: a wgg owner with a path string, an hnv
/// owner with a path string, and an hnv owner with an IResourceStreamProvider. The provider form
/// exists only for hnv owners.
/// </summary>
internal interface IAnnotationFactory
{
	whz CreateAnnotation(wgg owner, yfg item, string path);
	whz CreateAnnotation(hnv owner, yfg item, string path);
	whz CreateAnnotation(hnv owner, yfg item, IResourceStreamProvider provider);
	whz CreateAnnotation(wgg owner, djp item, string path);
	whz CreateAnnotation(hnv owner, djp item, string path);
	whz CreateAnnotation(hnv owner, djp item, IResourceStreamProvider provider);
	whz CreateAnnotation(wgg owner, ylh item, string path);
	whz CreateAnnotation(hnv owner, ylh item, string path);
	whz CreateAnnotation(hnv owner, ylh item, IResourceStreamProvider provider);
	whz CreateAnnotation(wgg owner, ekj item, string path);
	whz CreateAnnotation(hnv owner, ekj item, string path);
	whz CreateAnnotation(hnv owner, ekj item, IResourceStreamProvider provider);
}
