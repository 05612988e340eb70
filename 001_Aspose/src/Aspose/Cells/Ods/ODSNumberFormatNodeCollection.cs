/*
 * Keeps number format nodes in order while merging adjacent literal text: AddAndCheck appends a
 * text node's value to a trailing text node instead of adding a new node.
 */
using System.Collections.Generic;
using Aspose.Cells.Ods.DataInfo;

namespace Aspose.Cells.Ods
{
    internal class ODSNumberFormatNodeCollection : List<ODSNumberFormatNode>
    {
        public ODSNumberFormatNode AddAndCheck(ODSNumberFormatNode node)
        {
            // For example, if the last node is text "(" and the new node is text "-", the result
            // is one node "(-", and that existing node is returned.
            if (this.Count > 0 && node.Type == ODSNumberFormatNodeType.Text)
            {
                ODSNumberFormatNode baseNode = this[this.Count - 1];
                
                if (baseNode.Type == ODSNumberFormatNodeType.Text)
                {
                    baseNode.NodeValue += node.NodeValue;
                    return baseNode;
                }
            }

            this.Add(node);
            return node;
        }

    }
}
