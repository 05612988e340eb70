/// <summary>
/// Forwards the callbacks of a ResolverBase traversal to a PagerRenderer, dropping some by a check
/// first. AddBookmark stores the ComponentState that each later AddAction passes to DrawAction, so
/// a bookmark has to come before the actions that should use it. SetMember and GetFlags read and
/// write the two fields by integer key, and GetFlags also returns method bindings for other keys.
/// Any key they do not handle goes to the base class.
/// </summary>
internal sealed class DelegatingVisitor : ResolverBase
{
	public PagerRenderer Target;

	public ComponentState Context;

	public DelegatingVisitor(PagerRenderer target)
		: base(default(Handle3))
	{
		// The base constructor receives a default Handle3, and Bind then runs the base
		// initialization before it stores the target.
		Bind(this, target);
	}

	protected static void Bind(DelegatingVisitor visitor, PagerRenderer target)
	{
		ResolverBase.InitializeBase(visitor);
		visitor.Target = target;
	}

	public override void AddBookmark(ComponentState context)
	{
		// The stored context replaces the previous one and stays until the next bookmark or a
		// SetMember with the context key.
		Context = context;
	}

	public override void AddAction( Dimensions2 action )
	{
		// Context is whatever was last stored, and it is null if no bookmark or SetMember has set
		// it yet.
		Target.DrawAction(action, Context);
	}

	public override void AddTransform( Glyph2 transform )
	{
		if (transform.IsActive)
		{
			Target.DrawTransform(transform);
		}
	}

	public override void AddNode( GridLayout3 node )
	{
		if (node.GetOwner().Theme != null)
		{
			Target.AddAnnotation(node.GetOwner());
		}
	}

	public override void AddShape( PageLayout5 shape )
	{
		// Because && short-circuits, IsEnabled and IsVisible are not evaluated for an empty shape.
		if (!shape.IsEmpty() && shape.IsEnabled && shape.IsVisible())
		{
			Target.DrawShape(shape);
		}
	}

	public override void InsertAt( ChartNode node , object value , bool flag )
	{
		// The value and flag arguments are not used, and the node is passed on without a null
		// check.
		Target.InsertNodeAt(node);
	}

	public override void Insert( ChartNode node , object value )
	{
		if (node != null)
		{
			Target.InsertNode(node);
		}
	}

	public override void AddFilter( Command filter )
	{
		Target.ApplyFilter(filter);
	}

	public override void RemoveFilter( Command filter )
	{
		Target.ReleaseFilter(filter);
	}

	public override void AddElement( RouteGroup group )
	{
		// The group argument is not forwarded, so BeginGroup and EndGroup pair up only by the
		// order of the calls.
		Target.BeginGroup();
	}

	public override void RemoveElement( RouteGroup group )
	{
		Target.EndGroup();
	}

	public override void AddListener( DynamicArray<object> rows )
	{
		Target.Preferences.AppendRows(rows);
	}

	public override object SetMember( string name , int key , object value , bool flag )
	{
		switch (key)
		{
		case 1659562597:
			// The cast throws if the value is of another type, and on success the same value is
			// returned.
			Context = (ComponentState)value;
			return value;
		case 1822918405:
			Target = (PagerRenderer)value;
			return value;
		default:
			return base.SetMember(name, key, value, flag);
		}
	}

	public override object GetFlags( string name , int key , bool flag1 , bool flag2 , bool flag3 )
	{
		switch (key)
		{
		// Each of these keys yields a new binding to this instance that carries the same key and a
		// name from StringDecoder2.
		case 431130002:
			return new TargetMethodBinding(this, StringDecoder2.GetString(1579394394), 431130002);
		case 424326544:
			return new TargetMethodBinding(this, StringDecoder2.GetString(1579394356), 424326544);
		case 494762328:
			return new TargetMethodBinding(this, StringDecoder2.GetString(1579440742), 494762328);
		case 66726730:
			return new TargetMethodBinding(this, StringDecoder2.GetString(1579394556), 66726730);
		case 643957535:
			return new TargetMethodBinding(this, StringDecoder2.GetString(1579440754), 643957535);
		case 913112196:
			return new TargetMethodBinding(this, StringDecoder2.GetString(1579441078), 913112196);
		case 700686408:
			return new TargetMethodBinding(this, StringDecoder2.GetString(1579440800), 700686408);
		case 2090445131:
			return new TargetMethodBinding(this, StringDecoder2.GetString(1579440735), 2090445131);
		case 864405661:
			return new TargetMethodBinding(this, StringDecoder2.GetString(1579440672), 864405661);
		case 1504697027:
			return new TargetMethodBinding(this, StringDecoder2.GetString(1579440782), 1504697027);
		case 1398426177:
			return new TargetMethodBinding(this, StringDecoder2.GetString(1579440791), 1398426177);
		case 533615005:
			return new TargetMethodBinding(this, StringDecoder2.GetString(1579394457), 533615005);
		// These two keys match the ones in SetMember and read the fields back.
		case 1659562597:
			return Context;
		case 1822918405:
			return Target;
		default:
			return base.GetFlags(name, key, flag1, flag2, flag3);
		}
	}

	public override void SetHandler( DynamicArray<string> names )
	{
		// Both names are appended before the base class handles the list.
		names.Add(StringDecoder2.GetString(1579394090));
		names.Add(StringDecoder2.GetString(1580726502));
		base.SetHandler(names);
	}
}
