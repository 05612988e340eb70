/*
 * Visitor contract with five Visit overloads, one per node type. C# picks the overload from the
 * static type of the argument.
 */
using System.Configuration.Assemblies;
using System.Runtime.InteropServices.Expando;
using System.Runtime.InteropServices.ComTypes;
using System.ComponentModel.Design;
using Microsoft.Win32;

internal interface IVisitor3
{
    void Visit(wjv node);

    void Visit(aawx node);

    void Visit(lel node);

    void Visit(aaya node);

    void Visit(xfh node);
}
