/*
 * Exposes each text run inside a shape as one fragment, in document order, so the fragment list
 * and the native run list line up index for index. Text is read from the shape node as a whole,
 * not joined from the fragments. Removing a fragment removes its run, and inserting builds a new
 * run and places it relative to the existing runs.
 */
using GalnoRas.Watermark.Search;
using GalnoRas.Watermark.Watermarks;

namespace GalnoRas.Watermark.Contents.WordProcessing {

	public class WordProcessingShapeFormattedTextFragmentCollection : WordProcessingFormattedTextFragmentCollection {

		private readonly ZenbeMex.NodeCollection runs;

		private readonly ZenbeMex.Drawing.Shape shape;

		internal WordProcessingShapeFormattedTextFragmentCollection(ZenbeMex.Drawing.Shape shape)
			: base(FormattedTextFragmentCollectionType.UnlimitedFragments) {
			this.shape = shape;
			this.runs = shape.GetChildNodes(ZenbeMex.NodeType.Run, true);
			for (int i = 0; i < this.runs.Count; i++) {
				ZenbeMex.Run run = (ZenbeMex.Run)this.runs[i];
				this.GetItems().Add(new WordProcessingTextFormattedTextFragment(run));
			}
		}

		internal override string Text => ((ZenbeMex.Node)this.shape).GetText();

		internal override void OnItemRemoving(FormattedTextFragment element) {
			this.runs.Remove(((WordProcessingTextFormattedTextFragment)element).GetRun());
		}

		internal override FormattedTextFragment InsertFragment(int index, string text, Font font, Color foreColor, Color backColor) {
			// Fragments and runs must match one to one, because the insert position below is taken
			// from the run list; a mismatch throws.
			if (this.Count != this.runs.Count) {
				ArgumentChecker.ThrowInvalidOperation();
			}
			ZenbeMex.Run run = this.CreateRun(((ZenbeMex.Node)this.shape).Document, text, font, foreColor, backColor);
			// The new run goes after the run at index-1. With three runs and index 2, it lands
			// after runs[1] and becomes the third run. Index 0, or an index past the end such as
			// 4, falls to the else branch and is prepended to the first paragraph.
			int index0 = index - 1;
			if (index0 >= 0 && index0 < this.runs.Count) {
				this.runs[index0].ParentNode.InsertAfter(run, this.runs[index0]);
			} else {
				// A shape with no paragraph gets an empty one, so the run has a place to go.
				if (this.shape.FirstParagraph == null) {
					this.shape.AppendChild(new ZenbeMex.Paragraph(((ZenbeMex.Node)this.shape).Document));
				}
				this.shape.FirstParagraph.PrependChild(run);
			}
			return new WordProcessingTextFormattedTextFragment(run);
		}
	}
}
