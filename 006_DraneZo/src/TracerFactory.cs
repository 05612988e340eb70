/// <summary>
/// Abstract source of SymbolScope objects; Default is a DefaultStyleProvider2 instance.
/// </summary>
internal abstract class TracerFactory
{
    public abstract SymbolScope CreateDefault();

    public abstract SymbolScope CreateNamed(string name);

    public static readonly TracerFactory Default = new DefaultStyleProvider2();
}
