/// <summary>
/// Stores a name and an action in base fields; both overrides do nothing.
/// </summary>
internal sealed class ResourceEntry3 : ResourceBase
  {
    public ResourceEntry3(string a, ActionBase3 b)
    {
      this.ancq = a;
      this.anco = b;
    }

    public override void __n6eae96bbb9ad1924d42161fe(ActionBase3 a)
    {
    }

    public override void __n4ca8cf9009f605ed4059d796()
    {
    }
  }
