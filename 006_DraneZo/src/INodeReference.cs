/*
 * Reference contract exposing a kind of type rbr.rcm and a getter and setter for an rwt node.
 */
using System.Runtime.CompilerServices;
internal interface INodeReference
{
    rbr.rcm GetKind();
    rwt GetNode();
    void SetNode(rwt p0);
}
