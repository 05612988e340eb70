/*
 * Defines a top-aligned header pagination artifact. Its form hook stores hcdd() in the form's
 * owner dictionary only when that value is not null.
 */
namespace DraneZo;

public class HeaderArtifact : Artifact
{
	internal override Artifact CreateNew()
	{
		return new HeaderArtifact();
	}

	internal override void __n8a0771b40467deed2132fab0(XForm form)
	{
		if (hcdd() != null)
		{
			form.hkdm.GetOwner2().Put(StringTable.bcuv(516312358), (IDocumentNode)hcdd());
		}
	}

	public HeaderArtifact()
		: base(ArtifactType.Pagination, ArtifactSubtype.Header)
	{
		hcbt = VerticalAlignment.Top;
	}
}
