/// <summary>
/// Holds a name, a text and a byte buffer as public fields and exposes them to a dynamic member
/// mechanism by integer key. SetMemberValue and GetFlags each map three fixed keys to these fields
/// and pass any other key to the base class. Text and Name go through StringOps.ToText when set,
/// while the buffer is cast directly. Create turns a non-null string into the buffer and uses the
/// given buffer only when that string is null.
/// </summary>
internal sealed class ResourceReference5 : DynamicMemberBase
{
	public ResourceReference5(string a, string b, ByteBuffer c)
	{
		ResourceReference5.Initialize(this, a, b, c);
	}

	protected static void Initialize(ResourceReference5 g, string p, string q, ByteBuffer h)
	{
		g.Name = p;
		g.Text = q;
		g.Font = h;
	}

	public static ResourceReference5 Create(string n, string c, string v, ByteBuffer t)
	{
		if (v != null)
		{
			return new ResourceReference5(n, c, ByteBuffer.FromString(v, null));
		}
		return new ResourceReference5(n, c, t);
	}

	public override object SetMemberValue(string p1, int p2, object p3, bool p4)
	{
		switch (p2)
		{
		case 698195697:
			this.Font = (ByteBuffer)p3;
			return p3;
		case 1005917959:
			this.Text = StringOps.ToText(p3);
			return p3;
		case 1553531864:
			this.Name = StringOps.ToText(p3);
			return p3;
		default:
			return base.SetMemberValue(p1, p2, p3, p4);
		}
	}

	public override object GetFlags(string p1, int p2, bool p3, bool p4, bool p5)
	{
		if (p2 == 698195697)
		{
			return this.Font;
		}
		if (p2 == 1005917959)
		{
			return this.Text;
		}
		if (p2 == 1553531864)
		{
			return this.Name;
		}
		return base.GetFlags(p1, p2, p3, p4, p5);
	}

	public override void SetHandler(DynamicArray<string> p)
	{
		p.Add(StringDecoder2.GetString(1579394469));
		p.Add(StringDecoder2.GetString(1579394487));
		p.Add(StringDecoder2.GetString(1580953585));
		base.SetHandler(p);
	}

	public string Text;

	public string Name;

	public ByteBuffer Font;
}
