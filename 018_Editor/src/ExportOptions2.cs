/*
 * Plain container of sixteen list references holding strings, TextSlots, ResourceInfo and
 * LocalizedStrings. Each list is read and written through an overloaded pair of methods: the
 * parameterless form returns the field and the one-argument form replaces it. The constructor
 * initialises nothing, so every list is null until its setter runs. FindSection is the only method
 * with logic, and it reads the sections list.
 */
using System;
using System.Collections.Generic;

internal sealed class ExportOptions2 {
	private IList<string> fontNames;
	private IList<string> fontFamilies;
	private IList<string> fontStyles;
	private IList<string> fontWeights;
	private IList<TextSlots> gradients;
	private IList<TextSlots> shadows;
	private IList<string> classNames;
	private IList<string> idNames;
	private IList<string> tagNames;
	private IList<ResourceInfo> borders;
	private IList<string> languages;
	private IList<string> scripts;
	private IList<string> encodings;
	private IList<string> comments;
	private IList<string> anchors;
	private IList<LocalizedStrings> sections;
	public ExportOptions2() {
	}
	/// <summary>
	/// Each setter assigns the given list directly, with no null check or validation. A stored null
	/// is handed back as is by the matching getter.
	/// </summary>
	internal IList<string> FontNames() {
		return fontNames;
	}
	internal void FontNames(IList<string> value) {
		fontNames = value;
	}
	internal IList<string> FontFamilies() {
		return fontFamilies;
	}
	internal void FontFamilies(IList<string> value) {
		fontFamilies = value;
	}
	internal IList<string> FontStyles() {
		return fontStyles;
	}
	internal void FontStyles(IList<string> value) {
		fontStyles = value;
	}
	internal IList<string> FontWeights() {
		return fontWeights;
	}
	internal void FontWeights(IList<string> value) {
		fontWeights = value;
	}
	internal IList<TextSlots> Gradients() {
		return gradients;
	}
	internal void Gradients(IList<TextSlots> value) {
		gradients = value;
	}
	internal IList<TextSlots> Shadows() {
		return shadows;
	}
	internal void Shadows(IList<TextSlots> value) {
		shadows = value;
	}
	internal IList<string> ClassNames() {
		return classNames;
	}
	internal void ClassNames(IList<string> value) {
		classNames = value;
	}
	internal IList<string> IdNames() {
		return idNames;
	}
	internal void IdNames(IList<string> value) {
		idNames = value;
	}
	internal IList<string> TagNames() {
		return tagNames;
	}
	internal void TagNames(IList<string> value) {
		tagNames = value;
	}
	internal IList<ResourceInfo> Borders() {
		return borders;
	}
	internal void Borders(IList<ResourceInfo> value) {
		borders = value;
	}
	internal IList<string> Languages() {
		return languages;
	}
	internal void Languages(IList<string> value) {
		languages = value;
	}
	internal IList<string> Scripts() {
		return scripts;
	}
	internal void Scripts(IList<string> value) {
		scripts = value;
	}
	internal IList<string> Encodings() {
		return encodings;
	}
	internal void Encodings(IList<string> value) {
		encodings = value;
	}
	internal IList<string> Comments() {
		return comments;
	}
	internal void Comments(IList<string> value) {
		comments = value;
	}
	internal IList<string> Anchors() {
		return anchors;
	}
	internal void Anchors(IList<string> value) {
		anchors = value;
	}
	internal IList<LocalizedStrings> Sections() {
		return sections;
	}
	internal void Sections(IList<LocalizedStrings> value) {
		sections = value;
	}
	/// <summary>
	/// Returns the first section whose GetFirstText equals a fixed string, ignoring case under the
	/// invariant culture, or null when none matches. If the sections list was never set, the
	/// foreach throws NullReferenceException.
	/// </summary>
	internal LocalizedStrings FindSection() {
		foreach (LocalizedStrings section in Sections()) {
			if (section.GetFirstText().Equals(StringResolver.bsm(-1069088255), StringComparison.InvariantCultureIgnoreCase)) {
				return section;
			}
		}
		return null;
	}
	/// <summary>
	/// Has only an empty constructor and holds no state.
	/// </summary>
	internal sealed class Defaults {
		public Defaults() {
		}
	}
}
