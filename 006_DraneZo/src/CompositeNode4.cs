/*
 * Keeps an ordered list of child nodes and sets each child's parent to this node when it is added,
 * inserted or set, and clears the parent when it is removed. Visitor traversal, rendering, type
 * lookup and point adjustment all walk the children in index order. A hidden composite skips
 * visiting and rendering entirely. A failure in a child other than ValidationError is rethrown as
 * an ArgumentException carrying the child's type, message and stack trace.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

[Serializable]
internal abstract class CompositeNode4 : Node5
{
	/// <summary>
	/// Список дочерних объектов
	/// </summary>
	private List<Node5> children = new List<Node5>();

	protected CompositeNode4()
	{
	}

	public override void Accept(NodeVisitor8 visitor)
	{
		if (!GetVisible())
		{
			return;
		}
		// Children are visited in index order. A ValidationError passes through unchanged, while
		// any other exception is wrapped with the failing child's type.
		for (int i = 0; i < GetChildCount(); i++)
		{
			Node5 node = this[i];
			try
			{
				node.Accept(visitor);
			}
			catch (ValidationError)
			{
				throw;
			}
			catch (Exception ex)
			{
				throw new ArgumentException(node.GetType().ToString() + StringDecoder2.DecodeString(1580210640) + ex.Message + StringDecoder2.DecodeString(1580293795) + ex.StackTrace + StringDecoder2.DecodeString(1580709332));
			}
		}
	}

	public override void Accept(ElementRenderer4 renderer)
	{
		if (!GetVisible())
		{
			return;
		}
		ElementNode6 lastElement = null;
		for (int i = 0; i < GetChildCount(); i++)
		{
			Node5 node = this[i];
			node.Accept(renderer);
			if (node is ElementNode6)
			{
				lastElement = (ElementNode6)node;
			}
		}
		// EndGroup runs only when at least one child is an ElementNode6. It receives the count of
		// all children, not just elements, plus the last such element.
		if (lastElement != null)
		{
			renderer.EndGroup(GetChildCount(), lastElement);
		}
	}

	public override Node5 GetByType(Type type)
	{
		Node5 found = null;
		for (int i = 0; i < GetChildCount(); i++)
		{
			Node5 child = this[i];
			try
			{
				found = child.GetByType(type);
				// The match compares full type names exactly, so an instance of a subclass of type
				// does not count. The first child in index order whose lookup matches wins, and
				// null means no match.
				if (found != null && found.GetType().FullName == type.FullName)
				{
					return found;
				}
			}
			catch (ValidationError)
			{
				throw;
			}
			catch (Exception ex)
			{
				throw new ArgumentException(child.GetType().ToString() + StringDecoder2.DecodeString(1580210640) + ex.Message + StringDecoder2.DecodeString(1580293795) + ex.StackTrace + StringDecoder2.DecodeString(1580709332));
			}
		}
		return null;
	}

	/// <summary>
	/// Находит все подчиненные примитивы по типу
	/// </summary>
	/// <param name="type"> Тип примитива </param>
	/// <returns> Найденные подчиненные примитивы </returns>
	public List<Node5> FindAllOfType(Type type)
	{
		List<Node5> result = new List<Node5>();
		// Each direct child contributes at most one node, the one its GetByType returns. An empty
		// list means none matched.
		for (int i = 0; i < GetChildCount(); i++)
		{
			Node5 node = this[i];
			try
			{
				Node5 found = node.GetByType(type);
				if (found != null && found.GetType().FullName == type.FullName)
				{
					result.Add(found);
				}
			}
			catch (ValidationError)
			{
				throw;
			}
			catch (Exception ex)
			{
				throw new ArgumentException(node.GetType().ToString() + StringDecoder2.DecodeString(1580210640) + ex.Message + StringDecoder2.DecodeString(1580293795) + ex.StackTrace + StringDecoder2.DecodeString(1580709332));
			}
		}
		return result;
	}

	/// <summary>
	/// Вставляет примитив в данный по определенному номеру
	/// </summary>
	public virtual void InsertChild(int index, Node5 child)
	{
		child.SetParent(this);
		children.Insert(index, child);
	}

	/// <summary>
	/// Добавлет примитив в данный
	/// </summary>
	/// <returns> Индекс добавленного примитива </returns>
	public virtual int AddChild(Node5 child)
	{
		child.SetParent(this);
		children.Add(child);
		// Returns the new child's index; for example, with three children already present it
		// returns 3.
		return children.Count - 1;
	}

	/// <summary>
	/// Добавляет все дочерние примитивы
	/// </summary>
	public void AddChildrenFrom(CompositeNode4 source)
	{
		foreach (Node5 item in source.children)
		{
			AddChild(item);
		}
	}

	/// <summary>
	/// Удаляет примитив из текущего объекта
	/// </summary>
	public virtual void RemoveChild(Node5 child)
	{
		int num = children.IndexOf(child);
		// A node not in the list is ignored and its parent is left unchanged.
		if (num != -1)
		{
			child.SetParent(null);
			children.RemoveAt(num);
		}
	}

	public virtual void RemoveChildAt(int index)
	{
		// An index outside 0..count-1 throws from the list before any parent is changed.
		children[index].SetParent(null);
		children.RemoveAt(index);
	}

	/// <summary>
	/// Добавляет множество примитивов
	/// </summary>
	public void AddChildren(Node5[] items)
	{
		for (int i = 0; i < items.Length; i++)
		{
			AddChild(items[i]);
		}
	}

	/// <summary>
	/// Удаляет все дочерние примитивы
	/// </summary>
	public virtual void ClearChildren()
	{
		children.Clear();
	}

	/// <summary>
	/// Массив примитивов
	/// </summary>
	[System.Runtime.CompilerServices.IndexerName("Child")]
	public virtual Node5 this[int index]
	{
		get
		{
			return children[index];
		}
		set
		{
			// Replacing detaches the old child and attaches the new one. A null value is stored as
			// is, leaving that slot empty.
			Node5 node = children[index];
			if (node != null)
			{
				node.SetParent(null);
			}
			node = value;
			if (node != null)
			{
				node.SetParent(this);
			}
			children[index] = node;
		}
	}

	/// <summary>
	/// Количество дочерних примитивов
	/// </summary>
	public virtual int GetChildCount()
	{
		return children.Count;
	}

	/// <summary>
	/// Индекс примитива в данном
	/// </summary>
	internal int IndexOfChild(Node5 child)
	{
		return children.IndexOf(child);
	}

	public bool AllowsChildren()
	{
		return true;
	}

	internal override void ReleaseResources()
	{
		// Returns at once if disposed is already set. Otherwise children are released depth first,
		// then the list is dropped and the base cleanup runs.
		if (disposed)
		{
			return;
		}
		foreach (Node5 item in children)
		{
			item.ReleaseResources();
		}
		children.Clear();
		children = null;
		base.ReleaseResources();
	}

	public override void AdjustPoints(ref PointF first, ref PointF second, TransformMatrix4 matrix)
	{
		base.AdjustPoints(ref first, ref second, matrix);
		// The same two points are passed by reference through this node and then each child in
		// order, so every adjustment builds on the previous one.
		for (int i = 0; i < GetChildCount(); i++)
		{
			this[i].AdjustPoints(ref first, ref second, matrix);
		}
	}
}
