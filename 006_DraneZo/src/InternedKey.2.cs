/// <summary>
/// Pairs an integer id with a name, and Intern hands out instances through a shared static
/// ObjectPool; the private constructor forces all creation to go through Intern. Equals and
/// GetHashCode both combine id and name, so two keys count as equal only when both parts match. The
/// nested visitor returns InternedKey values unchanged when rewriting and passes every other value
/// to its base; its Clone is a shallow memberwise copy.
/// </summary>
internal sealed class InternedKey : IBlendResult
{
	internal class InternedKeyVisitor : FactoryBase2
	{
		internal override IBlendResult Resolve(string name)
		{
			return base.Resolve(name);
		}

		public override IBlendResult Rewrite(IBlendResult value, ChainedScope scope, ElementBase4 element)
		{
			if (value is InternedKey)
			{
				return value;
			}
			return base.Rewrite(value, scope, element);
		}

		public override object Clone()
		{
			return MemberwiseClone();
		}
	}

	private int id;

	private string name;

	private static ObjectPool pool = new ObjectPool();

	public static InternedKey Intern(int id, string name)
	{
		return (InternedKey)pool.aoag(new InternedKey(id, name));
	}

	public override int GetId()
	{
		return id;
	}

	public override object GetName()
	{
		return name;
	}

	public override bool Equals(object obj)
	{
		InternedKey other = obj as InternedKey;
		if (other == null)
		{
			return false;
		}
		return id == other.id && ObjectComparer.emen(name, other.name);
	}

	public override int GetHashCode()
	{
		return id + name.GetHashCode();
	}

	private InternedKey(int id, string name)
	{
		this.id = id;
		this.name = name;
	}
}
