/*
 * Holds BindingHost items, registering itself as binder on every item inserted or replaced, and
 * hands a request context to the first eligible item.
 */
using System.Collections.ObjectModel;
using System.Runtime.InteropServices;

[ComVisible(true)]
[ScopeAttribute((ElementKind)3)]
internal sealed class ItemCollection4 : Collection<BindingHost>
{
	protected override void SetItem(int index, BindingHost item)
	{
		item.SetBinder(this);
		base.SetItem(index, item);
	}

	protected override void InsertItem(int index, BindingHost item)
	{
		item.SetBinder(this);
		base.InsertItem(index, item);
	}
    
	internal void Dispatch(RequestContext2 context)
	{
		this.DispatchAfter(context, default);
	}

	internal void DispatchAfter(RequestContext2 context, 
		BindingHost lastEvaluatedContent)
	{
		var last = 0;

		if(lastEvaluatedContent is not null)
		{
			last = IndexOf(lastEvaluatedContent);
			// An item that is not in the collection stops dispatch entirely; otherwise the scan
			// starts just after it.
			if (last == -1)
			{
				return;
			}

			last++;
		}

		for (var i = last; i < Count; i++)
		{
			var content = base[i];

			var ok = true;

			// An item with no conditions always qualifies; with conditions, a single passing one
			// is enough.
			if (content.GetItems().Count > 0)
			{
				ok = false;
				foreach (var klass in content.GetItems())
				{
					if (klass.__n26480125a8969983427dba08(context))
					{
						ok = true;
						break;
					}
				}
			}

			if (ok)
			{
				// Only the first qualifying item receives the context.
				content.Accept(context);
				return;
			}
		}
	}
}
