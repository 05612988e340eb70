using System;
using System.Collections;
using System.Collections.Generic;

// Abstract node holding a list of child nodes
internal abstract class SceneNode : IEnumerable<SceneNode>, IEnumerator<SceneNode>, IDisposable
{
	#region fields

	// List of child nodes
	private List<SceneNode> children = new List<SceneNode>();

	// Enumerator
	private IEnumerator<SceneNode> enumerator;

	// Context properties
	private ObjectMap properties;

	private bool disposed;

	#endregion

	#region ctors

	// Constructors
	internal SceneNode(ObjectMap properties)
	{
		this.properties = properties;
	}

	internal SceneNode()
	{
		properties = new ObjectMap();
	}

	#endregion

	#region methods

	// Add child node
	internal virtual void AddChild(SceneNode device)
	{
		children.Add(device);
	}

	// Render the node
	internal abstract void Render(IGraphicsOps visitor);

	#endregion

	#region properties

	// Get the number of child nodes
	internal int GetChildCount()
	{
		return children.Count;
	}

	// Get child node from given index
	internal virtual SceneNode this[int index]
	{
		get
		{
			return children[index];
		}
	}

	#endregion

	#region IEnumerator

	// Enumerator
	public void Reset()
	{
		// Reset and MoveNext throw until GetEnumerator has been called, because the enumerator
		// starts out null.
		enumerator.Reset();
	}

	public bool MoveNext()
	{
		return enumerator.MoveNext();
	}

	/// <summary>
	/// Each call replaces the single shared enumerator, so nested or parallel loops over one node
	/// disturb each other.
	/// </summary>
	public IEnumerator<SceneNode> GetEnumerator()
	{
		enumerator = children.GetEnumerator();

		Reset();

		return enumerator;
	}

	System.Collections.IEnumerator IEnumerable.GetEnumerator()
	{
		return GetEnumerator();
	}

	// The current element in the collection
	public SceneNode Current
	{
		get { return enumerator.Current; }
	}

	object IEnumerator.Current
	{
		get { return Current; }
	}

	#endregion

	internal abstract void Layout(ref ElementKey text, ref ObjectMap p1);

	internal ObjectMap GetResource()
	{
		return properties;
	}

	public virtual void Dispose()
	{
		// Repeated calls do nothing.
		if (disposed)
			return;

		enumerator = null;

		// Children are disposed recursively before the list is dropped; afterwards AddChild, the
		// indexer and enumeration throw.
		foreach (var s in children)
		{
			s.Dispose();
		}
		children.Clear();
		children = null;

		// The properties map is cleared even when it came from the constructor argument, so any
		// other holder of that map sees it emptied.
		properties?.Clear();
		properties = null;

		disposed = true;
	}
}
