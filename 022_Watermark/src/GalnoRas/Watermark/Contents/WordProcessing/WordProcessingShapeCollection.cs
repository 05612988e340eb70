/*
 * Holds wrappers for the shape nodes found in a section and supports removal only. Removing a
 * wrapper deletes its native shape from the node collection and, when that leaves the shape's
 * paragraph empty, deletes the paragraph too.
 */
using GalnoRas.Watermark.Common;

namespace GalnoRas.Watermark.Contents.WordProcessing {

	public class WordProcessingShapeCollection : RemoveOnlyListBase<WordProcessingShape> {

		private readonly ZenbeMex.NodeCollection shapeNodes;

		private readonly WordProcessingSection section;

		internal WordProcessingShapeCollection(ZenbeMex.NodeCollection nodes, WordProcessingSection section) {
			this.section = section;
			this.shapeNodes = nodes;
			this.LoadShapes();
		}

		internal void LoadShapes() {
			// Native shapes that are already wrapped, compared by reference, are skipped. Calling
			// this again adds wrappers only for new nodes, and each pass compares every node with
			// every wrapper.
			foreach (ZenbeMex.Drawing.Shape shape in this.shapeNodes) {
				bool existed = false;
				foreach (WordProcessingShape wordProcessingShapeExist in base.GetItems()) {
					if (wordProcessingShapeExist.GetNativeShape() == shape) {
						existed = true;
						break;
					}
				}
				if (!existed) {
					base.GetItems().Add(new WordProcessingShape(shape, this.section));
				}
			}
		}

		internal override void OnItemRemoving(WordProcessingShape element) {
			// The paragraph is read before the shape is removed, because after removal the shape
			// no longer has that parent.
			ZenbeMex.Paragraph paragraph = element.GetNativeShape().ParentParagraph;
			this.shapeNodes.Remove(element.GetNativeShape());
			if (paragraph != null) {
				if (!paragraph.HasChildNodes) {
					this.shapeNodes.Remove(paragraph);
				}
			}
		}
	}
}
