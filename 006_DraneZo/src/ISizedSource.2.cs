/// <summary>
/// Extends moa with a 64-bit size.
/// </summary>
internal interface ISizedSource : moa
{
	long GetSize();
}
