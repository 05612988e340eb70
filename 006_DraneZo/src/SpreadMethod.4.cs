/// <summary>
/// Three gradient spread choices, Pad, Reflect and Repeat, valued 0 to 2.
/// </summary>
internal enum SpreadMethod
{
	Pad,

	Reflect,

	Repeat
}
