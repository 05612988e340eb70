/// <summary>
/// Writer with one Write overload per element type; C# picks the overload from the argument's
/// static type.
/// </summary>
internal interface IElementWriter
{
	void Write(nnm element);

	void Write(slp element);

	void Write(otj element);

	void Write(sp element);

	void Write(oym element);

	void Write(ilr element);

	void Write(qin element);

	void Write(uxb element);

	void Write(lyl element);
}
