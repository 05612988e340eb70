/*
 * Abstract navigator that creates nodes one position at a time, registers their names in a shared
 * registry and links each finished node into the loader's writer. __n700a670e724e2ecba4553b61 has
 * to run before Advance, because it sets Length and places position just before it. Advance
 * releases the current node, steps position and asks the subclass for the next node. HandleInput
 * may insert one blank node to reach the required parity, then releases the current node.
 */
using System;
using System.Collections.Generic;

internal abstract class NodeNavigator : CachedNodeSource, IStateMachine
{
	protected ResourceLoader6 resourceLoader;

	protected ModuleRegistry Index;

	protected NumberingBase Source3;

	protected LabelBinding2 CurrentNode;

	protected int position;

	protected int Length;

	protected abstract LabelBinding2 CreateNode(int index, bool blank);

	public abstract void OnBeforeMove();

	public abstract void OnAfterMove();

	public NodeNavigator(ResourceLoader6 loader, NumberingBase source)
		: base(source)
	{
		resourceLoader = loader;
		Index = loader.GetRegistry();
		Source3 = source;
	}

	public IModuleBuilder GetOwnerNode()
	{
		return resourceLoader.GetConfig();
	}

	public override LabelBinding2 GetSettings()
	{
		return CurrentNode;
	}

	internal void SetCurrent(LabelBinding2 node)
	{
		CurrentNode = node;
	}

	internal int GetPosition()
	{
		return position;
	}

	public override void __n700a670e724e2ecba4553b61()
	{
		Length = Source3.GetCurrentValue();
		// Starting one below Length makes the first Advance land on position Length.
		position = Length - 1;
	}

	public LayoutNode9 FindFirst(string name)
	{
		List<LayoutNode9> list = Index.GetHandlers(name);
		if (list != null && list.Count > 0)
		{
			return list[0];
		}
		return null;
	}

	public LayoutNode9 FindLast(string name)
	{
		List<LayoutNode9> list = Index.GetHandlers(name);
		if (list != null && list.Count > 0)
		{
			return list[list.Count - 1];
		}
		return null;
	}

	public void RegisterName(string name)
	{
		if (name != null && name.Length > 0)
		{
			Index.Register(name, CurrentNode.GetLayout());
		}
	}

	public bool TryConsumeName(string name)
	{
		if (Index.IsCompleted(name))
		{
			return true;
		}
		Index.MarkPending(name);
		return false;
	}

	public void RemoveName(string name)
	{
		Index.Complete(name);
	}

	public void AttachHandler(string name, ISymbolProvider provider)
	{
		LayoutNode9 layout = CurrentNode.GetLayout();
		layout.Subscribe(name, provider);
		Index.AddWaiter(name, CurrentNode.GetLayout());
	}

	public Marker2 ResolveSymbol(Marker2 marker)
	{
		ItemSequence2 sequence = resourceLoader.GetWriter();
		string text = marker.ezdc();
		int kind = marker.dpbu();
		int mode = marker.dpbv();
		MarkerClassHandler handler = GetRenderer().FindProperty(text, kind);
		// When there is no direct match and mode is not 104, the scan walks backwards from the
		// last slot of the writer's last fragment. Only mode 34 lets it step back into earlier
		// fragments, skipping empty ones, down to fragment 1. Example: with fragments of lengths
		// 2, 0 and 3, mode 34 tries slots 2, 1 and 0 of fragment 3, then slots 1 and 0 of fragment
		// 1.
		if (handler == null && mode != 104)
		{
			bool searchBack = mode == 34;
			int fragment = sequence.GetFragmentCount();
			int slot = sequence.GetLength(fragment) - 1;
			while (slot < 0 && searchBack && fragment > 1)
			{
				fragment--;
				slot = sequence.GetLength(fragment) - 1;
			}
			while (slot >= 0)
			{
				handler = sequence.GetPosition(fragment, slot).FindProperty(text, 74);
				if (handler != null)
				{
					break;
				}
				slot--;
				while (slot < 0 && searchBack && fragment > 1)
				{
					fragment--;
					slot = sequence.GetLength(fragment) - 1;
				}
			}
		}
		if (handler == null)
		{
			return null;
		}
		marker.ezdb(handler);
		return marker;
	}

	public virtual LabelBinding2 Advance(bool blank)
	{
		if (CurrentNode != null)
		{
			Release();
		}
		position++;
		CurrentNode = CreateNode(position, blank);
		RegisterName(Source3.GetContainingBlock().__n4f2bc02c655fedff825c84d9());
		RegisterName(Source3.__n4f2bc02c655fedff825c84d9());
		return CurrentNode;
	}

	protected virtual void Release()
	{
		Index.NotifyDependents(CurrentNode.GetLayout());
		resourceLoader.GetWriter().LinkPosition(CurrentNode.GetLayout());
		CurrentNode = null;
	}

	public void HandleInput(ITimingValues timing)
	{
		int mode = Source3.GetForcePageCount();
		if (timing != null && mode == 9)
		{
			int count = timing.GetCount();
			if (count != 0)
			{
				// A count of 11 maps to 40, 10 maps to 41, and any other nonzero count maps to 88.
				// A zero count picks by slot parity, with slots below 1 treated as 1.
				mode = ((count == 11) ? 40 : ((count != 10) ? 88 : 41));
			}
			else
			{
				int slot = timing.GetSlot();
				slot = ((slot > 0) ? slot : 1);
				mode = ((slot % 2 != 0) ? 40 : 41);
			}
		}
		if (mode == 43)
		{
			// Modes 43 and 99 test parity relative to position Length, while 40 and 41 test the
			// absolute position. For example, with Length 4 and position 6, (6-4+1)=3 is odd, so
			// mode 43 adds one blank node.
			if ((position - Length + 1) % 2 != 0)
			{
				CurrentNode = Advance(blank: true);
			}
		}
		else if (mode == 99)
		{
			if ((position - Length + 1) % 2 == 0)
			{
				CurrentNode = Advance(blank: true);
			}
		}
		else if (mode == 40)
		{
			if (position % 2 != 0)
			{
				CurrentNode = Advance(blank: true);
			}
		}
		else if (mode == 41 && position % 2 == 0)
		{
			CurrentNode = Advance(blank: true);
		}
		if (CurrentNode != null)
		{
			Release();
		}
	}

	public override void Invalidate()
	{
		throw new InvalidOperationException();
	}
}
