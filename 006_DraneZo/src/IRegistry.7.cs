/// <summary>
/// Maps ssp keys to aams values and exposes an ait default.
/// </summary>
internal interface IRegistry {
  ait GetDefault();
  void Register(ssp key, aams value);
  bool Contains(ssp key);
  aams Get(ssp key);
}
