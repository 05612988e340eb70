/// <summary>
/// Base for slide-show actions run against an EventContext. ReadAction builds one: when byks() is
/// default, bykq() chooses NoJumpAction over UrlAction for bykr(). Otherwise bykt() picks the jump,
/// where PageNum adds 1 to byku() and LastPage and EndShow share one ShowActions result. Unlisted
/// jump types give null, and FromUrl wraps a string in UrlAction.
/// </summary>
internal abstract class SlideShowAction
{
    [ElementTag(true)]
    public abstract void Run(EventContext context);

    public static SlideShowAction ReadAction(ActionReader reader)
    {
        if (reader.byks() == default)
        {
            if (!reader.bykq())
            {
                return new UrlAction(reader.bykr());
            }

            return new NoJumpAction(reader.bykr());
        }

        switch (reader.bykt())
        {
        case SlideJumpType.NoJump:
            return new NoJumpAction(reader.bykr());
        case SlideJumpType.PageNum:
            return new PageJumpAction(reader.byku() + 1);
        case SlideJumpType.NextPage:
            return ShowActions.fllp();
        case SlideJumpType.PreviousPage:
            return ShowActions.fllq();
        case SlideJumpType.FirstPage:
            return ShowActions.fllr();
        case SlideJumpType.LastPage:
        case SlideJumpType.EndShow:
            return ShowActions.flls();
        case SlideJumpType.LastSlideViewed:
            return ShowActions.fllt();
        }

        return null;
    }

    public static SlideShowAction FromUrl(string url)
    {
        return new UrlAction(url);
    }
}
