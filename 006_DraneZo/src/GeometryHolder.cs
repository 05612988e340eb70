/*
 * Carries one QueryDefinition, passing the fixed values 1 and 19 to the Pair6 base.
 */
using System.Runtime.CompilerServices;
using System.Runtime.Versioning;

internal sealed class GeometryHolder : Pair6
{
	private QueryDefinition geometry;

	public GeometryHolder(QueryDefinition query)
		: base(1, 19)
	{
		geometry = query;
	}

	public QueryDefinition GetGeometry()
	{
		return geometry;
	}
}
