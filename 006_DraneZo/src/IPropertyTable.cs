/*
 * Control model that is also a node list, an enumerable of models, and indexable by name.
 */
using System.Collections;
using System.Collections.Generic;

internal interface IPropertyTable : INodeList, IEnumerable<IControlModel>, IEnumerable, IXmlContext, IControlModel, IXmlNodeHandler
{
    IControlModel this [string name] { get; }
}
