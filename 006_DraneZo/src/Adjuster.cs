/// <summary>
/// Abstract base whose subclasses map one integer to another through Adjust.
/// </summary>
internal abstract class Adjuster
{
    public abstract int Adjust(int value);
}
