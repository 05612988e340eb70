/// <summary>
/// Eight slide jump targets, from NoJump (0) to PageNum (7).
/// </summary>
internal enum SlideJumpAction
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
