/// <summary>
/// Exposes Src, Name and RenderingIntent of an ayo object as three read-write bindings. Getters
/// wrap the current value with fazb. The Src and Name setters convert the incoming value to string,
/// and the RenderingIntent setter converts it to ushort.
/// </summary>
internal sealed class ImageMap2 : BindingBase<ayo>
{
	[System.Runtime.CompilerServices.SpecialName]
	public override string MappingName()
	{
		return StringTable.xmn(-74614886);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override string TargetName()
	{
		return StringTable.xmn(-74615789);
	}

	protected override void MapProperties(BindingContext<ayo>.PropertyBuilder generator)
	{
		generator.fazh(StringTable.xmn(-74895094), ValueKind.ReadWrite, new System.Func<ayo, BindingValue>(this.GetSrc), new System.Action<ayo, BindingValue>(this.SetSrc));
		generator.fazh(StringTable.xmn(-74890262), ValueKind.ReadWrite, new System.Func<ayo, BindingValue>(this.GetName), new System.Action<ayo, BindingValue>(this.SetName));
		generator.fazh(StringTable.xmn(-74614912), ValueKind.ReadWrite, new System.Func<ayo, BindingValue>(this.GetRenderingIntent), new System.Action<ayo, BindingValue>(this.SetRenderingIntent));
	}

	private BindingValue GetSrc(ayo root)
	{
		return this.fazb(root.Src);
	}

	private void SetSrc(ayo root, BindingValue value)
	{
		root.Src = (string)System.Convert.ChangeType(value.abdk(), typeof(string));
	}

	private BindingValue GetName(ayo root)
	{
		return this.fazb(root.Name);
	}

	private void SetName(ayo root, BindingValue value)
	{
		root.Name = (string)System.Convert.ChangeType(value.abdk(), typeof(string));
	}

	private BindingValue GetRenderingIntent(ayo root)
	{
		// The ushort is boxed before it is wrapped.
		return this.fazb((object)root.RenderingIntent);
	}

	private void SetRenderingIntent(ayo root, BindingValue value)
	{
		// Convert.ChangeType turns both 3 and "3" into 3 and rounds 2.5 to 2. Values outside 0 to
		// 65535 throw OverflowException, and null throws InvalidCastException.
		root.RenderingIntent = (ushort)System.Convert.ChangeType(value.abdk(), typeof(ushort));
	}
}
