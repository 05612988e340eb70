 

/// <summary>
/// Customises the ItemCollector5 hooks. At start it sets the processor's pending value to 0. In
/// euqa mode it shifts coordinates by offsets from the session, and in euqb mode it passes items on
/// to HandleItem. In euqa mode, when a pending value has been set, it clamps that value and
/// rebuilds an operator's children as a line in euqb mode. The block and node hooks add no
/// behaviour.
/// </summary>
internal sealed class FilterEffect2 : ItemCollector5
{
    protected override void OnBeforeStart()
    {
		((ContentProcessor3)GetContext()).SetPendingValue(0);
    }

    protected override int[] CreatePair(CharCodeNode node,int x,int y,FilterMode mode)
    {
        FilterMode currentMode = mode;
		// Only euqa mode moves the point; every other mode returns x and y unchanged.
		switch(currentMode)
		{
			case FilterMode.euqa:
				// Both offsets are looked up from the node's evac value and its evad value cast to
				// a byte; for example, offsets 3 and -2 turn (10, 10) into (13, 8).
				x +=	GetSession().fqkw().grhu(node.evac, (byte)node.evad);
				y +=	GetSession().fqkw().grhv(node.evac, (byte)node.evad);
				break;
		}

        int[] coords=new int[2] {x,y};
        
        return coords;
    }

    protected override void OnEnterBlock(ResourceHolder4 block)
    {
    }

    protected override void OnExitBlock(ResourceHolder4 block)
    {
    }

    protected override void OnVisitNode(LeadingSpacing node)
    {
    }
    
    
    
    private void HandleItem(ResourceBase2 item,FilterMode mode)
    {
    }
        
    
    protected override void OnBeforeItem(ResourceBase2 item, FilterMode mode)
    {
        // Only euqb mode reaches HandleItem.
        bool flag = mode == FilterMode.euqb;
		if (flag)
		{
			HandleItem(item, mode);
		}
    }
    
    
    
    protected override void OnAfterItem(ResourceBase2 item,FilterMode mode)
    {
        NodeKind13 kind = item.GetCategory();
		switch (kind)
		{
		// Only items of category ewde go on to OnBeforeItem; every other category returns here.
		case NodeKind13.ewde:
			break;
		default:
			return;
		}
		OnBeforeItem(item, mode);
    }
    
    
    protected override KeywordOperator Transform(KeywordOperator op,int index,FilterMode mode)
    {
        ContentProcessor3 processor = (ContentProcessor3)GetContext();
        // The operator passes through unchanged unless the mode is euqa and a nonzero pending
        // value is set.
        bool flag = mode != FilterMode.euqa || processor.GetPendingValue() == 0;
		KeywordOperator result;
		if (flag)
		{
			result = op;
		}
		else
		{
			// The pending value is clamped to the range -1000 to 1000 before recomputing, so 2500
			// becomes 1000 and -40 stays -40.
			processor.SetPendingValue(FixedPointMath.Clamp(processor.GetPendingValue(), -1000, 1000));
			result = ComputeLine(op.GetChildren(), index, FilterMode.euqb);
		}
		return result;
    }
}
