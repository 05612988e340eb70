/// <summary>
/// Keeps an integer level and reports it raw, as a fraction of 20 (level 10 gives 0.5), as a
/// string, and as one link entry pairing a decoded label with that text; BuildEntries yields an
/// empty array.
/// </summary>
internal class AbsolutePosition : IResources, IIdentified2
{
    private int level;

    internal AbsolutePosition(
      int a)
    {
    this.level = a;
  }

    public int GetLevel()
    {
        return this.level;
    }

    public void SetLevel(
      int a)
    {
    this.level = a;
  }

    public float GetPercent()
    {
        return (float)this.level / 20f;
    }

  public virtual ItemDescriptor2[] BuildEntries()
    {
        return new ItemDescriptor2[0];
    }

    public virtual ItemDescriptor4[] BuildLinkEntries()
    {
        return new ItemDescriptor4[1]
        {
      new ItemDescriptor4(StringDecoder2.GetString(1580719538), this.level.ToString())
        };
    }

    public string __nb2dfcad3ec918b60dc5f01c8()
    {
        return this.level.ToString();
    }
}
