/// <summary>
/// Holds five fixed named values, each wrapping a looked-up string. Equality and hashing both
/// depend only on that string, so two instances with equal strings act as one key in hashed
/// collections. ToString returns the wrapped string.
/// </summary>
internal sealed class KeyName
{
    private string value;

    private KeyName(string enumVal) => this.value = enumVal;

    public static KeyName Default = new KeyName(StringTable5.Lookup(-844747028));
    public static KeyName Alternate = new KeyName(StringTable5.Lookup(-844722442));
    public static KeyName Secondary = new KeyName(StringTable5.Lookup(-844722361));
    public static KeyName Extended = new KeyName(StringTable5.Lookup(-843830472));
    public static KeyName Legacy = new KeyName(StringTable5.Lookup(-844736689));

    public override bool Equals(object obj) => this.value == ((KeyName) obj).value;

    public override int GetHashCode() => this.value == null ? 0 : this.value.GetHashCode();

    public override string ToString() => this.value;
}
