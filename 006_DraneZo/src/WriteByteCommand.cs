/*
 * A handler that writes one byte: Apply takes an int and a stream from the context and writes the
 * low 8 bits of the int.
 */
using System;
using System.IO;

[Serializable]
internal sealed class WriteByteCommand : ChangeHandlerBase
{
	private bool typesInitialized;

	public WriteByteCommand()
	{
		// typesInitialized is an instance field and always false in a new object, so every
		// construction sets the operand types.
		if (!typesInitialized)
		{
			InitializeTypes();
			typesInitialized = true;
		}
	}

	public override string GetTypeName()
	{
		return StringTable2.ezih(936405766);
	}

	private void InitializeTypes()
	{
		exqv = new Type[]
		{
			typeof(StreamBase),
			typeof(IntValue)
		};
	}

	public override bool Apply(RenderContext2 context)
	{
		IntValue value = context.__ne9b7f61d372a9c9d0ce9139a();
		StreamBase stream = context.__n874a9f747999318ed7872426();
		try
		{
			// Masking with 255 keeps the low byte, so 0x1234 writes 0x34.
			stream.__necf00f7f8af03b38a436b295(value.__nb2ad29ba93a5c32eaf47706f() & 255, context.__n029af10f57702cb35392ae5f());
		}
		catch (IOException)
		{
			// An IOException is passed to FontSource2.crsz as a new IoError, and the method still
			// returns true.
			RenderContext2 target = context;
			IoError error = new IoError();
			FontSource2.crsz(target, error);
		}
		return true;
	}
}
