/// <summary>
/// Makes itself the sink of every dispatcher inserted or replaced. It offers a message to the
/// dispatchers in list order. The first one that handles it gets HandleRelease and ends the pass,
/// unless suppression lets a deferred dispatcher pass it on.
/// </summary>
internal sealed class OwnedElementList : System.Collections.ObjectModel.Collection<MessageDispatcher>
{
	protected override void SetItem(int index, MessageDispatcher item)
	{
		item.SetSink(this);
		base.SetItem(index, item);
	}

	protected override void InsertItem(int index, MessageDispatcher item)
	{
		item.SetSink(this);
		base.InsertItem(index, item);
	}

	internal void Dispatch(ActionArgs context)
	{
		DispatchFrom(context, null);
	}

	internal void DispatchFrom(ActionArgs context, MessageDispatcher current)
	{
		// With a current dispatcher, dispatch resumes just after it; if that dispatcher is no
		// longer in the list, nothing is dispatched.
		int start = 0;
		if (current != null)
		{
			start = IndexOf(current);
			if (start == -1)
			{
				return;
			}
			start++;
		}
		for (int i = start; i < Count; i++)
		{
			MessageDispatcher dispatcher = base[i];
			if (!dispatcher.HandleMessage(context))
			{
				continue;
			}
			// A handled message keeps going only when options are suppressed and policy defers
			// this dispatcher; a DeferredHandler also defers the context itself.
			if (context.GetOptions().IsSuppressed() && DispatchPolicy.IsDeferred(dispatcher))
			{
				if (dispatcher is DeferredHandler)
				{
					DispatchPolicy.Defer(context);
				}
			}
			else
			{
				dispatcher.HandleRelease(context);
				break;
			}
		}
	}
}
