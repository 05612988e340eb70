/// <summary>
/// Eight page jump actions, from NoJump at zero to PageNum at seven.
/// </summary>
enum PageNavigation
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
