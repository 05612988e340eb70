/*
 * Starts in state IK; in state OA a byte goes to bcmu then bcnu, moving to OB; other states stay
 * unchanged.
 */
using System.Drawing.Drawing2D;

internal sealed class ControlCodeDecoder : crc
{
	protected override stx DecodeByte(stx byte1, byte byte0)
	{
		if (byte1 == stx.OA)
		{
			this.bcmu(byte0);
			this.bcnu();
			return stx.OB;
		}
		return byte1;
	}

	protected override stx InitialState()
	{
		return stx.IK;
	}

	protected override void ConsumeByte(byte byte1)
	{
		this.bcmu(byte1);
		this.bcnu();
	}
}
