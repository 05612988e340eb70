/*
 * Handles attribute code 105. ProcessElement casts the context to IBitmapReader, calls its setter
 * with true, and installs a new handler on the reader's pixels.
 */
using System.Runtime.CompilerServices;

internal sealed class NodeProcessor : AttributeBase
{
	public override void ProcessElement(IWriterContext context)
	{
		IBitmapReader reader = (IBitmapReader)context;
		reader.__n5ab13318638fdd0d6af2cdac(true);
		// mtn readers get a vdi on clq pixels; any other reader's pixels must cast to lhm, or the
		// cast throws InvalidCastException.
		if (reader is mtn)
		{
			clq target = (clq)reader.GetPixels();
			target.__n8d722881293a6647f73f812e(new vdi());
			return;
		}
		lhm other = (lhm)reader.GetPixels();
		other.__n8d722881293a6647f73f812e(new abea());
	}

	[SpecialName]
	public override string GetName()
	{
		return AttributeBase.eoii(105);
	}

	/// <summary>
	/// Uses the same code 105 that GetName looks up.
	/// </summary>
	public override void Configure(AttributeWriter2 writer)
	{
		writer.gnhs(105);
	}

	protected internal override void OnInitialize(Attribute2 attribute)
	{
	}
}
