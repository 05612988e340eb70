/// <summary>
/// Converts a qfs source into an rzn result.
/// </summary>
internal interface IItemConverter
{
	rzn Convert(qfs source);
}
