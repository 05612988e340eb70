using System;
using System.Runtime.InteropServices;

/// <summary> 
/// NodeFilter interface is an object NodeIterator can invoke to determine whether to accept or reject a specific node (during a document traversal). 
/// </summary> 
[ComVisible(true)]
[DomInterface]
[DomName("NodeFilter")]
[Exposure(ExposureLevel.Public)]
internal interface INodeFilter
{
    /// <summary> 
    /// Invokes selection of a specific node 
    /// NodeIterator will only display those nodes that are approved by the node filter. 
    /// </summary>
    /// <param name="node">The node to check whether to show or not</param> 
    /// <returns>Return value may be any of the FilterResult values</returns>
    [DomName("acceptNode")]
    System.Int16 AcceptNode(OpcodeEntry node);
}
