/// <summary>
/// Makes zls's Process(jbc) abstract again, so every concrete subclass must implement it.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ComVisible(CompatibilityLevel.Exchange)]
abstract class BaseStreamHandler : zls
{
    public override abstract void Process(jbc item);
}
