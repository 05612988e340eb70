using System;
using System.IO;

/// <summary>
/// Link-reference record: a 16-byte class ID followed by a body whose type that ID decides.
/// </summary>
internal sealed class SerializedObject : BinaryRecord
{
	private Guid classId;

	private BinaryRecord body;

	private Guid antiMonikerClassId = new Guid(772u, 0, 0, 192, 0, 0, 0, 0, 0, 0, 70);

	private static readonly Guid urlMonikerClassId = new Guid(2045430240u, 47865, 4558, 140, 130, 0, 170, 0, 75, 169, 11);

	private static readonly Guid fileMonikerClassId = new Guid(771, 0, 0, 192, 0, 0, 0, 0, 0, 0, 70);

	private static readonly Guid compositeMonikerClassId = new Guid(777, 0, 0, 192, 0, 0, 0, 0, 0, 0, 70);

	private static readonly Guid itemMonikerClassId = new Guid(773, 0, 0, 192, 0, 0, 0, 0, 0, 0, 70);

	public SerializedObject()
	{
	}

	internal BinaryRecord GetBody()
	{
		return body;
	}

	internal void SetBody(BinaryRecord value)
	{
		body = value;
	}

	/// <summary>
	/// Builds a URL-moniker record that carries the given name and mapper ID.
	/// </summary>
	internal static SerializedObject Create(string name, uint mapperId)
	{
		SerializedObject obj = new SerializedObject
		{
			classId = urlMonikerClassId
		};
		RecordBuilder builder = new RecordBuilder();
		builder.gacd(name);
		builder.gacb(mapperId);
		obj.body = builder;
		return obj;
	}

	protected override void ReadFields(BinaryReader reader)
	{
		// The class ID comes first because it picks the body type that parses the remaining bytes.
		classId = new Guid(reader.ReadBytes(16));
		if (classId.Equals(urlMonikerClassId))
		{
			// Only the URL moniker gets a body type. The other listed monikers throw
			// NotSupportedException.
			SetBody(new RecordBuilder());
		}
		else if (classId.Equals(fileMonikerClassId))
		{
			throw new NotSupportedException();
		}
		else if (classId.Equals(compositeMonikerClassId))
		{
			throw new NotSupportedException();
		}
		else if (classId.Equals(itemMonikerClassId))
		{
			throw new NotSupportedException();
		}
		else if (classId.Equals(antiMonikerClassId))
		{
			throw new NotSupportedException();
		}
		GetBody().__n1bca6589d878b555480660a1(reader);
	}

	protected override void WriteFields(BinaryWriter writer)
	{
		// Same order ReadFields expects: the 16 class-ID bytes, then the body.
		writer.Write(classId.ToByteArray());
		GetBody().__n317a1c85352d40f8955b5cc9(writer);
	}
}
