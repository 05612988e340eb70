/// <summary>
/// Filter that produces an sfk output from an sfk input in one Apply call.
/// </summary>
internal interface IFilter
{
	sfk Apply(sfk input);
}
