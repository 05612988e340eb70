/// <summary>
/// Builds the action a hyperlink triggers from its HyperlinkInfo, and each subclass carries that
/// action out through Execute. When info.falv() casts to zero, falt() picks between a no-jump
/// action and a URL action, both built from falu(). Otherwise falw() selects a slide jump: PageNum
/// adds one to falx(), so 4 becomes page 5; LastPage and EndShow share one navigation action, and
/// unmatched kinds return null.
/// </summary>
internal abstract class LinkAction
{
    [HostOnly(true)]
    public abstract void Execute(ActionContext context);

    public static LinkAction CreateAction(HyperlinkInfo info)
    {
        if ((int)info.falv() == 0)
        {
            return info.falt() ? new NoJumpAction(info.falu()) : new UrlAction(info.falu());
        }
        switch (info.falw())
        {
            case SlideJumpAction.NoJump:
                return new NoJumpAction(info.falu());
            case SlideJumpAction.PageNum:
                return new PageJumpAction(info.falx() + 1);
            case SlideJumpAction.NextPage:
                return NavigationActions.btrj();
            case SlideJumpAction.PreviousPage:
                return NavigationActions.btrk();
            case SlideJumpAction.FirstPage:
                return NavigationActions.btrl();
            case SlideJumpAction.LastPage:
            case SlideJumpAction.EndShow:
                return NavigationActions.btrm();
            case SlideJumpAction.LastSlideViewed:
                return NavigationActions.btrn();
            default:
                return null;
        }
    }

    public static LinkAction CreateFromString(string url)
    {
        return new UrlAction(url);
    }
}
