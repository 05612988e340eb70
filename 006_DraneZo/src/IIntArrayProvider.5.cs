/// <summary>
/// IEndpointPair extension that also returns an array of integer values.
/// </summary>
internal interface IIntArrayProvider : IEndpointPair
{
    int[] GetValues();
}
