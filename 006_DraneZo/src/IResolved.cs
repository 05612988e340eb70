/// <summary>
/// Range matcher that adds binding lookup; Find takes a ref position and a limit.
/// </summary>
internal interface IResolved : IRangeMatcher
{
	bool Contains(IValueBinding binding);

	bool Find(IValueBinding binding, ref int position, int limit);
}
