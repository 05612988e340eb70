/// <summary>
/// Maps an integer position to another integer under the given EmitOptions.
/// </summary>
internal interface IPositionCalculator
{
    int Calculate(int position, EmitOptions options);
}
