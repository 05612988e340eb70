using System;
using System.Threading;

/// <summary>
/// An action that holds a per-thread set of default actions and applies size and background color entries.
/// </summary>
[Serializable]
internal class ItemCollection6 : ActionBase2
{
	/// <summary>
	/// The default actions, one set per thread.
	/// </summary>
	private static ThreadLocal<ActionBase2[]> defaults = new ThreadLocal<ActionBase2[]>(DefaultHolder.Instance.CreateDefaults);

	/// <summary>
	/// Returns the default actions of the current thread.
	/// </summary>
	/// <returns>The default actions.</returns>
	public override ActionBase2[] GetItems()
	{
		// The set is created on first access on each thread and shared by every instance on that
		// thread. The array is not copied.
		return defaults.Value;
	}

	/// <summary>
	/// Always throws; derived types provide the behavior.
	/// </summary>
	/// <param name="stack">The evaluation stack.</param>
	/// <returns>Never returns.</returns>
	public override bool ThrowUnsupported(EvalStack stack)
	{
		// The message ends with the runtime type, which shows which derived type failed to
		// override this method.
		throw new Exception(StringTable5.Lookup(-845034711) + GetType());
	}

	/// <summary>
	/// Applies the size and background color entries of a section to the current page and copies every entry into the session configuration.
	/// </summary>
	/// <param name="stack">The evaluation stack.</param>
	/// <param name="section">The section whose entries are applied.</param>
	/// <returns>True if the size or background color changed; otherwise, false.</returns>
	protected bool ApplyAttributes(EvalStack stack, ConfigSection section)
	{
		bool changed;
		int[] size;
		DocumentItem entry;
		System.Drawing.Color color;
		string text;
		string key;
		// Entries are copied into this session configuration after the page checks below.
		ConfigSection target = stack.GetSessionState().__nebe2e0a4ed18c4d8284b444e();
		changed = false;
		foreach (DocumentItem item in section.GetKeys())
		{
			key = ((NamedKey)(object)item).Name();
			System.Drawing.Color current;
			if (key.Equals(StringTable5.Lookup(-845046368)))
			{
				// An empty size entry leaves the page size unchanged, but the entry is still
				// copied below.
				if (!(section.GetEntry(item) is EmptyValue2))
				{
					System.Drawing.Size currentSize = stack.__n9ceaa4ac80af10b144b7e2f3().__na6f82662bb2590eab10fa7d8().__n4b9d7ac4fde589550bc03fb9();
					// The array must hold at least two values, width at index 0 and height at
					// index 1.
					size = ((ArrayNode)(object)section.GetEntry(item)).__n5f7c2faeea700e575abda352();
					// The page is updated only on a real difference, so the result reports an
					// actual change.
					if (currentSize.Width != size[0] || currentSize.Height != size[1])
					{
						stack.__n9ceaa4ac80af10b144b7e2f3().__na6f82662bb2590eab10fa7d8().__n716b80e80658a5f2a8ef751d(new System.Drawing.Size(size[0], size[1]));
						changed = true;
					}
				}
			}
			else if (key.Equals(StringTable5.Lookup(-845030986)))
			{
				entry = section.GetEntry(item);
				// An empty color entry resets the background to white, and only counts as a change
				// if it was not white already.
				color = System.Drawing.Color.White;
				if (entry is EmptyValue2)
				{
					current = stack.__n9ceaa4ac80af10b144b7e2f3().__na6f82662bb2590eab10fa7d8().__n54c29d23a34e77ec3f72a61a();
					if (!current.Equals(System.Drawing.Color.White))
					{
						stack.__n9ceaa4ac80af10b144b7e2f3().__na6f82662bb2590eab10fa7d8().__n8ee69d83737f264dbeaa71e3(color);
						changed = true;
					}
				}
				else
				{
					// The color text comes from a string segment when there is one. Otherwise it
					// comes from the entry's name.
					if (entry is TextSegment6)
					{
						text = ((TextSegment6)(object)entry).GetString();
					}
					else
					{
						text = ((NamedKey)(object)entry).Name();
					}
					color = ArgbColorMapper.ToColor(TypeRegistry3.ewro(text));
					current = stack.__n9ceaa4ac80af10b144b7e2f3().__na6f82662bb2590eab10fa7d8().__n54c29d23a34e77ec3f72a61a();
					if (!current.Equals(color))
					{
						stack.__n9ceaa4ac80af10b144b7e2f3().__na6f82662bb2590eab10fa7d8().__n8ee69d83737f264dbeaa71e3(color);
						changed = true;
					}
				}
			}
			// Every entry is cloned into the session, including unrecognized keys and empty
			// values, so later edits to the section do not reach the session. The result depends
			// only on size and color.
			target.SetEntry(item, (DocumentItem)section.GetEntry(item).Clone());
		}
		return changed;
	}

	/// <summary>
	/// Creates the default actions.
	/// </summary>
	[Serializable]
	private sealed class DefaultHolder
	{
		/// <summary>
		/// The shared instance.
		/// </summary>
		public static readonly DefaultHolder Instance = new DefaultHolder();

		/// <summary>
		/// Creates a new set of default actions.
		/// </summary>
		/// <returns>The default actions.</returns>
		internal ActionBase2[] CreateDefaults()
		{
			// New instances are built on each call, so threads never share action objects. The
			// order of the array is fixed.
			return new ActionBase2[5]
			{
				new RestoreStateOperator(),
				new AllowAllPolicy(),
				new ClearFlagSerializer(),
				new lfg(),
				new PassThroughAction()
			};
		}
	}
}
