/// <summary>
/// Numbers twelve options, from Option0 at zero through Option11 at eleven.
/// </summary>
internal enum OptionCode
{
	Option0,
	Option1,
	Option2,
	Option3,
	Option4,
	Option5,
	Option6,
	Option7,
	Option8,
	Option9,
	Option10,
	Option11
}
