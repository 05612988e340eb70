/// <summary>
/// Holds three blend results in fixed slots, reached through typed accessors or through SetChild
/// and GetChild, which map three integer keys to the first, second and third slot. A clone obtained
/// from the shared static pool is marked frozen, and SetChild then leaves it unchanged. Equality
/// compares the three children by reference, and the hash combines their hash codes. The nested
/// factory creates empty nodes and passes existing nodes through resolution unchanged.
/// </summary>
internal sealed class CompositeNode : IBlendResult, IIndexedStorage
{
	private bool isFrozen;

	private IBlendResult first;

	private IBlendResult second;

	private IBlendResult third;

	private static ObjectPool pool = new ObjectPool();

	public void SetChild(int index, IBlendResult value, bool notify)
	{
		// Only SetChild checks the frozen flag; SetFirst, SetSecond and SetThird assign even on a
		// frozen node. Keys other than the three listed are ignored.
		if (isFrozen)
		{
			return;
		}
		if (index == 5120)
		{
			SetFirst(value, notify);
		}
		else if (index == 4608)
		{
			SetSecond(value);
		}
		else if (index == 5632)
		{
			SetThird(value, notify);
		}
	}

	public IBlendResult GetChild(int index)
	{
		switch (index)
		{
		case 5120:
			return GetFirst();
		case 4608:
			return GetSecond();
		case 5632:
			return GetThird();
		default:
			return null;
		}
	}

	public void SetFirst(IBlendResult value, bool notify)
	{
		first = value;
	}

	protected void SetSecond(IBlendResult value)
	{
		second = value;
	}

	public void SetThird(IBlendResult value, bool notify)
	{
		third = value;
	}

	public IBlendResult GetFirst()
	{
		return first;
	}

	public IBlendResult GetSecond()
	{
		return second;
	}

	public IBlendResult GetThird()
	{
		return third;
	}

	public override string ToString()
	{
		// Calls AsSelf on every child that is set; a missing child contributes nothing.
		return StringTable5.Lookup(-843832788) + GetFirst()?.AsSelf() + StringTable5.Lookup(-843832635) + GetSecond()?.AsSelf() + StringTable5.Lookup(-843832609) + GetThird()?.AsSelf() + StringTable5.Lookup(-844753667);
	}

	public override CompositeNode Clone()
	{
		// The pool is static and shared by all nodes; the cast throws if Acquire returns anything
		// other than a CompositeNode.
		CompositeNode copy = (CompositeNode)pool.Acquire(this);
		copy.isFrozen = true;
		return copy;
	}

	public override object AsSelf()
	{
		return this;
	}

	public override bool Equals(object other)
	{
		if (this == other)
		{
			return true;
		}
		if (!(other is CompositeNode node))
		{
			return false;
		}
		// Interface-typed fields compare by reference with ==, so two nodes are equal only when
		// they hold the same child instances.
		if (node.second == second && node.first == first)
		{
			return node.third == third;
		}
		return false;
	}

	public override int GetHashCode()
	{
		int num = 17;
		// Folds second, first and third into 17 with multiplier 37, and a null child adds 0. An
		// empty node therefore hashes to 17 x 37 x 37 x 37 = 861101.
		num = 37 * num + ((second != null) ? second.GetHashCode() : 0);
		num = 37 * num + ((first != null) ? first.GetHashCode() : 0);
		return 37 * num + ((third != null) ? third.GetHashCode() : 0);
	}

	internal sealed class NodeFactory : MeasureFactoryBase
	{
		public override IBlendResult CreateInstance()
		{
			return new CompositeNode();
		}

		public override IBlendResult Resolve(IBlendResult value, ChainedScope scope, ElementBase4 owner)
		{
			// A CompositeNode value is returned as it is; any other value goes through the base
			// resolution.
			if (value is CompositeNode)
			{
				return value;
			}
			return base.Resolve(value, scope, owner);
		}

		public override object ShallowCopy()
		{
			return MemberwiseClone();
		}
	}
}
