/// <summary>
/// Bundles an id with one or three ints, the BinaryField that BitSetHelper.FieldFactory builds from
/// them and the IWordOps made for that field; CreateFromArray wires the three together.
/// </summary>
internal sealed class ReductionParams
{
  internal readonly int Id;

  internal readonly int[] Parts;

  internal readonly BinaryField Handle;

  internal readonly IWordOps Info;

  internal ReductionParams(int c, int[] e, BinaryField g, IWordOps i)
  {
    Id = c;
    Parts = e;
    Handle = g;
    Info = i;
  }

  internal static ReductionParams Create(int c, int e, int g, int i)
  {
    // A zero g selects the single-value form, so Create(c, 5, 0, 9) stores only {5} and ignores i.
    if (g != 0)
    {
      return CreateFromArray(c, new int[3] { e, g, i });
    }
    return CreateFromArray(c, new int[1] { e });
  }

  internal static ReductionParams CreateFromArray(int c, int[] e)
  {
    BinaryField g = ((e.Length == 1) ? BitSetHelper.FieldFactory.Create(c, e[0]) : BitSetHelper.FieldFactory.Create(c, e[0], e[1], e[2]));
    IWordOps i = BitSetHelper.OpsFactory.Create(g);
    return new ReductionParams(c, e, g, i);
  }

  internal int FirstValue()
  {
    return Parts[0];
  }

  internal int SecondValue()
  {
    if (Parts.Length < 2)
    {
      return 0;
    }
    return Parts[1];
  }

  internal int ThirdValue()
  {
    if (Parts.Length < 3)
    {
      return 0;
    }
    return Parts[2];
  }

  /// <summary>
  /// AreEqual and HashOf both use only Id and Parts, never Handle or Info, so equal instances hash
  /// alike.
  /// </summary>
  internal static bool AreEqual(ReductionParams c, ReductionParams e)
  {
    if ((object)c == e)
    {
      return true;
    }
    if (c.Id != e.Id)
    {
      return false;
    }
    return ArrayCopier.AreEqual(c.Parts, e.Parts);
  }

  internal static int HashOf(ReductionParams c)
  {
    return c.Id ^ ArrayCopier.HashOf(c.Parts);
  }
}
