/// <summary>
/// Slide show jump targets, from NoJump at zero through page moves to ending the show.
/// </summary>
internal enum PresentationJump
{
  NoJump = 0,
  NextPage,
  PreviousPage,
  FirstPage,
  LastPage,
  LastSlideViewed,
  EndShow,
  PageNum,
}
