/// <summary>
/// Slide jump targets, numbered implicitly from NoJump at 0 through PageNum at 7.
/// </summary>
internal enum SlideJumpKind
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
