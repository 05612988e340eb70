/// <summary>
/// Plain value struct of fourteen fields: thirteen uint values plus one ushort, Part5, which sits
/// fifth in declaration order.
/// </summary>
internal struct BlockHeader2
{
	internal uint Part1;

	internal uint Part2;

	internal uint Part3;

	internal uint Part4;

	internal ushort Part5;

	internal uint Part6;

	internal uint Part7;

	internal uint Part8;

	internal uint Part9;

	internal uint Part10;

	internal uint Part11;

	internal uint Part12;

	internal uint Part13;

	internal uint Part14;
}
