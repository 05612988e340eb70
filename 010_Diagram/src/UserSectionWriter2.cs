/// <summary>
/// Reads the cells of a User row.
/// </summary>
internal sealed class UserSectionWriter2 : FormulaRecordReader
{
	#region field UserSectionWriter2.User

	/// <summary>
	/// The User row being filled. ParseEntryName sets its ID, and OnEndRead uses that ID to find
	/// the master's row.
	/// </summary>
	private Aspose.Diagram.User user;

	#endregion

	#region field UserSectionWriter2.cacheBytes

	private byte[] cacheBytes;

	#endregion

	#region field UserSectionWriter2.segment

	private BlockSegment segment;

	#endregion

	#region field UserSectionWriter2.context

	private DocumentContext2 context;

	#endregion

	#region field UserSectionWriter2.names

	private LocalizedNameCollection names;

	#endregion

	#region field UserSectionWriter2.styles

	private StyleCollection2 styles;

	#endregion

	#region constructor UserSectionWriter2.UserSectionWriter2

	public UserSectionWriter2(DocumentContext2 context, Aspose.Diagram.User user, BlockSegment segment, 
		LocalizedNameCollection names, StyleCollection2 styles):
		base(context, segment.GetData(), user.CalculatePackageSize(), 
		15, names)
	{
		this.user = user;
		this.segment = segment;
		this.cacheBytes = segment.GetData();
		this.context = context;
		this.names = names;
		this.styles = styles;
	}

	#endregion

	#region method UserSectionWriter2.OnEndRead

	protected override void OnEndRead()
	{
		// The mask byte is at index 14, so a buffer of 14 bytes or fewer has nothing to resolve.
		if(cacheBytes.Length <= 14)
		{
			return;
		}

		int exist = cacheBytes[14];

		// The master's User row is matched by the ID that ParseEntryName set, so ParseSection must
		// run first. The row is null when there is no master shape or the master has no Users.
		Aspose.Diagram.User userData = 
			this.GetMasterShape() == null || this.GetMasterShape().Users == null ? null : this.GetMasterShape().Users.GetUser(user.ID);

		// The value formula is resolved against the master with bit 1 of the mask. The prompt is
		// resolved by reference alone, without the master.
		this.ResolveUnitFormula(user.Value.Ufev,
			userData == null ? null : userData.Value.Ufev,
			0,
			exist,
			1);

		this.ResolveUnitReference(user.Prompt.Ufev,
			1);
	}

	#endregion

	#region method UserSectionWriter2.ParseSection

	protected override void ParseSection()
	{
		this.ParseEntryName();
		this.ParseAttribute();
		this.ParsePrompt();
	}

	#region method UserSectionWriter2.ParseEntryName

	private void ParseEntryName()
	{
		user.ID = this.segment.GetHeader().GetId();

		// Name and NameU come from the style entry with the same ID. When no entry is found, they
		// keep their current values.
		EntryData entry = this.styles.FindById(this.segment.GetHeader().GetId());

		if(entry != null )
		{
			user.Name = entry.GetName();
			user.NameU = entry.GetValue();
		}
	}

	private void ParseAttribute()
	{
		// The value cell is parsed by a separate UnitValueRecord over the same cached bytes and
		// names, which writes into user.Value.
		UnitValueRecord record = new UnitValueRecord(
			this.context, user.Value, user.CalculatePackageSize(), this.cacheBytes, this.names, 1, 0, 15);

		record.ProcessMode(ExecutionMode.Default);
	}

	private void ParsePrompt()
	{
		this.ReadValue(user.Prompt,
			9, 
			1);
	}

	#endregion

	#endregion

}//class UserSectionWriter2
