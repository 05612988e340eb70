/*
 * Steps through numbered layout fields from a FieldSource, keeping one open field in current and
 * closing it before the next is made. InitializeIndex must run before AdvanceField so numbering
 * starts at the source's start number. Names, listeners and pending names are kept in the
 * processor's ModuleRegistry, and references resolve against the root handler first, then the
 * inner writer's handler stack.
 */
using System;
using System.Collections.Generic;

internal abstract class FieldCursor : DecorationPainter, IFieldScope
{
	protected DocumentProcessor2 processor;

	protected ModuleRegistry bookmarks;

	protected FieldSource source;

	protected LayoutContainer current;

	protected int index;

	protected int count;

	protected abstract LayoutContainer CreateField(int fieldIndex, bool blank);

	public abstract void BeginScope();

	public abstract void EndScope();

	public FieldCursor(DocumentProcessor2 documentProcessor, FieldSource fieldSource)
		: base((ElementBase4)fieldSource)
	{
		processor = documentProcessor;
		bookmarks = documentProcessor.GetResources();
		source = fieldSource;
	}

	public IIrBuilder GetSettings()
	{
		return processor.GetSettings();
	}

	public override LayoutContainer GetCurrent()
	{
		return current;
	}

	internal void SetCurrent(LayoutContainer value)
	{
		current = value;
	}

	internal int GetIndex()
	{
		return index;
	}

	public override void InitializeIndex()
	{
		// Start number 1 sets index 0, so the first AdvanceField makes field 1.
		count = source.GetStartNumber();
		index = count - 1;
	}

	public Handler3 FindFirst(string name)
	{
		List<Handler3> list = bookmarks.GetHandlers(name);
		if (list != null)
		{
			if (list.Count > 0)
			{
				return list[0];
			}
		}
		return null;
	}

	public Handler3 FindLast(string name)
	{
		List<Handler3> list = bookmarks.GetHandlers(name);
		if (list != null)
		{
			if (list.Count > 0)
			{
				return list[list.Count - 1];
			}
		}
		return null;
	}

	public void RegisterName(string name)
	{
		if (name == null)
		{
			return;
		}
		if (name.Length <= 0)
		{
			return;
		}
		bookmarks.Register(name, current.GetLayout());
	}

	public bool HasName(string name)
	{
		// An unknown name is marked pending before false is returned.
		if (!bookmarks.IsResolved(name))
		{
			bookmarks.MarkPending(name);
			return false;
		}
		return true;
	}

	public void RemoveName(string name)
	{
		bookmarks.ResolveName(name);
	}

	public void AddProperty(string name, IResourceTarget target)
	{
		Handler3 handler = current.GetLayout();
		handler.SetProperty(name, target);
		bookmarks.AddListener(name, current.GetLayout());
	}

	public ReferenceNode ResolveReference(ReferenceNode reference)
	{
		ServiceHost host = processor.GetInnerWriter();
		string name = reference.GetName();
		int flags = reference.GetFlags();
		int kind = reference.GetKind();
		MarkerClassHandler marker = GetRootHandler().FindMarker(name, flags);
		// Kind 104 stops after the root lookup; otherwise handlers are searched newest first, and
		// only kind 34 steps out to shallower levels, never below level 1.
		if (marker == null && kind != 104)
		{
			bool searchOuterLevels = kind == 34;
			int level = host.GetLevelCount();
			int position = host.GetHandlerCount(level) - 1;
			while (position < 0 && searchOuterLevels && level > 1)
			{
				level--;
				position = host.GetHandlerCount(level) - 1;
			}
			while (position >= 0)
			{
				Handler3 handler = host.GetHandler(level, position);
				marker = handler.FindMarker(name, 74);
				if (marker != null)
				{
					break;
				}
				position--;
				while (position < 0 && searchOuterLevels && level > 1)
				{
					level--;
					position = host.GetHandlerCount(level) - 1;
				}
			}
		}
		if (marker == null)
		{
			return null;
		}
		reference.SetMarker(marker);
		return reference;
	}

	public virtual LayoutContainer AdvanceField(bool blank)
	{
		if (current != null)
		{
			// Closing notifies the old field's listeners and releases its layout first.
			CloseCurrent();
		}
		index++;
		current = CreateField(index, blank);
		RegisterName(source.GetParent().GetName());
		RegisterName(source.GetName());
		return current;
	}

	protected virtual void CloseCurrent()
	{
		bookmarks.NotifyListeners(current.GetLayout());
		processor.GetInnerWriter().Release(current.GetLayout());
		current = null;
	}

	public void ApplyParitySwitch(INumericValue2 value)
	{
		int mode = source.GetParityMode();
		if (value != null)
		{
			// Count 11 gives 40, 10 gives 41, and any other nonzero count gives 88; count 0 uses
			// the offset, raised to at least 1, so an even offset gives 41 and an odd one gives
			// 40.
			if (mode == 9)
			{
				if (value.Count() != 0)
				{
					int countValue = value.Count();
					if (countValue == 11)
					{
						mode = 40;
					}
					else if (countValue == 10)
					{
						mode = 41;
					}
					else
					{
						mode = 88;
					}
				}
				else
				{
					int offset = value.Offset();
					offset = offset > 0 ? offset : 1;
					if (offset % 2 == 0)
					{
						mode = 41;
					}
					else
					{
						mode = 40;
					}
				}
			}
		}
		// Modes 43 and 99 check parity relative to the start number, while 40 and 41 check the
		// absolute index, adding a blank field on a mismatch; start 1 and index 2 give relative
		// position 2, so 99 adds one and 43 does not.
		if (mode == 43)
		{
			if ((index - count + 1) % 2 != 0)
			{
				current = AdvanceField(true);
			}
		}
		else if (mode == 99)
		{
			if ((index - count + 1) % 2 == 0)
			{
				current = AdvanceField(true);
			}
		}
		else if (mode == 40)
		{
			if (index % 2 != 0)
			{
				current = AdvanceField(true);
			}
		}
		else if (mode == 41 && index % 2 == 0)
		{
			current = AdvanceField(true);
		}
		// Any open field is closed in every mode, leaving current null.
		if (current != null)
		{
			CloseCurrent();
		}
	}

	public override void ThrowUnsupported()
	{
		throw new InvalidOperationException();
	}
}
