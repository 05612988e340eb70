using System.Runtime.CompilerServices;


namespace GalnoRas.Conversion.Handler.Cache
{
    /// <summary>
    /// For internal use only.
    /// </summary>
    public class NamespaceDoc
    {

    }
}
