/// <summary>
/// Eight jump targets numbered zero to seven; NoJump is the zero default.
/// </summary>
internal enum SlideJumpType
{
	NoJump,
	NextPage,
	PreviousPage,
	FirstPage,
	LastPage,
	LastSlideViewed,
	EndShow,
	PageNum
}
