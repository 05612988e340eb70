/// <summary>
/// Reads and writes the cells and attributes of a hyperlink.
/// </summary>
internal sealed class HyperlinkSerializer : ElementBase
{
	
	private Aspose.Diagram.Hyperlink hyperlink;

	/// <summary>
	/// The hyperlink passed in is the object read into and written from by this serializer.
	/// </summary>
	public HyperlinkSerializer(Aspose.Diagram.Hyperlink hl, DisposableBase2 pc) : base(hl.aebc(), pc)
	{
		this.hyperlink = hl;
	}
	
	/// <summary>
	/// Deserializes the data of this hyperlink.
	/// </summary>
	protected override void ReadElements()
	{
		TokenReader reader = new TokenReader();
		
		// Reading goes on until the reader leaves the element named by this string; each named
		// cell is routed to its reader.
		while (this.abap().eyo(reader, StringTable.GetString2(-231413240)))
		{
			string strN;

			// A null name means a token that is not a named cell, and it is skipped.
			if ((strN = reader.ooh()) != null)
			{
				if (strN == StringTable.GetString2(-231412947)) // Description
					this.WriteDescription();
				else if (strN == StringTable.GetString2(-231417286)) // Address
					this.WriteAddress();
				else if (strN == StringTable.GetString2(-231412929)) // SubAddress
					this.WriteSubAddress();
				else if (strN == StringTable.GetString2(-231412984)) // ExtraInfo
					this.WriteExtraInfo();
				else if (strN == StringTable.GetString2(-231412968)) // Frame
					this.WriteFrame();
				else if (strN == StringTable.GetString2(-231412756)) // NewWindow
					this.WriteNewWindow();
				else if (strN == StringTable.GetString2(-231412740)) // Default
					this.WriteDefault();
				else if (strN == StringTable.GetString2(-231418906)) // Invisible
					this.WriteInvisible();
				else if (strN == StringTable.GetString2(-231419386)) // SortKey
					this.WriteSortKey();
			}
		}
	}

	/// <summary>
	/// Serializes the data of this hyperlink.
	/// </summary>
	protected override void WriteElements()
	{
		// Cells are written in a fixed order that matches the names handled while reading.
		this.WriteDescription(StringTable.GetString2(-231412947)); // Description
		this.WriteAddress(StringTable.GetString2(-231417286)); // Address
		this.WriteSubAddress(StringTable.GetString2(-231412929)); // SubAddress
		this.WriteExtraInfo(StringTable.GetString2(-231412984)); // ExtraInfo
		this.WriteFrame(StringTable.GetString2(-231412968)); // Frame
		this.WriteNewWindow(StringTable.GetString2(-231412756)); // NewWindow
		this.WriteDefault(StringTable.GetString2(-231412740)); // Default
		this.WriteInvisible(StringTable.GetString2(-231418906)); // Invisible
		this.WriteSortKey(StringTable.GetString2(-231419386)); // SortKey
	}

	/// <summary>
	/// Reads the attributes of this hyperlink.
	/// </summary>
	protected override void LoadAttributes()
	{
		// Each attribute keeps its current value when it is missing from the input.
		this.hyperlink.Del = this.abap().eyo(StringTable.GetString2(-231419205), this.hyperlink.Del); // Del
		this.hyperlink.Name = this.abap().eyo(StringTable.GetString2(-231419173), this.hyperlink.Name); // Name
		this.hyperlink.NameU = this.abap().eyo(StringTable.GetString2(-231419218), this.hyperlink.NameU); // NameU
		this.hyperlink.ID = this.abap().eyo(StringTable.GetString2(-231419230), this.hyperlink.ID); // ID
	}
	
	/// <summary>
	/// Serializes the attributes of this hyperlink.
	/// </summary>
	protected override void SaveAttributes()
	{
		this.abaq().snw(StringTable.GetString2(-231419205), this.hyperlink.Del); // Del
		this.abaq().snw(StringTable.GetString2(-231419173), this.hyperlink.Name); // Name
		this.abaq().snw(StringTable.GetString2(-231419218), this.hyperlink.NameU); // NameU
		this.abaq().snw(StringTable.GetString2(-231419230), this.hyperlink.ID); // ID
	}
	
	/// <summary>
	/// Reads Description cell.
	/// </summary>
	public void WriteDescription()
	{
		// The methods without a name argument read a cell into the hyperlink; those with a name
		// write it.
		this.fuq(this.hyperlink.Description);
	}
	
	/// <summary>
	/// Reads Address cell.
	/// </summary>
	public void WriteAddress()
	{
		this.fuq(this.hyperlink.Address);
	}

	/// <summary>
	/// Reads SubAddress cell.
	/// </summary>
	public void WriteSubAddress()
	{
		this.fuq(this.hyperlink.SubAddress);
	}
	
	/// <summary>
	/// Reads ExtraInfo cell.
	/// </summary>
	public void WriteExtraInfo()
	{
		this.fuq(this.hyperlink.ExtraInfo);
	}

	/// <summary>
	/// Reads Frame cell.
	/// </summary>
	public void WriteFrame()
	{
		this.fuq(this.hyperlink.Frame);
	}

	/// <summary>
	/// Reads NewWindow cell.
	/// </summary>
	public void WriteNewWindow()
	{
		this.fuq(this.hyperlink.NewWindow);
	}

	/// <summary>
	/// Reads Default cell.
	/// </summary>
	public void WriteDefault()
	{
		this.fuq(this.hyperlink.Default);
	}

	/// <summary>
	/// Reads Invisible cell.
	/// </summary>
	public void WriteInvisible()
	{
		this.fuq(this.hyperlink.Invisible);
	}
	
	/// <summary>
	/// Reads SortKey cell.
	/// </summary>
	public void WriteSortKey()
	{
		this.fuq(this.hyperlink.SortKey);
	}

	/// <summary>
	/// Writes Description cell.
	/// </summary>
	public void WriteDescription(string strN)
	{
		this.fuq(strN, this.hyperlink.Description);
	}

	/// <summary>
	/// Writes Address cell.
	/// </summary>
	public void WriteAddress(string strN)
	{
		this.fuq(strN, this.hyperlink.Address);
	}
	
	/// <summary>
	/// Writes SubAddress cell.
	/// </summary>
	public void WriteSubAddress(string strN)
	{
		this.fuq(strN, this.hyperlink.SubAddress);
	}
	
	/// <summary>
	/// Writes ExtraInfo cell.
	/// </summary>
	public void WriteExtraInfo(string strN)
	{
		this.fuq(strN, this.hyperlink.ExtraInfo);
	}
	
	/// <summary>
	/// Writes Frame cell.
	/// </summary>
	public void WriteFrame(string strN)
	{
		this.fuq(strN, this.hyperlink.Frame);
	}
	
	/// <summary>
	/// Writes NewWindow cell.
	/// </summary>
	public void WriteNewWindow(string strN)
	{
		this.fuq(strN, this.hyperlink.NewWindow);
	}
	
	/// <summary>
	/// Writes Default cell.
	/// </summary>
	public void WriteDefault(string strN)
	{
		this.fuq(strN, this.hyperlink.Default);
	}
	
	/// <summary>
	/// Writes Invisible cell.
	/// </summary>
	public void WriteInvisible(string strN)
	{
		this.fuq(strN, this.hyperlink.Invisible);
	}
	
	/// <summary>
	/// Writes SortKey cell.
	/// </summary>
	public void WriteSortKey(string strN)
	{
		this.fuq(strN, this.hyperlink.SortKey);
	}
}
