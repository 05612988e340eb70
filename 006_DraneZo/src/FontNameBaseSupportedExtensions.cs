partial class FontNameBase
{
    /// <summary>
    /// Eight looked-up extension strings built once at type initialization; readonly fixes the
    /// array reference but not its elements.
    /// </summary>
    protected static readonly string[] SupportedExtensions = new string[] { StringTable5.Lookup(-844735401), StringTable5.Lookup(-844463244), StringTable5.Lookup(-843910564), StringTable5.Lookup(-845079308), StringTable5.Lookup(-843910560), StringTable5.Lookup(-843910538), StringTable5.Lookup(-843910533), StringTable5.Lookup(-843910643) };
}
