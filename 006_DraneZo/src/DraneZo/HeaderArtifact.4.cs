namespace DraneZo
{
	/// <summary>
	/// The class represents the pdf artifact with header subtype.
	/// </summary>
	/// <example>
	/// The example below illustrated how we can create HeaderArtifact and configure vertical aligment, artifact position, height and width:
	/// 
	/// <code>
	/// Document pdfDocument = new Document();
	/// Page page = pdfDocument.Pages.Add();
	/// var headerArtifact = new HeaderArtifact();
	/// headerArtifact.VerticalAlignment = VerticalAlignment.Top;
	/// headerArtifact.Top = 200;
	/// headerArtifact.Left = 200;
	/// headerArtifact.Height = 100;
	/// headerArtifact.Width = 100;
	/// page.Artifacts.Add(headerArtifact);
	///            
	/// pdfDocument.Save("result.pdf");
	/// </code>
	/// </example>
	public class HeaderArtifact : Artifact
	{
		/// <summary>
		/// Constructs an empty <see cref="HeaderArtifact">HeaderArtifact</see> instance.
		/// </summary>
		public HeaderArtifact()
			: base(Artifact.ArtifactType.Pagination, Artifact.ArtifactSubtype.Header)
		{
			// This runs after the base constructor, so headers start top-aligned whatever the base
			// assigned.
			hcnc = VerticalAlignment.Top;
		}

		internal override Artifact CreateInstance()
		{
			return new HeaderArtifact();
		}

		/// <summary>
		/// The form gets the entry only when hcom() returns non-null. Otherwise the form is left
		/// unchanged.
		/// </summary>
		internal override void AddToForm(XForm xForm)
		{
			if (this.hcom() != null)
			{
				xForm.hkov.__n1fc074184ec6d0c8d1fa7a2c().__nabad2fa1935a3e2ac036b24b(
					StringTable3.fnyf(-1479703638), (INode2)this.hcom());
			}
		}
	}
}
