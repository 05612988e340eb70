/*
 * Moves one connection row between markup and its object. The row's IX, Name, NameU, ID and Del
 * properties are read and written as attributes. Its six cells X, Y, A, B, C and D are each handed
 * to ProcessCell. When reading, each child element is matched by name to a cell. When registering,
 * each cell is listed under the same name key.
 */
using Aspose.Diagram;

/// <summary>
/// Reads and writes a connection row with its X, Y, A, B, C and D cells
/// </summary>
internal sealed class ConnectionReader : ElementBase {
	/// <summary>
	/// The single row every method works on, set once in the constructor.
	/// </summary>
	private ConnectionABCD connection;

	/// <summary>
	/// The base receives the row's parent element rather than the row itself, along with the
	/// options.
	/// </summary>
	public ConnectionReader(ConnectionABCD row, DisposableBase2 options) : base(row.GetParentElement(), options) {
		connection = row;
	}

	/// <summary>
	/// Reads child tokens while ReadChild returns true. Each child name is compared with six
	/// string-table keys, and a match calls the parameterless method for that cell. Children with a
	/// null name or no match are skipped without error.
	/// </summary>
	protected override void ReadElements() {
		TokenReader token = new TokenReader();
		while (GetReader().ReadChild(token, StringTable.GetString2(-231413352))) {
			string name = token.GetName();
			if (name == null)
				continue;
			if (name == StringTable.GetString2(-231420291))
				WriteX();
			else if (name == StringTable.GetString2(-231420323))
				WriteY();
			else if (name == StringTable.GetString2(-231420797))
				WriteA();
			else if (name == StringTable.GetString2(-231412290))
				WriteB();
			else if (name == StringTable.GetString2(-231422198))
				WriteC();
			else if (name == StringTable.GetString2(-231421462))
				WriteD();
		}
	}

	/// <summary>
	/// Uses the same six keys as ReadElements, so a cell added or renamed here must be changed
	/// there too.
	/// </summary>
	protected override void RegisterElements() {
		WriteX(StringTable.GetString2(-231420291));
		WriteY(StringTable.GetString2(-231420323));
		WriteA(StringTable.GetString2(-231420797));
		WriteB(StringTable.GetString2(-231412290));
		WriteC(StringTable.GetString2(-231422198));
		WriteD(StringTable.GetString2(-231421462));
	}

	protected override void ReadAttributes() {
		// The attribute keys and their order match WriteAttributes below. Keep both lists in step
		// when adding a property.
		connection.IX = GetReader().ReadAttribute(StringTable.GetString2(-231419198), connection.IX);
		connection.Name = GetReader().ReadAttribute(StringTable.GetString2(-231419173), connection.Name);
		connection.NameU = GetReader().ReadAttribute(StringTable.GetString2(-231419218), connection.NameU);
		connection.ID = GetReader().ReadAttribute(StringTable.GetString2(-231419230), connection.ID);
		connection.Del = GetReader().ReadAttribute(StringTable.GetString2(-231419205), connection.Del);
	}

	protected override void WriteAttributes() {
		GetWriter().WriteAttribute(StringTable.GetString2(-231419198), connection.IX);
		GetWriter().WriteAttribute(StringTable.GetString2(-231419173), connection.Name);
		GetWriter().WriteAttribute(StringTable.GetString2(-231419218), connection.NameU);
		GetWriter().WriteAttribute(StringTable.GetString2(-231419230), connection.ID);
		GetWriter().WriteAttribute(StringTable.GetString2(-231419205), connection.Del);
	}

	/// <summary>
	/// The parameterless methods are called from ReadElements. The overloads that take a name are
	/// called from RegisterElements.
	/// </summary>
	public void WriteX() {
		this.ProcessCell(connection.X);
	}

	public void WriteY() {
		this.ProcessCell(connection.Y);
	}

	public void WriteA() {
		this.ProcessCell(connection.A);
	}

	public void WriteB() {
		this.ProcessCell(connection.B);
	}

	public void WriteC() {
		this.ProcessCell(connection.C);
	}

	public void WriteD() {
		this.ProcessCell(connection.D);
	}

	public void WriteX(string name) {
		this.ProcessCell(name, connection.X);
	}

	public void WriteY(string name) {
		this.ProcessCell(name, connection.Y);
	}

	public void WriteA(string name) {
		this.ProcessCell(name, connection.A);
	}

	public void WriteB(string name) {
		this.ProcessCell(name, connection.B);
	}

	public void WriteC(string name) {
		this.ProcessCell(name, connection.C);
	}

	public void WriteD(string name) {
		this.ProcessCell(name, connection.D);
	}
}
