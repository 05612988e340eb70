/*
 * Holds the two endpoints of a connector rule: the shape ID and Connection for the start shape and
 * for the end shape. Outside the assembly they can only be read; inside it they are filled by the
 * four-argument constructor or the setters. Both IDs start at long.MinValue, which is what a rule
 * built with the parameterless constructor reports until SetStartShapeId or SetEndShapeId runs.
 */
using System.Diagnostics;
using Aspose.Diagram;

namespace Aspose.Diagram
{
	public class ConnectorRule
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private Connection startShapeConnection;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private Connection endShapeConnection;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private long startShapeId = long.MinValue;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private long endShapeId = long.MinValue;

		internal ConnectorRule()
		{
		}

		/// <summary>
		/// Arguments come in start-then-end order: start ID, start connection, end ID, end
		/// connection.
		/// </summary>
		internal ConnectorRule(long @long, Connection connection, long long2, Connection connection2)
		{
			startShapeId = @long;
			startShapeConnection = connection;
			endShapeId = long2;
			endShapeConnection = connection2;
		}

		public long StartShapeId
		{
			get
			{
				return startShapeId;
			}
		}

		internal void SetStartShapeId(long @long)
		{
			startShapeId = @long;
		}

		public Connection StartShapeConnection
		{
			get
			{
				return startShapeConnection;
			}
		}

		internal void SetStartShapeConnection(Connection connection)
		{
			startShapeConnection = connection;
		}

		public Connection EndShapeConnection
		{
			get
			{
				return endShapeConnection;
			}
		}

		internal void SetEndShapeConnection(Connection connection)
		{
			endShapeConnection = connection;
		}

		public long EndShapeId
		{
			get
			{
				return endShapeId;
			}
		}

		internal void SetEndShapeId(long @long)
		{
			endShapeId = @long;
		}
	}
}
