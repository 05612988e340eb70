/*
 * Navigation targets for a jump; NoJump is zero, so it is the default.
 */
#nullable disable
internal enum JumpAction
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
