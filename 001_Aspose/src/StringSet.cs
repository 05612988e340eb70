/// <summary>
/// Holds five strings; when constructed with true, the first four are read from the string table,
/// the second and third from one shared entry, and FifthValue stays null.
/// </summary>
internal sealed class StringSet
{
	internal string FirstValue;

	internal string SecondValue;

	internal string ThirdValue;

	internal string FourthValue;

	internal string FifthValue;

	internal StringSet(bool initialize)
	{
		if (initialize)
		{
			FirstValue = StringTable.Get(-301090152);
			SecondValue = StringTable.Get(-301075442);
			ThirdValue = StringTable.Get(-301075442);
			FourthValue = StringTable.Get(-301075450);
		}
	}
}
