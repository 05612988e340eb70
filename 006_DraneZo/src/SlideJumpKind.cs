/// <summary>
/// Slide navigation targets, from NoJump (0) through PageNum (7).
/// </summary>
internal enum SlideJumpKind : int {
    NoJump = 0,
    NextPage = 1,
    PreviousPage = 2,
    FirstPage = 3,
    LastPage = 4,
    LastSlideViewed = 5,
    EndShow = 6,
    PageNum = 7,
}
