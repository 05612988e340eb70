/*
 * Header artifact of pagination type whose constructor sets hesa to top alignment, and which
 * writes its hetk() value into an XForm's named value map.
 */
namespace DraneZo;

public class HeaderArtifact : Artifact
{
	public HeaderArtifact()
		: base(ArtifactType.Pagination, ArtifactSubtype.Header)
	{
		hesa = VerticalAlignment.Top;
	}

	internal override Artifact CreateInstance()
	{
		return new HeaderArtifact();
	}

	internal override void ApplyTo(XForm xform)
	{
		// A null hetk() leaves the XForm unchanged.
		if (hetk() == null)
		{
			return;
		}
		INamedValueMap valueMap = xform.hmso.__na9da9eac0c02df734c1add76();
		string text = MessageLookup.gddh(1580232102);
		valueMap.SetChild(text, (IStreamObject)hetk());
	}
}
