/*
 * Parameterless callbacks that return converted output, either as a stream array or as a bundle.
 */
using System.IO;

namespace Galnoras.Web.UI.Conversion
{
#region Delegates

    public delegate Stream[] GetConverted();

    public delegate ConvertedStreamBundle StreamConversionResult();

#endregion
}
