using Aspose.Diagram;


/// <summary>
/// Reads and writes the Rule element of a document.
/// </summary>
internal sealed class RuleSerializer : DocumentProcessorBase
{

	#region Fields

	private Rule rule;

	#endregion


	#region Constructor

	/// <summary>
	/// Constructor.
	/// </summary>
	/// <param name="rule">Rule to read or write</param>
	/// <param name="document">Owning document</param>
	public RuleSerializer( Rule rule, DisposableBase2 document )
		: base( rule.GetParent(), document )
	{
		this.rule = rule;
	}

	#endregion


	#region Methods

	/// <summary>
	/// Registers the handlers for the child elements.
	/// </summary>
	protected override void OnInitialize()
	{
		// Each child element gets two handlers, registered under the same element name that
		// OnFinish matches, so the filter and test names here and there must stay the same.
		HandlerRegistry filterRegistry = this.GetProperties();
		string filterName = StringTable.GetString2( -231390670 );
		MethodInvoker[] filterHandlers = new MethodInvoker[2];
		filterHandlers[0] = new MethodInvoker( this, StringTable.GetString2( -231289095 ) );
		filterHandlers[1] = new MethodInvoker( this, StringTable.GetString2( -231289146 ) );
		filterRegistry.Register( filterName, filterHandlers );

		HandlerRegistry testRegistry = this.GetProperties();
		string testName = StringTable.GetString2( -231289133 );
		MethodInvoker[] testHandlers = new MethodInvoker[2];
		testHandlers[0] = new MethodInvoker( this, StringTable.GetString2( -231289182 ) );
		testHandlers[1] = new MethodInvoker( this, StringTable.GetString2( -231289203 ) );
		testRegistry.Register( testName, testHandlers );
	}


	/// <summary>
	/// Reads the child elements of the rule.
	/// </summary>
	protected override void OnFinish()
	{
		TokenReader reader = new TokenReader();
		// Loops until the sheet reports the end of the rule element; child elements with other
		// names are read past and ignored.
		while( this.GetSheet().Read( reader, StringTable.GetString2( -231390674 ) ) )
		{
			string name = reader.GetName();
			// A token without a name carries no element to dispatch, so it is skipped rather than
			// compared.
			if( name == null )
			{
				continue;
			}

			if( name == StringTable.GetString2( -231390670 ) )
			{
				this.ReadFilter();
			}
			else if( name == StringTable.GetString2( -231289133 ) )
			{
				this.ReadTest();
			}
		}
	}


	/// <summary>
	/// Writes the child elements of the rule.
	/// </summary>
	protected override void WriteFooter()
	{
		this.WriteFilter( StringTable.GetString2( -231390670 ) );
		this.WriteTest( StringTable.GetString2( -231289133 ) );
	}


	/// <summary>
	/// Reads the attributes of the rule.
	/// </summary>
	protected override void OnLoad()
	{
		// Each read passes the current value as a fallback, so an attribute missing from the input
		// leaves the rule's existing value in place.
		this.rule.ID = this.GetSheet().Read( StringTable.GetString2( -231419230 ), this.rule.ID );
		this.rule.NameU = this.GetSheet().Read( StringTable.GetString2( -231419218 ), this.rule.NameU );
		this.rule.Category = this.GetSheet().Read( StringTable.GetString2( -231440195 ), this.rule.Category );
		this.rule.Description = this.GetSheet().Read( StringTable.GetString2( -231412947 ), this.rule.Description );
		// The target goes through int both here and on write, so an int that matches no named
		// target value is still kept as it is.
		this.rule.RuleTarget = (VisRuleTargetsValue)this.GetSheet().Read( StringTable.GetString2( -231390687 ), (int)this.rule.RuleTarget );
		this.rule.Ignored = this.GetSheet().Read( StringTable.GetString2( -231372740 ), this.rule.Ignored );
	}


	/// <summary>
	/// Writes the rule element with its attributes and child elements.
	/// </summary>
	public override void Validate()
	{
		// A subset context writes nothing, not even the element start, so neither attributes nor
		// children are written for it.
		if( !this.GetContext().IsSubset() )
		{
			this.GetList().WriteStart( this.GetContext().GetElementName(), WriteMode.Element );
			// Attributes must be written before any child element, so the header has to come
			// before the footer.
			this.WriteHeader();
			this.WriteFooter();
			this.GetList().Write();
		}
	}


	/// <summary>
	/// Writes the attributes of the rule.
	/// </summary>
	protected override void WriteHeader()
	{
		this.GetList().Write( StringTable.GetString2( -231419230 ), this.rule.ID );
		this.GetList().Write( StringTable.GetString2( -231419218 ), this.rule.NameU );
		this.GetList().Write( StringTable.GetString2( -231440195 ), this.rule.Category );
		this.GetList().Write( StringTable.GetString2( -231412947 ), this.rule.Description );
		this.GetList().Write( StringTable.GetString2( -231390687 ), (int)this.rule.RuleTarget );
		this.GetList().Write( StringTable.GetString2( -231372740 ), this.rule.Ignored );
	}


	/// <summary>
	/// Reads the RuleFilter element.
	/// </summary>
	public void ReadFilter()
	{
		this.rule.RuleFilter.Formula = this.GetSheet().Read( StringTable.GetString2( -231390717 ), this.rule.RuleFilter.Formula );
		// The formula is read from an attribute first and the value from the element content after
		// it.
		this.rule.RuleFilter.Value = this.GetSheet().ReadValue();
	}


	/// <summary>
	/// Reads the RuleTest element.
	/// </summary>
	public void ReadTest()
	{
		this.rule.RuleTest.Formula = this.GetSheet().Read( StringTable.GetString2( -231390717 ), this.rule.RuleTest.Formula );
		this.rule.RuleTest.Value = this.GetSheet().ReadValue();
	}


	/// <summary>
	/// Writes the RuleFilter element when it has a value.
	/// </summary>
	/// <param name="name">Element name</param>
	public void WriteFilter( string name )
	{
		// A filter with an empty value is skipped on write, so a filter that has only a formula is
		// lost when the document is saved and read again.
		if( this.rule.RuleFilter.Value != string.Empty )
		{
			this.GetList().WriteStart( name, WriteMode.Element );
			this.GetList().Write( StringTable.GetString2( -231390717 ), this.rule.RuleFilter.Formula );
			this.GetList().Write( this.rule.RuleFilter.Value );
			this.GetList().Write();
		}
	}


	/// <summary>
	/// Writes the RuleTest element when it has a value.
	/// </summary>
	/// <param name="name">Element name</param>
	public void WriteTest( string name )
	{
		// A test with an empty value is never written, just like the filter, so a formula without
		// a value does not survive a round trip.
		if( this.rule.RuleTest.Value != string.Empty )
		{
			this.GetList().WriteStart( name, WriteMode.Element );
			this.GetList().Write( StringTable.GetString2( -231390717 ), this.rule.RuleTest.Formula );
			this.GetList().Write( this.rule.RuleTest.Value );
			this.GetList().Write();
		}
	}

	#endregion

}
