/// <summary>
/// Process options that build geometry descriptors whose fourth value comes from a settings entry.
/// The six-argument overload first shifts the start inward unless the state is mirrored.
/// </summary>
internal sealed class ShapeRenderState :  ProcessOptions
{
	private int mode;

	public override string GetName()
	{
		return StringTable5.Lookup(-844677154);
	}

	public int GetWidth()
	{
		return System.Convert.ToInt32(settings[StringTable5.Lookup(-844729875)]);
	}

	public override string GetTitle()
	{
		return StringTable5.Lookup(-844730069);
	}

	public bool  IsMirrored()
	{
		return mode == 120;
	}

	public override void Reset()
	{
		ApplyDefaults(this);
	}

	public override string GetKey()
	{
		return StringTable5.Lookup(-844722508);
	}

	public override void SetChange(ChangeArgs  a)
	{
		changeArgs = a;
	}

	public override GeometryDescriptor CreateShape(int  a, int  b, int  a2, int  a3)
	{
		GeometryDescriptor  result;

		ShapeStyle  a5 = new ShapeStyle();
		
		// The setting is read on every call, so a changed setting applies to the next shape;
		// Convert.ToInt32 throws if the entry is not numeric.
		int  b2 = System.Convert.ToInt32(settings[StringTable5.Lookup(-844729875)]);

		result = new GeometryDescriptor(a, b, a2, b2);

		result.SetStyle(a5);

		return result;
	}
	public GeometryDescriptor  CreateShape(int  a, int  b, int  a2, int  a3, int  c, int  d)
	{
		if(!IsMirrored())
		{
			// When not mirrored, a=10, a2=100, c=5 and d=3 give a=15 and a2=92, narrowing by both
			// margins.
			a += c;
			
			a2 -= (c + d);
		}

		return CreateShape(a, b, a2, a3);
	}
}
