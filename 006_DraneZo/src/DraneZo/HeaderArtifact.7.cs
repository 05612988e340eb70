/*
 * Header-subtype pagination artifact aligned to the top; it copies as a fresh header and adds any
 * property list it has to a form's canvas.
 */
namespace DraneZo
{
	public class HeaderArtifact : Artifact
	{
		public HeaderArtifact()
			: base(ArtifactType.Pagination, ArtifactSubtype.Header)
		{
			verticalAlignment = VerticalAlignment.Top;
		}

		internal override Artifact CreateArtifact()
		{
			return new HeaderArtifact();
		}

		internal override void ApplyToForm(XForm form)
		{
			if (GetPropertyList() != null)
			{
				form.FormObject.GetCanvas().Add(StringTable.GetString(-293442228), GetPropertyList());
			}
		}
	}
}
