/// <summary>
/// Eight page jump targets, numbered from NoJump as zero to PageNum as seven.
/// </summary>
internal enum PageJumpKind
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
