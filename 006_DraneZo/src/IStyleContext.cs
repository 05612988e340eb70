/*
 * Holds a comparison context through a matching setter and getter.
 */
using System.Configuration.Assemblies;
using System.Runtime.InteropServices.Expando;
using System.Runtime.InteropServices.ComTypes;
using System.ComponentModel.Design;
using Microsoft.Win32;

internal interface IStyleContext
{
    void SetContext(ComparisonContext context);

    ComparisonContext GetContext();
}
