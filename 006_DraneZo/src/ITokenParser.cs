/*
 * Parses an annotation within an element context into a rendered page. It takes strict and recover
 * flags and returns an error string through an out parameter.
 */
using System.Configuration.Assemblies;
using System.Runtime.InteropServices.Expando;
using System.Runtime.InteropServices.ComTypes;
using System.ComponentModel.Design;
using Microsoft.Win32;

internal interface ITokenParser
{
    IRenderedPage Parse(AnnotationInfo annotation, IElementContext context, bool strict, bool recover, out string error);
}
