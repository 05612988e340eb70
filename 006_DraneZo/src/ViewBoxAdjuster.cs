/// <summary>
/// Resets and then refreshes a graphics context's blend when its origin X differs from its X offset
/// or its width differs from the clip region's width. Its text form is the label plus the key, and
/// ParseValue reads nothing.
/// </summary>
internal sealed class ViewBoxAdjuster : NumberFormatterBase
{
    #region Members
    
    public override string GetKey()
    {
		return StringDecoder2.GetString(1581198198);
    }
    
    public override int ParseValue(string text)
    {
		return 0;
    }
    
    public override void Accept(IGraphicsContext3 context)
    {
		var changed = false;
		
		if (context.GetBlend().GetOrigin().X 
			!= context.GetBlend().GetOffsetX())
		{
			changed = true;
		}
		
		if (context.GetBlend()
			.GetSize()
			.Width 
			!= context.GetClipRegion().GetWidth())
		{
			changed = true;
		}
		
		// Both checks run before acting, so Reset and Refresh happen at most once, in that order.
		if (changed)
		{
			context
				.GetBlend()
				.Reset();
			
			context.GetBlend()
				.Refresh();
		}
    }
    
    public override string ToString()
    {
		return DefaultLabel + StringDecoder2.GetString(1581198198);
    }
    #endregion
}
