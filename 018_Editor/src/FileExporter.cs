/*
 * Writes embedded image and font resources found in a document tree to a folder and returns the
 * number of Save calls made. The CompositeNode overload walks the children and dispatches by type.
 * Style blocks go to the declaration overload, font-face rules and style sheet blocks to their own
 * overloads, and any other composite node is recursed into. Counts are summed on the way back.
 * Each resource is saved under Path.Combine(folder, its FilenameWithExtension).
 */
using System.IO;
using GalnoRas.Editor.HtmlCss.Resources.Fonts;
using GalnoRas.Editor.HtmlCss.Resources.Images;

internal static class FileExporter {
	internal static int SaveFiles(DeclarationCollection declarations, string folder) {
		int count = 0;
		// Checks run in the order ListStyleImage, ListStyle, BackgroundImageValue,
		// BackgroundStyle. A ListStyleImage without an image falls through to the later checks.
		foreach (IOptionalValue value in declarations) {
			ListStyleImage listImage = value as ListStyleImage;
			if (listImage!=null&&listImage.GetImage()!=null) {
				listImage.GetImage().Save(Path.Combine(folder, listImage.GetImage().FilenameWithExtension));
				count++;
			} else {
				ListStyle listStyle = value as ListStyle;
				if (listStyle!=null&&listStyle.GetImage().GetImage()!=null) {
					listStyle.GetImage().GetImage().Save(Path.Combine(folder, listStyle.GetImage().GetImage().FilenameWithExtension));
					count++;
				} else {
					BackgroundImageValue background = value as BackgroundImageValue;
					if (background!=null) {
						// Only images that implement IImageResource are saved and counted. Other
						// image kinds are skipped.
						foreach (IImage image in background.GetImages()) {
							IImageResource resource = image as IImageResource;
							if ((resource!=null)) {
								resource.Save(Path.Combine(folder, resource.FilenameWithExtension));
								count++;
							}
						}
						// Once a background value has been handled, the BackgroundStyle check is
						// skipped.
						continue;
					}
					BackgroundStyle backgroundStyle = value as BackgroundStyle;
					if (backgroundStyle!=null) {
						foreach (IImage image in backgroundStyle.GetPosition().GetImages()) {
							IImageResource resource = image as IImageResource;
							if ((resource!=null)) {
								resource.Save(Path.Combine(folder, resource.FilenameWithExtension));
								count++;
							}
						}
					}
				}
			}
		}
		return count;
	}
	internal static int SaveFiles(FontFaceRule rule, string folder) {
		// Every font resource is saved, so the returned count equals the list size.
		for (int i = 0; i<rule.GetFontResources().Count; i++) {
			FontResourceBase font = rule.GetFontResources()[i];
			font.Save(Path.Combine(folder, font.FilenameWithExtension));
		}
		return rule.GetFontResources().Count;
	}
	internal static int SaveFiles(StyleSheetBlock block, string folder) {
		int count = 0;
		for (int i = 0; i<block.GetDeclarationGroups().Count; i++) {
			StyleSheetBlock.DeclarationGroup group = block.GetDeclarationGroups()[i];
			if (group!=null) {
				// Null groups and null sources are skipped. A FontFaceDeclaration is saved only
				// when ayk() returns true, using the resource from htw().
				for (int j = 0; j<group.ayd().Count; j++) {
					StyleSheetBlock.DeclarationGroup.IFontSource source = group.ayd()[j];
					if (source!=null) {
						StyleSheetBlock.DeclarationGroup.FontFaceDeclaration fontFace = source as StyleSheetBlock.DeclarationGroup.FontFaceDeclaration;
						if (fontFace!=null&&fontFace.ayk()) {
							fontFace.htw().Save(Path.Combine(folder, fontFace.htw().FilenameWithExtension));
							count++;
						}
					}
				}
			}
		}
		return count;
	}
	internal static int SaveFiles(CompositeNode node, string folder) {
		int count = 0;
		// Children matched as StyleBlock, FontFaceRule or StyleSheetBlock are not descended into.
		// Only other CompositeNode children are recursed, so resources nested beneath a matched
		// element are not visited.
		foreach (Element2 element in node.Children()) {
			StyleBlock styleBlock = element as StyleBlock;
			if (styleBlock!=null) {
				count += SaveFiles(styleBlock.GetContents(), folder);
			} else {
				FontFaceRule fontFaceRule = element as FontFaceRule;
				if (fontFaceRule!=null) {
					count += SaveFiles(fontFaceRule, folder);
				} else {
					StyleSheetBlock block = element as StyleSheetBlock;
					if (block!=null) {
						count += SaveFiles(block, folder);
					} else {
						CompositeNode child = element as CompositeNode;
						if (child!=null) {
							count += SaveFiles(child, folder);
						}
					}
				}
			}
		}
		return count;
	}
}
