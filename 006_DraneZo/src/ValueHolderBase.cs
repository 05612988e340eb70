/// <summary>
/// Stores a single CipherMode2, initialised to its default, behind internal get and set methods.
/// </summary>
internal abstract class ValueHolderBase : CanvasState
{
	private CipherMode2 value;

	internal ValueHolderBase()
	{
		this.SetValue(default(CipherMode2));
	}

	internal CipherMode2 GetValue()
	{
		return this.value;
	}

	internal void SetValue(CipherMode2 value)
	{
		this.value = value;
	}
}
