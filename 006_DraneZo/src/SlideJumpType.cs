/// <summary>
/// Slide jump targets, numbered from NoJump at 0 to PageNum at 7.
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

    PageNum,
}
