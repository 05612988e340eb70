/*
 * Reads a connection point's X and Y cells from a byte record. When reading ends, it resolves
 * their unit formulas against the matching connection on the master shape.
 */
using Aspose.Diagram;

using System.Xml.XPath;

internal class ConnectionLoaderBase : FormulaRecordReader
{
	private Connection connection;

	private byte[] data;

	public ConnectionLoaderBase(DocumentContext2 context, Connection connection, byte[] data, LocalizedNameCollection names)
		: base(context, data, connection.adbb(), 20, names)
	{
		this.connection = connection;
		this.data = data;
	}

	protected override void OnEndRead()
	{
		// The byte at offset 19 of the record is passed to the unit resolution of both X and Y.
		int num = this.data[19];
		Connection master = this.GetMasterConnection();
		this.ResolveUnitFormula(this.connection.X.Ufe, (master != null) ? master.X.Ufe : null, 0, num, 1);
		this.ResolveUnitFormula(this.connection.Y.Ufe, (master != null) ? master.Y.Ufe : null, 1, num, 2);
	}

	protected Connection GetConnection()
	{
		return this.connection;
	}

	protected virtual Connection GetMasterConnection()
	{
		// The master match is the master shape's connection with the same IX. It is null when
		// there is no master shape or the master shape has no connections.
		Connection result = (this.GetMasterShape() == null || this.GetMasterShape().Connections == null) ? null : this.GetMasterShape().Connections.adbz(this.connection.IX);
		return result;
	}

	protected override void __n7fb7938691605ba2e77dbec2()
	{
		// Subclasses add cells through WriteExtraCells, which runs before the X and Y cells are
		// read.
		this.WriteExtraCells();
		this.ReadXCells();
		this.ReadYCells();
	}

	protected virtual void WriteExtraCells()
	{
	}

	private void ReadXCells()
	{
		// X reads its formula with index 0 and its value with index 1; Y uses 9 and 10.
		this.ReadValue(this.GetConnection().X.Ufe, 0);
		this.ReadValue(this.GetConnection().X, 1);
	}

	private void ReadYCells()
	{
		this.ReadValue(this.GetConnection().Y.Ufe, 9);
		this.ReadValue(this.GetConnection().Y, 10);
	}
}
