/// <summary>
/// Slide jump targets numbered 0 to 7; NoJump is 0 and therefore the default.
/// </summary>
internal enum SlideJumpTarget : int
{
    NoJump = 0,
    NextPage = 1,
    PreviousPage = 2,
    FirstPage = 3,
    LastPage = 4,
    LastSlideViewed = 5,
    EndShow = 6,
    PageNum = 7,
}
