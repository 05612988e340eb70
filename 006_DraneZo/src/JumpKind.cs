using System; internal enum JumpKind : int { NoJump, NextPage, PreviousPage, FirstPage, LastPage, LastSlideViewed, EndShow, PageNum }
