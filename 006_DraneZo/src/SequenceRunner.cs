internal sealed class SequenceRunner : SequenceBase
{
	/// <summary>
	/// The calls run in this fixed order between efoi and efoj on the same renderer.
	/// </summary>
	public void Run()
	{
		Renderer renderer = new Renderer(duay());
		renderer.efoi();
		duax().dxdm(0, 1, false);
		duax().dxdm(0, 1, false);
		duax().dxdm(0, 1, false);
		duax().dxdm(1, 1, false);
		duax().dxdm(1, 1, false);
		duax().dxdm(0, 2, false);
		duax().dxdm(1, 1, false);
		duax().dxdm(0, 24, false);
		renderer.efoj((DrawOp)69);
	}
}
