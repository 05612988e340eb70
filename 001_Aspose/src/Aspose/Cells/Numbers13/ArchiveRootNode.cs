/*
 * Root of a message tree: a string value plus a list of child MessageTreeNode items. GetChildren
 * hands out the live list, and SetChildren swaps the reference, so a later AddChild appends to
 * whichever list was set last.
 */
using System;
using System.Collections.Generic;

namespace Aspose.Cells.Numbers13
{
    internal class ArchiveRootNode
    {
        private string _value;
        private List<MessageTreeNode> _children;

        public ArchiveRootNode(String value)
        {
            _value = value;
            _children = new List<MessageTreeNode>();
        }

        public string GetValue()
        {
            return _value;
        }

        public void SetValue(string value)
        {
            _value = value;
        }

        public List<MessageTreeNode> GetChildren()
        {
            return _children;
        }

        public void SetChildren(List<MessageTreeNode> children)
        {
            _children = children;
        }

        public void AddChild(MessageTreeNode child)
        {
            _children.Add(child);
        }

        
    }
}
