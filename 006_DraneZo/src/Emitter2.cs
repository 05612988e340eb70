/*
 * Holds an emitter's origin, velocity, scale and enabled flag, and forwards particle additions and
 * removals to its particle group after null checks.
 */
using System.Collections.Generic;

internal class Emitter2 : EmitterBase2
{
	protected LayoutGroup particles;

	protected float scale;

	protected bool isEnabled;

	protected FloatPoint2 origin = new FloatPoint2(0f, 0f);

	protected FloatPoint2 velocity = new FloatPoint2(0f, 0f);

	protected Emitter2()
	{
	}

	public FloatPoint2 get_Origin()
	{
		return origin;
	}

	/// <summary>
	/// Rejects null via ThrowIfNull before storing, unlike set_Velocity, which stores any value as
	/// given.
	/// </summary>
	public void set_Origin(FloatPoint2 value)
	{
		ValidationHelpers.ThrowIfNull(value, StringDecoder2.GetString(1580724516));
		origin = value;
	}

	public FloatPoint2 get_Velocity()
	{
		return velocity;
	}

	public void set_Velocity(FloatPoint2 value)
	{
		velocity = value;
	}

	public bool get_IsEnabled()
	{
		return isEnabled;
	}

	public void set_IsEnabled(bool value)
	{
		isEnabled = value;
	}

	/// <summary>
	/// Passes the whole list to the particle group in one AddItem call rather than adding its
	/// elements one by one.
	/// </summary>
	public void AddAll(List<ParseResult> value)
	{
		ValidationHelpers.ThrowIfNull(value, StringDecoder2.GetString(1579505399));
		particles.AddItem(value);
	}

	public void Add(ParseResult value)
	{
		ValidationHelpers.ThrowIfNull(value, StringDecoder2.GetString(1580711787));
		particles.AddItem(value);
	}

	public LayoutGroup get_Particles()
	{
		return particles;
	}

	public float get_Scale()
	{
		return scale;
	}

	public void set_Scale(float value)
	{
		scale = value;
	}

	/// <summary>
	/// Null is rejected before the group is touched; the removal itself is left to the group's
	/// RemoveItem.
	/// </summary>
	public void Remove(ParseResult value)
	{
		ValidationHelpers.ThrowIfNull(value, StringDecoder2.GetString(1580711787));
		particles.RemoveItem(value);
	}
}
