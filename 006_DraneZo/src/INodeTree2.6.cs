/*
 * Tree node that is also an IOutlineNode, IDomNode and IExtendedNode, exposing its parent,
 * children, a related node, a root IDomList and bcf attributes, and it moves and removes IDomNode
 * nodes.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

       internal interface INodeTree2 : IOutlineNode, IDomNode, IExtendedNode
    {
         INodeTree2[] GetChildren();
         IDomList GetRoot();
         bcf[] GetAttributes();
         bool IsLeaf();
         bool IsEmpty4();
         bool IsHidden2();
         INodeTree2 GetParent();
         INodeTree2 GetRelated();
         void MoveNode(IDomNode source, IDomNode target);
         System.Collections.Generic.List<bcf> FindAttributes(IDomNode node);
         void RemoveNode(IDomNode node);
    }
