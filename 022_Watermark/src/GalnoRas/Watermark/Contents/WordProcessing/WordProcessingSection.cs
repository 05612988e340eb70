/*
 * Wraps one native document section for watermarking. The constructor enables a fresh layout
 * state, stores the native section and its owning content, builds the header/footer collection and
 * uses a clone of it as this part's container, then wraps the native page setup. Shapes are
 * gathered lazily. AddWatermark turns a watermark, its settings and its effects into work items
 * through WatermarkJobFactory, passing this section's layout state, and hands those items to the
 * processor.
 */
using GalnoRas.Watermark.Internal;
using GalnoRas.Watermark.Options.WordProcessing;

namespace GalnoRas.Watermark.Contents.WordProcessing {

	public class WordProcessingSection : ContentPart {

		/// <summary>
		/// Created enabled in the constructor and passed to each AddWatermark job built for this
		/// section, so those jobs share one layout state.
		/// </summary>
		private readonly LayoutState layoutState;

		private WordProcessingShapeCollection shapes;

		private WordProcessingPageSetup pageSetup;

		private WordProcessingHeaderFooterCollection headersFooters;

		private ZenbeMex.Section nativeSection;

		private WordProcessingContent content;

		internal WordProcessingSection(WordProcessingContent content, ContentContext2 context, ZenbeMex.Section section)
			: base(content, context) {
			LayoutState state = new LayoutState();
			state.SetEnabled(true);
			this.layoutState = state;
			// The native section is stored first because the page setup wrapper built below reads
			// its PageSetup.
			this.SetNativeSection(section);
			this.SetContent(content);
			this.SetHeadersFooters(new WordProcessingHeaderFooterCollection(this, context));
			// The header/footer collection must already exist here, since the container is a clone
			// of it.
			this.SetContainer((IPageList<ContentPart>)this.HeadersFooters.Clone());
			this.SetPageSetup(new WordProcessingPageSetup(this.GetNativeSection().PageSetup));
		}

		public WordProcessingPageSetup PageSetup => this.pageSetup;
		private void SetPageSetup(WordProcessingPageSetup s) => this.pageSetup = s;

		public WordProcessingHeaderFooterCollection HeadersFooters => this.headersFooters;
		private void SetHeadersFooters(WordProcessingHeaderFooterCollection s) => this.headersFooters = s;

		public WordProcessingShapeCollection Shapes {
			get {
				// Built on first access and then cached; the true flag searches all descendants of
				// the section, not only its direct children.
				if (this.shapes == null) {
					ZenbeMex.NodeCollection nodes = this.GetNativeSection().GetChildNodes(ZenbeMex.NodeType.Shape, true);
					this.shapes = new WordProcessingShapeCollection(nodes, this);
				}
				return this.shapes;
			}
		}

		internal ZenbeMex.Section GetNativeSection() => this.nativeSection;
		private void SetNativeSection(ZenbeMex.Section s) => this.nativeSection = s;

		internal override bool IsSearchable() => false;

		internal WordProcessingContent GetContent4() => this.content;
		private void SetContent(WordProcessingContent s) => this.content = s;

		internal AddWatermarkResult AddWatermark(Watermark watermark, WordProcessingShapeSettings settings, IWordProcessingWatermarkEffects effects) {
			WatermarkItemList items = WatermarkJobFactory.Create(watermark, settings, effects, this.layoutState, this.GetContent4());
			AddWatermarkResult result = this.GetProcessor().AddWatermark(this, watermark, items);
			return result;
		}

		internal int GetIndex() {
			// The result is the section's position among the document's direct children of any
			// node type, matched by reference.
			ZenbeMex.NodeCollection sections = ((ZenbeMex.Node)this.GetNativeSection()).Document.GetChildNodes(ZenbeMex.NodeType.Any, false);
			int index = sections.IndexOf(this.GetNativeSection());
			return index;
		}
	}
}
