using System.Runtime.CompilerServices;
using GalnoRas.Conversion.License;


namespace GalnoRas.Conversion.Config
{
    /// <summary>
    /// For internal use only.
    /// </summary>
    public class NamespaceDoc
    {

    }
}

namespace GalnoRas.Conversion.Domain
{
    /// <summary>
    /// For internal use only.
    /// </summary>
    public class NamespaceDoc
    {

    }
}

namespace GalnoRas.Conversion.Exceptions
{
    /// <summary>
    /// For internal use only.
    /// </summary>
    public class NamespaceDoc
    {

    }
}
