/*
 * Single-method visitor that receives PageEvent values.
 */
using System.Runtime.CompilerServices;
using System.Runtime.Versioning;
internal interface IRecursiveVisitor
{
void Visit(PageEvent pageEvent);
}
