/// <summary>
/// Visitor with thirteen Visit overloads, one per node type, each returning object. The
/// compile-time type of the argument picks the overload that runs.
/// </summary>
internal interface IVisitor7
{
	object Visit(icf node);

	object Visit(kjh node);

	object Visit(abhp node);

	object Visit(mjy node);

	object Visit(ogp node);

	object Visit(tdu node);

	object Visit(cgk node);

	object Visit(cwn node);

	object Visit(lvt node);

	object Visit(phb node);

	object Visit(jhm node);

	object Visit(mji node);

	object Visit(oow node);
}
