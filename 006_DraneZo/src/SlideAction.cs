/*
 * Lists eight slide-show jump actions, valued 0 to 7 by declaration order: no jump; next,
 * previous, first and last page; last slide viewed; end of show; and page number.
 */
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Linq.Expressions;
using System.Xml.Serialization;
using System.Web;
using System.Net.Cache;
using DraneZo.CompatibilityProperties.Ivy;
#pragma warning disable CS1699, CS1998, CS0693

internal enum SlideAction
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
