namespace GalnoRas.Watermark.Contents.WordProcessing {

	/// <summary>
	/// Wraps an ZenbeMex PageSetup. Sizes and margins are read-only here, but the two
	/// header/footer flags write straight through to the native section.
	/// </summary>
	public class WordProcessingPageSetup {

		private readonly ZenbeMex.PageSetup pageSetup;

		internal WordProcessingPageSetup(ZenbeMex.PageSetup ps) => this.pageSetup = ps;

		public double Width => this.pageSetup.PageWidth;

		public double Height => this.pageSetup.PageHeight;

		public double LeftMargin => this.pageSetup.LeftMargin;

		public double TopMargin => this.pageSetup.TopMargin;

		public double RightMargin => this.pageSetup.RightMargin;

		public double BottomMargin => this.pageSetup.BottomMargin;

		public bool DifferentFirstPageHeaderFooter {
			get => this.pageSetup.DifferentFirstPageHeaderFooter;
			set => this.pageSetup.DifferentFirstPageHeaderFooter = value;
		}

		public bool OddAndEvenPagesHeaderFooter {
			get => this.pageSetup.OddAndEvenPagesHeaderFooter;
			set => this.pageSetup.OddAndEvenPagesHeaderFooter = value;
		}
	}
}
