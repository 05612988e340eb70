/*
 * Three chained ObjectIdentifier values, each branched from the one above, so field order matters
 * for static initialization.
 */
namespace Aspose.Cells
{
internal static class RsaAlgorithms
	{
		internal static readonly ObjectIdentifier RootPath = new ObjectIdentifier(StringTable.Get(-301983211));

		internal static readonly ObjectIdentifier ChildPath = RootPath.Branch(StringTable.Get(-301246676));

		internal static readonly ObjectIdentifier AlgorithmPath = ChildPath.Branch(StringTable.Get(-301362082));
	}
}
