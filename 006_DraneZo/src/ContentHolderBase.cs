/*
 * Abstract base for entries that carry one ynd content value, which the constructor creates empty
 * and the virtual accessors can replace. Equality compares the runtime type and the content, and
 * subclasses must supply Clone.
 */
using System;

internal abstract class ContentHolderBase : ItemEntry
{
	internal ynd content;

	public abstract object Clone();

	public ContentHolderBase()
	{
		Initialize();
	}

	private void Initialize()
	{
		content = new ynd();
	}

	public virtual ynd GetContent()
	{
		return content;
	}

	public virtual void SetContent(ynd extGStateBase)
	{
		content = extGStateBase;
	}

	public override bool Equals(object aObject)
	{
		if (this == aObject)
		{
			return true;
		}
		if (aObject == null)
		{
			return false;
		}
		if (GetType() != aObject.GetType())
		{
			return false;
		}
		ContentHolderBase other = (ContentHolderBase)aObject;
		// Two null contents count as equal; otherwise ynd.Equals decides.
		if (content == null)
		{
			if (other.content != null)
			{
				return false;
			}
		}
		else if (!content.Equals(other.content))
		{
			return false;
		}
		return true;
	}
}
