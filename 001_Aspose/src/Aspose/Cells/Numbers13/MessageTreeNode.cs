/*
 * Keeps protobuf messages in a tree of nodes, and keeps each node's children in a list that is
 * also chained as a doubly linked sibling list. AddChild, InsertMassageByOrder and RemoveChild
 * keep the parent link, the children list and the sibling links in step. The static Find helpers
 * scan only the direct children of the node passed as root. Other helpers append messages under
 * the topmost node or into nested message lists, and ReCalculateSize then walks the tree so
 * message sizes are refreshed after such edits.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Aspose.Cells.Numbers13
{
internal class MessageTreeNode
{
	internal MessageTreeNode _parent;
	internal System.Collections.Generic.List<MessageTreeNode> _children;
	/// <summary>
	/// Sibling links follow the order of the parent's _children list; they are null at either end
	/// and on a detached node.
	/// </summary>
	internal MessageTreeNode _leftSibling;
	internal MessageTreeNode _rightSibling;
	internal AbstractMessage _value;
	 public  MessageTreeNode(AbstractMessage value)
	{
		_value = value;
		_children = new System.Collections.Generic.List<MessageTreeNode>();
		_parent = null;
		_leftSibling = null;
		_rightSibling = null;
	}
	 public AbstractMessage getValue()
	{
		return _value;
	}
	 public  void setValue(AbstractMessage t)
	{
		_value = t;
	}
	 public System.Collections.Generic.List<MessageTreeNode> GetChildren()
	{
		return _children;
	}
	
	
	 public MessageTreeNode GetParent()
	{
		return _parent;
	}
	 public  void SetParent(MessageTreeNode parent)
	{
		_parent = parent;
	}
	 public  void SetChildren(System.Collections.Generic.List<MessageTreeNode> children)
	{
		_children = children;
	}
	 public  void AddChild(MessageTreeNode child)
	{
		// AddSiblings must run before the Add below so the current last child becomes the new
		// node's left neighbour; with no children yet, no links are made.
		child.SetParent(this);
		AddSiblings(child);
		_children.Add(child);
	}
	 /// <summary>
	 /// Links child after the current last child but does not put it in _children; AddChild does
	 /// that afterwards.
	 /// </summary>
	 public  void AddSiblings(MessageTreeNode child)
	{
		if (_children.Count > 0)
		{
			MessageTreeNode rightMost = _children[_children.Count - 1];
			
			rightMost.SetRightSibling(child);
			child.SetLeftSibling(rightMost);
		}
	}
	 public MessageTreeNode GetLeftSibling()
	{
		return _leftSibling;
	}
	 public  void SetLeftSibling(MessageTreeNode leftSibling)
	{
		_leftSibling = leftSibling;
	}
	 public MessageTreeNode GetRightSibling()
	{
		return _rightSibling;
	}
	 public  void SetRightSibling(MessageTreeNode rightSibling)
	{
		_rightSibling = rightSibling;
	}
	//find the lastMessage and clone the Node add to the last position under root node of the tree
	public MessageTreeNode CloneAndAddToLast(MessageTreeNode node)
	{
		// Climbs parent links to the topmost node, so the copy lands there whichever node this was
		// called on.
		MessageTreeNode node1 = this;
		while (node1._parent != null)
		{
			node1 = node1._parent;
		}
		// Only node's message is copied, not its tree children, so the new node starts with none.
		AbstractMessage cloneValueMsgInfo = this.CloneValue(node._value);
		MessageTreeNode lastChild = new MessageTreeNode(cloneValueMsgInfo);
		node1.AddChild(lastChild);
		return lastChild;
	}
	 /// <summary>
	 /// Deep copy: each field gets a new StandardFieldInfo built from the same definition, tag and
	 /// value, and every nested message is cloned recursively. A null message throws
	 /// CellsException, and the casts expect a StandardMessage.
	 /// </summary>
	 AbstractMessage CloneValue(AbstractMessage pMsg)
	{
		if (pMsg == null)
		{
			throw new CellsException(ExceptionType.IO, "The message to be cloned cannot be null.");
		}
		StandardMessage valueToBeInserted = new StandardMessage(pMsg.defMsg);
		valueToBeInserted.tag.FieldIndex = pMsg.tag.FieldIndex;
		valueToBeInserted.tag.WireType = pMsg.tag.WireType;
		valueToBeInserted.size = ((StandardMessage)pMsg).size;
		valueToBeInserted.isTopMsg = ((StandardMessage)pMsg).isTopMsg;
		foreach (StandardFieldInfo fieldInfo in (((StandardMessage)pMsg)).fields)
		{
			StandardFieldInfo newFieldInfo = new StandardFieldInfo(fieldInfo.defField, fieldInfo.tag, fieldInfo.value);
			valueToBeInserted.fields.Add(newFieldInfo);
		}
		foreach (StandardMessage msg in (((StandardMessage)pMsg)).mesgs)
		{
			AbstractMessage newMsg = this.CloneValue(msg);
			valueToBeInserted.mesgs.Add(newMsg);
		}
		return valueToBeInserted;
	}
	//find a specified type message Node under root node of the tree 
	public static AbstractMessage FindMassage(MessageTreeNode root, string topMessageName)
	{
		AbstractMessage all = null;
		// The first direct child whose message type equals topMessageName wins; children without a
		// definition are skipped, and null means no match.
		foreach (MessageTreeNode mOther in root._children)
		{
			if (mOther._value.defMsg != null && mOther._value.defMsg.Type == topMessageName)
			{
				all = mOther._value;
				break;
			}
		}
		return all;
	}
	//find a specified type message Node which index is equal to of the tree and return it and output the order
	public static AbstractMessage FindMassageByOrder(MessageTreeNode root, string topMessageName, int index, out int treeOrder)
	{
		AbstractMessage all = null;
		int num = 0;
		treeOrder = 0;
		int oder = -1;
		foreach (MessageTreeNode mOther in root._children)
		{
			// oder counts every child position while num counts only matches, so treeOrder is the
			// position of the index-th match (zero-based). Example: types A,B,A,A with index 1
			// gives treeOrder 2. With no such match, null is returned and treeOrder stays 0.
			oder += 1;
			if (mOther._value.defMsg != null && mOther._value.defMsg.Type == topMessageName)
			{
				if (index == num)
				{
					treeOrder = oder;
					all = mOther._value;
					break;
				}
				else
				{
					num += 1;
				}
			}
		}
		return all;
	}
	//find a specified type message Node under root node of the tree and return it
	public static MessageTreeNode FindMassageNode(MessageTreeNode root, string topMessageName)
	{
		AbstractMessage all = null;
		foreach (MessageTreeNode mOther in root._children)
		{
			if (mOther._value.defMsg != null && mOther._value.defMsg.Type == topMessageName)
			{
				all = mOther._value;
				return mOther;
			}
		}
		return null;
	}
	//find a specified type message Node according to the value of the ID of this node 
	 public static MessageTreeNode FindMassageNodeByID(MessageTreeNode root,string topMessageName,long id)
	{
		AbstractMessage all = null;
		foreach (MessageTreeNode mOther in root._children)
		{
			// The id is compared with the first field's value, which must be a boxed long for the
			// unboxing cast to succeed.
			if (mOther._value.defMsg != null && mOther._value.defMsg.Type == topMessageName && (long)(mOther._value.fields[0].value) == id)
			{
				all = mOther._value;
				return mOther;
			}
		}
		return null;
	}
	//inserting a node into the of the tree by the order
	public static void InsertMassageByOrder(MessageTreeNode root, MessageTreeNode node, int order)
	{
		// order may equal Count, which appends; a larger value throws CellsException, and a
		// negative one makes List.Insert throw.
		if (order > root._children.Count)
		{
			throw new CellsException(ExceptionType.IO, "Out of range for inserting to Message Tree.");
		}
		System.Collections.Generic.List<MessageTreeNode> children = root.GetChildren();
		children.Insert(order, node);
		node.SetParent(root);
		// Both neighbours are relinked to the new node. Example: children a,b with order 1 become
		// a,node,b.
		if (order > 0)
		{
			MessageTreeNode leftNode = children[order - 1];
			leftNode.SetRightSibling(node);
			node.SetLeftSibling(leftNode);
		}
		if (order < children.Count - 1)
		{
			MessageTreeNode rightNode = children[order + 1];
			rightNode.SetLeftSibling(node);
			node.SetRightSibling(rightNode);
		}
	}
	//node inserting by id comparing
	public static void InsertMassageById(MessageTreeNode root, string topMessageName,long iwaID,AbstractMessage newMsg,string newMsgName)
	{
		// Finds the first nested .TSP.ComponentInfo whose first field equals iwaID and inserts
		// newMsg right after its last message of type newMsgName. If none has that type, index
		// stays -1 and newMsg goes first. Example: types X,Y,X with newMsgName X give index 2, so
		// newMsg lands at 3.
		foreach (MessageTreeNode mOther in root._children)
		{
			if (mOther._value.defMsg != null && mOther._value.defMsg.Type == topMessageName)
			{
				foreach (AbstractMessage tM in mOther._value.mesgs)
				{
					if (tM.defMsg.Type == ".TSP.ComponentInfo" && (long)((StandardFieldInfo)(tM.fields[0])).value == iwaID)
					{
						int index = -1;
						int i = -1;
						foreach (AbstractMessage ab in tM.mesgs)
						{
							i += 1;
							if (ab.defMsg.Type == newMsgName)
							{
								index = i;
							}
						}
						
						tM.mesgs.Insert(index+1,newMsg);
						((StandardMessage)tM).size = ((StandardMessage)tM).GetSize();
						
						// The whole tree under root is re-sized, since the grown message changes
						// sizes recorded elsewhere.
						MessageTreeNode.ReCalculateSize(root);
						return;
					}
				}
			}
		}
	}
	//add a child at the last position under the root node of the tree
	public static void AddChildToLast(MessageTreeNode root, MessageTreeNode lastChild)
	{
		while (root._parent != null)
		{
			root = root._parent;
		}
		root.AddChild(lastChild);
	}
	//find a node and insert the node into it
	public static AbstractMessage FindAndInsertMassage(MessageTreeNode root, string topMessageName, string parentMessageName, AbstractMessage newMsg, int index)
	{
		// Returns the top-level message even if nothing inside it took newMsg; null when no
		// top-level match exists.
		AbstractMessage all = FindMassage(root, topMessageName);
		MessageTreeNode.InsertMassage(all, parentMessageName, newMsg, index);
		return all;
	}
	//insert the node into a node
	public static bool InsertMassage(AbstractMessage topLevelMessage, string parentMessageName, AbstractMessage newMsg, int index)
	{
		// Depth-first: the message itself is checked, then each nested message in order, and the
		// first match takes newMsg. index -1 appends.
		if (topLevelMessage == null)
			return false;
		if (topLevelMessage != null)
		{
			if (topLevelMessage.defMsg != null && topLevelMessage.defMsg.Type == parentMessageName)
			{
				if (index != -1)
				{
					topLevelMessage.mesgs.Insert(index, newMsg);
				}
				else
				{
					topLevelMessage.mesgs.Add(newMsg);
				}
				return true;
			}
		}
		foreach (AbstractMessage am in topLevelMessage.mesgs)
		{
			if (MessageTreeNode.InsertMassage(am, parentMessageName, newMsg, index))
			{
				return true;
			}
		}
		return false;
	}
	//remove the child node from the tree
	public  void RemoveChild(MessageTreeNode child)
	{
		// Does nothing for a node that is not a direct child; otherwise its neighbours are joined
		// and child is fully detached.
		if (_children.Contains(child))
		{
			if (child._leftSibling != null)
			{
				child._leftSibling._rightSibling = child._rightSibling;
			}
			if (child._rightSibling != null)
			{
				child._rightSibling._leftSibling = child._leftSibling;
			}
			_children.Remove(child);
			child._parent = null;
			child._leftSibling = null;
			child._rightSibling = null;
		}
	}
	//calculate one node's size in the node tree
	public static void ReCalculateSize(MessageTreeNode node)
	{
		if (node == null)
		return;
		// Children, right to left, are processed before their parent.
		for (int i = node._children.Count - 1; i >= 0; i--)
		{
			MessageTreeNode.ReCalculateSize(node._children[i]);
		}
		AbstractMessage topNode = node._value;
		// Nodes with no message or no definition are left untouched.
		if (topNode != null && topNode.defMsg != null && topNode.defMsg.Type != ".TSP.MessageInfo")
		{
			((StandardMessage)node._value).size = 0;
			((StandardMessage)node._value).GetSize();
		}
		else if (topNode != null && topNode.defMsg != null)
		{
			int size = 0;
			// A .TSP.MessageInfo node copies into fields[2] the size of a message in a sibling of
			// its parent: the parent's right sibling for an only child or a first child, the one
			// after it for later children. The node needs a parent with enough right siblings.
			if (node._parent._children.Count == 1)
			{
				size = ((StandardMessage)node._parent._rightSibling._value).size;
				topNode.fields[2].value = (uint)size;
				((StandardMessage)topNode).size = 0;
				((StandardMessage)topNode).GetSize();
			}
			else
			{
				uint length = (uint)topNode.fields[0].value;
				// With several children, fields[2] changes only when fields[0] is non-zero.
				if (length != 0)
				{
					if (node._leftSibling != null)
					{
						size = ((StandardMessage)node._parent._rightSibling._rightSibling._value).size;
					}
					else
					{
						size = ((StandardMessage)node._parent._rightSibling._value).size;
					}
					topNode.fields[2].value = (uint)size;
				}
				((StandardMessage)topNode).size = 0;
				((StandardMessage)topNode).GetSize();
			}

		}
		else
		{
			return;
		}
	}
	internal static void WriteMessages(MessageTreeNode node, ProBufOutputStream probufStream)
	{
		// Writes only this node's message; child tree nodes are not visited.
		AbstractMessage newMsg = (AbstractMessage)node._value;
		newMsg.Write(probufStream);
	}

}
}
