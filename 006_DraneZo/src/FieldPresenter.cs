/// <summary>
/// Builds a grh visual from the ImageLayerElement source path and a float value read from ddvm,
/// applying style through vwj.ffca only when ffbx() returns one.
/// </summary>
internal sealed class FieldPresenter : vml
{
	public jlp Formatter()
	{
		return this.exfc;
	}

	protected override IRecordNode CreateVisual()
	{
		grh visual = new grh(((ImageLayerElement)this.ddvm).GetSourcePath(), ((float)this.ddvm.__n1e22fa6bcef0689983f8d723().__n05d6568cd148b1ad58afe54a()));
		bool hasStyle = this.ffbx() != null;
		if (hasStyle)
		{
			vwj.ffca(visual, this.ffbx(), this.__ncd7506177d95632ba8e481c3());
		}
		return visual;
	}

	protected override int __n550ff3c7ee3ad4cfeac9ab50()
	{
		return 4;
	}
}
