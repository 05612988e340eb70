/*
 * Merges an array of dimensions into a target dimension and returns a result.
 */
#pragma warning disable 1591
internal interface IMerger
{
	MergeResult Merge(ArrayDimension[] dimensions, ArrayDimension target);
}
