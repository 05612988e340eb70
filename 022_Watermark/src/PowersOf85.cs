/// <summary>
/// Powers of 85 in descending order, from 85^4 down to 85^0.
/// </summary>
internal static class PowersOf85
{
  private static readonly uint[] values = new uint[5]
  {
    52200625U,
    614125U,
    7225U,
    85U,
    1U
  };
}
