/// <summary>
/// An action that only stores its value and position and sets anct, while its two overrides do
/// nothing.
/// </summary>
internal sealed class NoOpAction3 : ResourceBase
{
    public NoOpAction3(string value, ActionBase3 pos)
    {
        ancq = value;
        anco = pos;
        anct = true;
    }

    public override void __n6eae96bbb9ad1924d42161fe(ActionBase3 target)
    {
    }

    public override void __n4ca8cf9009f605ed4059d796()
    {
    }
}
