/// <summary>
/// Slide show jump targets, ranging from no jump to a specific page number.
/// </summary>
internal enum SlideJump
{
	NoJump = 0,
	NextPage = 1,
	PreviousPage = 2,
	FirstPage = 3,
	LastPage = 4,
	LastSlideViewed = 5,
	EndShow = 6,
	PageNum = 7
}
