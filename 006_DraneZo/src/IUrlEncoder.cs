/// <summary>
/// Maps one string to its encoded string form.
/// </summary>
internal interface IUrlEncoder
{string Encode(string p0);
}
