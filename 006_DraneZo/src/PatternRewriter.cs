/// <summary>
/// Runs on the execution stack in two phases. With no Target it acts as a setup instance: it pops a
/// named key, takes a fallback, a target operation and a pattern from the stack, gathers items from
/// the local and global sections for the default name or from the sections holding the named type,
/// and replaces itself on the execution stack with a new instance carrying those items. That
/// instance handles one item per call, and for each name the pattern matches it pushes the name as
/// a TextSegment6 and schedules Target. Once the items run out it clears its fields and returns
/// true.
/// </summary>
[System.Serializable]
internal sealed class PatternRewriter : KnownTypeRegistry
{
	internal DocumentItem[] Items;
	internal ValueList3 Target;
	internal int Index;
	internal System.Text.RegularExpressions.Regex Pattern;
	internal TextSegment6 Fallback;

	public PatternRewriter(DocumentItem[] items, ValueList3 target, System.Text.RegularExpressions.Regex pattern, TextSegment6 fallback)
	{
		Items = items;
		Target = target;
		Pattern = pattern;
		Fallback = fallback;
	}

	public override string GetName()
	{
		return StringTable5.Lookup(-844233497);
	}

	public override bool ThrowUnsupported(EvalStack stack)
	{
		ConfigSection section;
		DocumentItem[] first, second;
		DocumentItem item;
		NamedKey key;
		DocumentItem[] all;
		string name;
		if (Target == null)
		{
			key = stack.PopNamedKey();
			IsKnownName(key.Name());
			TextSegment6 fallback = stack.PeekAsArrayRef();
			ValueList3 target = stack.PeekAsOperation();
			System.Text.RegularExpressions.Regex pattern = KnownTypeRegistry.CreatePattern(stack.PeekAsArrayRef());
			all = null;
			first = new DocumentItem[0];
			second = new DocumentItem[0];
			section = null;
			if (key.Name().Equals(KnownTypeRegistry.DefaultName))
			{
				section = stack.GetSessionState().GetLocalSection();
				first = section.GetKeys();
				section = stack.GetSessionState().GetGlobalSection();
				second = section.GetKeys();
			}
			else
			{
				// The type is searched with false first and with true only while the stack is
				// busy; items from the first search come before those from the second, and if
				// neither search finds the type an EmptyResultMarker is reported.
				section = FindTypeIn(stack, key.Name(), false);
				if (section == null)
				{
					if (stack.IsBusy())
					{
						section = FindTypeIn(stack, key.Name(), true);
						if (section == null)
						{
							DocumentItem.ReportError(stack, new EmptyResultMarker());
							return true;
						}
						second = section.GetKeys();
					}
					else
					{
						DocumentItem.ReportError(stack, new EmptyResultMarker());
						return true;
					}
				}
				else
				{
					first = section.GetKeys();
					if (stack.IsBusy())
					{
						section = FindTypeIn(stack, key.Name(), true);
						if (section != null)
						{
							second = section.GetKeys();
						}
					}
				}
			}
			all = new DocumentItem[first.Length + second.Length];
			System.Array.Copy(first, 0, all, 0, first.Length);
			System.Array.Copy(second, 0, all, first.Length, second.Length);
			stack.GetExecutionStack().Pop();
			((ObjectList)stack.GetExecutionStack()).Push(new PatternRewriter(all, target, pattern, fallback));
			return false;
		}
		if (Index < Items.Length)
		{
			item = Items[Index];
			if (item is NamedKey || item is TextSegment6)
			{
				name = item is NamedKey ? ((NamedKey)item).Name() : ((TextSegment6)item).GetString();
				if (Pattern.IsMatch(name))
				{
					stack.Push(new TextSegment6(name, stack.IsBusy()));
					((ObjectList)stack.GetExecutionStack()).Push(Target);
				}
			}
			else if (StringTable5.Lookup(-844233486).Equals(Pattern.ToString()))
			{
				stack.Push(item);
				((ObjectList)stack.GetExecutionStack()).Push(Target);
			}
			Index++;
			return false;
		}
		Clear();
		return true;
	}

	private void Clear()
	{
		Index = 0;
		Items = null;
		Pattern = null;
		Fallback = null;
		Target = null;
	}
}
