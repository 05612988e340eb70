/// <summary>
/// Returns an ntu for a pair of int arguments.
/// </summary>
interface IRangeLookup
{
    
    ntu GetRange(int p0, int p1);
}
