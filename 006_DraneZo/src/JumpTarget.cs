/// <summary>
/// Navigation targets for a jump: no jump, page and slide moves, ending a show, or a numbered page.
/// </summary>
internal enum JumpTarget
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
