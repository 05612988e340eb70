/// <summary>
/// Supplies an empty virtual body for each of 24 builder hooks and routes late-bound calls to them
/// by numeric id. GetFlags answers a member lookup with a TargetMethodBinding carrying this
/// instance, a decoded member name and the same id, while Invoke takes an id and an argument array,
/// converts the arguments and calls the matching hook. Both switches list the same 24 ids, so every
/// id GetFlags binds has a case in Invoke. Ids outside the table go to the DynamicMemberBase
/// implementation. Because the hooks are virtual, a subclass overrides only the ones it handles and
/// dispatch reaches its override.
/// </summary>
internal class ResolverBase : DynamicMemberBase, IDocumentBuilder, IPropertyAccessor
{
    /// <summary>
    /// Calls InitializeBase, whose body is empty, so construction adds nothing beyond the base
    /// class.
    /// </summary>
    public ResolverBase()
    {
        InitializeBase(this);
    }

    /// <summary>
    /// Static and empty; it takes the instance as a parameter and does nothing with it.
    /// </summary>
    protected static void InitializeBase(ResolverBase instance)
    {
    }

    /// <summary>
    /// Every hook from here through RemoveElement does nothing by default, so an id that Invoke
    /// dispatches to a hook a subclass has not overridden has no effect.
    /// </summary>
    public virtual void AddBookmark(ComponentState state)
    {
    }

    public virtual void RemoveBookmark(ComponentState state)
    {
    }

    public virtual void AddAction(Dimensions2 action)
    {
    }

    public virtual void AddAnnotation(ColorMatchOption annotation)
    {
    }

    public virtual void AddLayer(LayoutBox2 layer)
    {
    }

    public virtual void AddTransform(Glyph2 transform)
    {
    }

    /// <summary>
    /// SetTag and SetValue take object, so Invoke passes args[0] to them without a cast and any
    /// value, null included, is accepted.
    /// </summary>
    public virtual void SetTag(object tag)
    {
    }

    public virtual void SetProperty(object property, DynamicArray<object> values)
    {
    }

    public virtual void SetValue(object value)
    {
    }

    public virtual void SetStyle(Owner2 style)
    {
    }

    public virtual void AddListener(DynamicArray<object> listener)
    {
    }

    public virtual void AddRegion(Cluster region)
    {
    }

    public virtual void AddNode(GridLayout3 node)
    {
    }

    public virtual void AddShape(PageLayout5 shape)
    {
    }

    /// <summary>
    /// InsertAt differs from Insert by the extra bool, which Invoke converts from its third
    /// argument with StringOps.AsBoolean.
    /// </summary>
    public virtual void InsertAt(ChartNode node, object value, bool flag)
    {
    }

    /// <summary>
    /// Clear and Flush take no arguments; Invoke calls them without reading args, so an empty array
    /// is enough for their ids.
    /// </summary>
    public virtual void Clear()
    {
    }

    public virtual void RemoveListener(DynamicArray<object> listener)
    {
    }

    public virtual void SetAttribute(string name, object value)
    {
    }

    public virtual void Insert(ChartNode node, object value)
    {
    }

    public virtual void Flush()
    {
    }

    public virtual void AddFilter(Command filter)
    {
    }

    public virtual void RemoveFilter(Command filter)
    {
    }

    public virtual void AddElement(RouteGroup element)
    {
    }

    public virtual void RemoveElement(RouteGroup element)
    {
    }

    /// <summary>
    /// Matches on id alone; name and the three flags are not read here and only reach the base call
    /// in the default branch. Each case builds a new TargetMethodBinding, so two lookups of the
    /// same id give two separate objects.
    /// </summary>
    public override object GetFlags(string name, int id, bool flagA, bool flagB, bool flagC)
    {
        switch (id)
        {
            case 66726730:
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579394556), 66726730);
            case 275176815:
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579394512), 275176815);
            case 416347598:
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579394503), 416347598);
            case 424326544:
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579394356), 424326544);
            case 443999276:
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579440855), 443999276);
            case 431130002:
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579394394), 431130002);
            case 494762328:
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579440742), 494762328);
            case 643957535:
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579440754), 643957535);
            case 700686408:
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579440800), 700686408);
            case 644708356:
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579394419), 644708356);
            case 793602689:
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579394347), 793602689);
            case 533615005:
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579394457), 533615005);
            case 913112196:
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579441078), 913112196);
            case 2090445131:
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579440735), 2090445131);
            case 1037845334:
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579440664), 1037845334);
            case 864405661:
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579440672), 864405661);
            case 1726056979:
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579440842), 1726056979);
            case 1762222076:
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579440867), 1762222076);
            case 1504697027:
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579440782), 1504697027);
            case 1398426177:
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579440791), 1398426177);
            case 1551070243:
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579394383), 1551070243);
            case 1590514682:
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579394407), 1590514682);
            case 1954212302:
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579394334), 1954212302);
            case 1389462038:
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579394447), 1389462038);
            default:
                // Any other id defers to the DynamicMemberBase lookup with the original arguments.
                return base.GetFlags(name, id, flagA, flagB, flagC);
        }
    }

    /// <summary>
    /// Dispatch keys on id, not name, and each hook case returns null because the hooks are void.
    /// Arguments are read by position, so args must hold at least as many items as the case reads,
    /// up to three for InsertAt; a direct cast of an argument of the wrong type throws
    /// InvalidCastException.
    /// </summary>
    public override object Invoke(string name, int id, object[] args)
    {
        switch (id)
        {
            case 66726730:
                AddAction((Dimensions2)args[0]);
                return null;
            case 275176815:
                AddAnnotation((ColorMatchOption)args[0]);
                return null;
            case 416347598:
                AddLayer((LayoutBox2)args[0]);
                return null;
            case 424326544:
                AddTransform((Glyph2)args[0]);
                return null;
            case 431130002:
                // Listener arguments arrive as IDynamicObject and are turned into a DynamicArray
                // through ResolveObject before the hook sees them; SetProperty's second argument
                // takes the same path.
                AddListener((DynamicArray<object>)DynamicArray<object>.ResolveObject<object>((IDynamicObject)args[0]));
                return null;
            case 443999276:
                RemoveListener((DynamicArray<object>)DynamicArray<object>.ResolveObject<object>((IDynamicObject)args[0]));
                return null;
            case 494762328:
                RemoveFilter((Command)args[0]);
                return null;
            case 643957535:
                AddFilter((Command)args[0]);
                return null;
            case 700686408:
                AddNode((GridLayout3)args[0]);
                return null;
            case 644708356:
                SetValue(args[0]);
                return null;
            case 793602689:
                SetTag(args[0]);
                return null;
            case 533615005:
                AddBookmark((ComponentState)args[0]);
                return null;
            case 913112196:
                RemoveElement((RouteGroup)args[0]);
                return null;
            case 2090445131:
                AddElement((RouteGroup)args[0]);
                return null;
            case 1037845334:
                Flush();
                return null;
            case 864405661:
                Insert((ChartNode)args[0], args[1]);
                return null;
            case 1726056979:
                // The attribute name goes through StringOps.AsString rather than a direct cast.
                SetAttribute(StringOps.AsString(args[0]), args[1]);
                return null;
            case 1762222076:
                Clear();
                return null;
            case 1504697027:
                InsertAt((ChartNode)args[0], args[1], StringOps.AsBoolean(args[2]));
                return null;
            case 1398426177:
                AddShape((PageLayout5)args[0]);
                return null;
            case 1551070243:
                AddRegion((Cluster)args[0]);
                return null;
            case 1590514682:
                SetStyle((Owner2)args[0]);
                return null;
            case 1954212302:
                SetProperty(args[0], (DynamicArray<object>)DynamicArray<object>.ResolveObject<object>((IDynamicObject)args[1]));
                return null;
            case 1389462038:
                RemoveBookmark((ComponentState)args[0]);
                return null;
            default:
                return base.Invoke(name, id, args);
        }
    }
}
