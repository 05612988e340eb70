/*
 * Creates an IRenderer4 for a given name.
 */
using DraneZo.Text;
using DraneZo.Operators;
internal interface INodeLookup
{
IRenderer4 Create(string name);
}
