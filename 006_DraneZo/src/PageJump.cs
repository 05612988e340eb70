/// <summary>
/// Names page jump targets. NoJump is zero, so it is the default value.
/// </summary>
internal enum PageJump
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
