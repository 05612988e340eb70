/*
 * Builds one section wrapper per native section, in native order, all sharing the same content and
 * context. FindSection scans the wrappers one by one and matches by reference, returning null when
 * no wrapper holds the given native section.
 */
using GalnoRas.Watermark.Common;

namespace GalnoRas.Watermark.Contents.WordProcessing {

	public class WordProcessingSectionCollection : ReadOnlyListBase<WordProcessingSection> {

		internal WordProcessingSectionCollection(WordProcessingContent content, ZenbeMex.SectionCollection sections, ContentContext2 context) {
			for (int i = 0; i < sections.Count; i++) {
				base.GetItems().Add(new WordProcessingSection(content, context, sections[i]));
			}
		}

		internal WordProcessingSection FindSection(ZenbeMex.Section section) {
			WordProcessingSection sectionNew = null;
			foreach (WordProcessingSection item in base.GetItems()) {
				if (item.GetNativeSection() == section) {
					sectionNew = item;
					break;
				}
			}
			return sectionNew;
		}
	}
}
