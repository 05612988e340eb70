/*
 * An external connection whose class type is always ExternalConnectionClassType.Unkown. Its
 * constructor only passes the owning collection to the base.
 */
using Aspose.Cells.ExternalConnections;

internal sealed class UnknownExternalConnection : ExternalConnection {
	public override ExternalConnectionClassType ClassType {
		get
		{
			return ExternalConnectionClassType.Unkown;
		}
	}

	internal UnknownExternalConnection(ExternalConnectionCollection collection)
		: base(collection)
	{
	}
}
