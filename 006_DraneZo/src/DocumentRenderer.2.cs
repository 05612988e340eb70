/*
 * Builds a drawing tree of GroupElement2 groups from markup text that DocumentParser2.Parse turns
 * into an element tree. Each public entry point runs the same steps in order. IndexStyleBlocks
 * fills the block index, PropagateAttributes pushes sizes, referenced and inherited attributes
 * down the tree, and LoadStyleSheets feeds style text to the font source. RenderChildren then
 * walks the tree and dispatches each element through RenderElement to SvgRenderer,
 * TextBlockRenderer or the image and mask helpers here. RenderDocument also runs
 * CollectDefinitions first, so named elements and definitions are registered before the walk
 * reaches them. Where the root gives no width or height, the size falls back to the rendered
 * bounds; the mask and image registries persist on the instance, and scaleFactor is static.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.IO;
using System.Text;
using Aspose.Foundation.UriResolver;
using Aspose.Foundation.UriResolver.RequestResponses;

/// <summary>
/// One instance keeps its mask, image and referenced-attribute registries across calls, so entries
/// added by one call are still present for the next call on the same instance.
/// </summary>
internal sealed class DocumentRenderer
{
	/// <summary>
	/// Numbers images drawn through RenderImagePair: the second image of a pair takes the current
	/// value as its Order before the increment. Starting at 0 with a pair naming both images, the
	/// first raises it to 1, the second gets Order 1 and leaves it at 2.
	/// </summary>
	private int imageCounter;

	/// <summary>
	/// The same converter is handed to the transformer and SvgRenderer in the constructor, so the
	/// default width and height that RenderChildren sets on it are shared with both.
	/// </summary>
	private LengthConverter2 lengthConverter;

	private SvgTransformer transformer;

	private SvgRenderer svgRenderer;

	private TextBlockRenderer textRenderer;

	internal static float DefaultFontSize = 10f;

	/// <summary>
	/// Static, so the value carries over between instances and documents. PropagateAttributes sets
	/// it from the width ratio, and lets the height ratio set it only while it is still exactly
	/// 1.0.
	/// </summary>
	private static double scaleFactor = 1.0;

	/// <summary>
	/// PropagateAttributes tests membership by wrapping a name in one StringTable5 string on both
	/// sides before passing it, with this list, to StreamCopier.Contains.
	/// </summary>
	private static string inheritedAttributeNames = StringTable5.Lookup(-844373438);

	/// <summary>
	/// Keyed by the value of one attribute on each child of an image set; a later child with the
	/// same key replaces the earlier one. RenderImagePair reads from it.
	/// </summary>
	private Dictionary<string, ElementNode7> imagesById = new Dictionary<string, ElementNode7>();

	/// <summary>
	/// Filled by IndexStyleBlocks with the text of matching elements, then queried in
	/// PropagateAttributes by element name plus one attribute value; every entry point fills it
	/// before PropagateAttributes runs.
	/// </summary>
	private BlockTextIndex blockTextIndex = new BlockTextIndex();

	private FontSource2 fontSource;

	/// <summary>
	/// Set only by RenderDocument and used as the base for resolving resources in LoadStyleSheets
	/// and RenderImage.
	/// </summary>
	private Uri baseUri;

	private UriResolver uriResolver;

	/// <summary>
	/// Fallback size for the root element in RenderChildren; a zero dimension means
	/// StyleOptions.DefaultWidth or DefaultHeight is used instead.
	/// </summary>
	private SizeF defaultSize = SizeF.Empty;

	/// <summary>
	/// Maps a reference value, minus its first character, to the attribute dictionary of the
	/// container element that carries it. The element's own dictionary object is stored, so later
	/// writes to that element's attributes show through here.
	/// </summary>
	private Dictionary<string, Dictionary<string, string>> referencedAttributes = new Dictionary<string, Dictionary<string, string>>();

	/// <summary>
	/// Filled by BuildMask through Add, so a second mask whose id is already present throws.
	/// RenderElement checks here before building, so a mask is built once and reused by every
	/// element that names it.
	/// </summary>
	private Dictionary<string, AncestorNode> masksById = new Dictionary<string, AncestorNode>();

	/// <summary>
	/// Walks the whole tree depth first; for each element with the StringTable5 name, the Text of
	/// its direct children is joined and indexed. Matching elements are still descended into, and
	/// the nested flag is only passed down unchanged.
	/// </summary>
	private void IndexStyleBlocks(ElementNode7 element, bool nested)
	{
		if (element.Name == StringTable5.Lookup(-844747323))
		{
			StringBuilder stringBuilder = new StringBuilder();
			foreach (ElementNode7 textNode in element.GetChildren())
			{
				stringBuilder.Append(textNode.Text);
			}
			blockTextIndex.IndexBlocks(stringBuilder.ToString());
		}
		foreach (ElementNode7 child in element.GetChildren())
		{
			IndexStyleBlocks(child, nested);
		}
	}

	/// <summary>
	/// For elements with the first StringTable5 name, the joined text of the direct children goes
	/// to fontSource and the walk stops there. For elements with the second name, an external sheet
	/// is loaded when its attributes match. Any other element is descended into, skipping null
	/// children.
	/// </summary>
	private void LoadStyleSheets(ElementNode7 element)
	{
		if (element.Name == StringTable5.Lookup(-844747323))
		{
			StringBuilder stringBuilder = new StringBuilder();
			foreach (ElementNode7 textNode in element.GetChildren())
			{
				stringBuilder.Append(textNode.Text);
			}
			fontSource.AddStyleSheet(stringBuilder.ToString());
		}
		else
		{
			if (!(element.Name == StringTable5.Lookup(-844716087)))
			{
				foreach (ElementNode7 child in element.GetChildren())
				{
					if (child != null)
					{
						LoadStyleSheets(child);
					}
				}
				return;
			}
			// All conditions must hold: two attributes with exact expected values, plus a third
			// holding the location that is resolved against baseUri.
			if (element.Attributes.ContainsKey(StringTable5.Lookup(-844747364)) && element.Attributes[StringTable5.Lookup(-844747364)] == StringTable5.Lookup(-844747359) && element.Attributes.ContainsKey(StringTable5.Lookup(-845002894)) && element.Attributes[StringTable5.Lookup(-845002894)] == StringTable5.Lookup(-844738037) && element.Attributes.ContainsKey(StringTable5.Lookup(-844710528)))
			{
				Response resource = uriResolver.GetResource(baseUri, element.Attributes[StringTable5.Lookup(-844710528)], new RequestHeaderCollection());
				// A failed fetch is rethrown here, and nothing on this path in the class catches
				// it, so it reaches the caller of the entry point.
				if (resource.Exception != null)
				{
					throw resource.Exception;
				}
				// The body is always decoded as UTF-8.
				fontSource.AddStyleSheet(Encoding.UTF8.GetString(resource.Data));
			}
		}
	}

	/// <summary>
	/// Prepares attributes before rendering, in this order for each element: record or merge
	/// referenced attributes, overwrite width and height from a positive size, expand declarations
	/// from blockTextIndex, add one default attribute, push inheritable attributes to the direct
	/// children, then recurse. Because the push happens before the recursion, a value pushed to a
	/// child is pushed on again when that child is visited. The replace flag only changes how
	/// ApplyToChildren treats names a child already has.
	/// </summary>
	private void PropagateAttributes(ElementNode7 element, SizeF size, bool replace)
	{
		string[] containerNameArray = new string[3]
		{
			StringTable5.Lookup(-844737760),
			StringTable5.Lookup(-844755262),
			StringTable5.Lookup(-844939683)
		};
		List<string> containerNames = new List<string>(containerNameArray);
		// For this element name, only the first child with the second name is processed, and
		// nothing else beneath it.
		if (element.Name == StringTable5.Lookup(-844785490))
		{
			foreach (ElementNode7 child in element.GetChildren())
			{
				if (child.Name == StringTable5.Lookup(-844735208))
				{
					PropagateAttributes(child, size, replace);
					break;
				}
			}
			return;
		}
		if (element.Attributes.ContainsKey(StringTable5.Lookup(-844916108)))
		{
			string reference = element.Attributes[StringTable5.Lookup(-844916108)].ToString();
			// Only elements with one of the three container names register, and only when the
			// reference starts with the prefix string, whose first character is then dropped.
			if (containerNames.Contains(element.Name) && reference.StartsWith(StringTable5.Lookup(-844751025)))
			{
				referencedAttributes[reference.Remove(0, 1)] = element.Attributes;
			}
		}
		// Copies the attributes of the registered container whose key equals this element's
		// attribute value, without overwriting names the element already has. Registrations happen
		// as the walk reaches containers, so an entry is found only if its container was visited
		// earlier in document order.
		if (element.Attributes.ContainsKey(StringTable5.Lookup(-844728622)))
		{
			string key = element.Attributes[StringTable5.Lookup(-844728622)].ToString();
			if (referencedAttributes.ContainsKey(key))
			{
				Dictionary<string, string> inherited = referencedAttributes[key];
				foreach (KeyValuePair<string, string> item in inherited)
				{
					if (!element.Attributes.ContainsKey(item.Key))
					{
						element.Attributes[item.Key] = item.Value;
					}
				}
			}
		}
		if (element.Attributes.ContainsKey(StringTable5.Lookup(-844738425)) && containerNames.Contains(element.Name))
		{
			// With size.Width 200 and an attribute of "100", scaleFactor becomes 2.0 and the
			// attribute is rewritten to "200". A value that int.TryParse rejects, such as one with
			// a unit, leaves scaleFactor alone but is still overwritten. The zero size the entry
			// points pass changes nothing here.
			if (size.Width > 0f)
			{
				if (int.TryParse(element.Attributes[StringTable5.Lookup(-844738425)].ToString(), out int parsedWidth))
				{
					scaleFactor = (double)size.Width / (double)parsedWidth;
				}
				element.Attributes[StringTable5.Lookup(-844738425)] = size.Width.ToString(CultureInfo.InvariantCulture);
			}
			// The final width text is also copied under a second key, whether or not it was
			// overwritten above.
			element.Attributes[StringTable5.Lookup(-844372083)] = element.Attributes[StringTable5.Lookup(-844738425)].ToString();
		}
		if (element.Attributes.ContainsKey(StringTable5.Lookup(-844736841)) && containerNames.Contains(element.Name))
		{
			if (size.Height > 0f)
			{
				// The height ratio is used only while scaleFactor is exactly 1.0, so when both
				// width and height parse, the width ratio wins.
				if (scaleFactor == 1.0 && int.TryParse(element.Attributes[StringTable5.Lookup(-844736841)].ToString(), out int parsedHeight))
				{
					scaleFactor = (double)size.Height / (double)parsedHeight;
				}
				element.Attributes[StringTable5.Lookup(-844736841)] = size.Height.ToString(CultureInfo.InvariantCulture);
			}
			// The final height text is likewise copied under a second key.
			element.Attributes[StringTable5.Lookup(-844372060)] = element.Attributes[StringTable5.Lookup(-844736841)].ToString();
		}
		string name = string.Empty;
		string value = string.Empty;
		if (element.Attributes.ContainsKey(StringTable5.Lookup(-844947853)))
		{
			// Each declaration is split into name and value; entries with fewer than two pieces
			// are skipped, and only the first two pieces are used, so a value that itself contains
			// the separator is cut short.
			string declarations = blockTextIndex.Lookup(element.Name, element.Attributes[StringTable5.Lookup(-844947853)]);
			string[] declarationList = declarations.Split(new string[1] { StringTable5.Lookup(-844749501) }, StringSplitOptions.RemoveEmptyEntries);
			foreach (string declaration in declarationList)
			{
				string[] parts = declaration.Split(new string[1] { StringTable5.Lookup(-844756051) }, StringSplitOptions.RemoveEmptyEntries);
				if (parts.Length < 2)
				{
					continue;
				}
				name = parts[0].Trim();
				value = parts[1].Trim();
				// For this name, the indexed value is multiplied by the existing attribute and
				// written back: "0.8" from the index and "0.5" on the element give "0.4". Because
				// the key then exists, the add below is skipped.
				if (name == StringTable5.Lookup(-844954746))
				{
					string existingValue = string.Empty;
					if (element.Attributes.TryGetValue(name, out existingValue))
					{
						value = (StyleApplier.ParseNumber(value) * StyleApplier.ParseNumber(existingValue)).ToString(CultureInfo.InvariantCulture);
						element.Attributes[name] = value;
					}
				}
				// New names are added. An existing attribute keeps its own value, but when the
				// name is inheritable, the value from the index is still pushed to the children.
				if (!element.Attributes.ContainsKey(name))
				{
					element.Attributes.Add(name, value);
				}
				else if (StreamCopier.Contains(inheritedAttributeNames, StringTable5.Lookup(-844753871) + name + StringTable5.Lookup(-844753871), true))
				{
					ApplyToChildren(element, name, value, size, replace);
				}
			}
		}
		// Elements with this name that carry none of three attributes get a default value for one
		// of them.
		if (element.Name == StringTable5.Lookup(-844711529) && !element.Attributes.ContainsKey(StringTable5.Lookup(-844728622)) && !element.Attributes.ContainsKey(StringTable5.Lookup(-844722672)) && !element.Attributes.ContainsKey(StringTable5.Lookup(-844994138)))
		{
			element.Attributes.Add(StringTable5.Lookup(-844722672), StringTable5.Lookup(-844901672));
		}
		// Only child attributes change inside this loop, which keeps enumeration of this element's
		// dictionary valid. The attribute under the style key is parsed into declarations, and
		// each inheritable one is pushed; any other inheritable attribute is pushed as it stands.
		foreach (KeyValuePair<string, string> attribute in element.Attributes)
		{
			name = attribute.Key.ToString();
			value = attribute.Value.ToString();
			if (attribute.Key.ToString() == StringTable5.Lookup(-844747323))
			{
				string styleText = value;
				string[] styleDeclarations = styleText.Split(new string[1] { StringTable5.Lookup(-844749501) }, StringSplitOptions.RemoveEmptyEntries);
				foreach (string declaration in styleDeclarations)
				{
					string[] parts = declaration.Split(new string[1] { StringTable5.Lookup(-844756051) }, StringSplitOptions.RemoveEmptyEntries);
					if (parts.Length < 2)
					{
						continue;
					}
					name = parts[0].Trim();
					value = parts[1].Trim();
					if (StreamCopier.Contains(inheritedAttributeNames, StringTable5.Lookup(-844753871) + name + StringTable5.Lookup(-844753871), true))
					{
						ApplyToChildren(element, name, value, size, replace);
					}
				}
			}
			else if (StreamCopier.Contains(inheritedAttributeNames, StringTable5.Lookup(-844753871) + attribute.Key + StringTable5.Lookup(-844753871), true))
			{
				ApplyToChildren(element, name, value, size, replace);
			}
		}
		foreach (ElementNode7 child in element.GetChildren())
		{
			PropagateAttributes(child, size, replace);
		}
	}

	/// <summary>
	/// Pushes one name and value onto each direct child. One name is combined rather than replaced:
	/// parent "A" and child "B" give "A", the separator, then "B", so the parent's part comes
	/// first. Two names are copied only from elements with one of four names, and only when the
	/// child lacks them. One name is never copied. Any other name is added when missing, or
	/// replaces the child's value when replace is true.
	/// </summary>
	private static void ApplyToChildren(ElementNode7 element, string name, string value, SizeF size, bool replace)
	{
		foreach (ElementNode7 child in element.GetChildren())
		{
			if (name == StringTable5.Lookup(-844755432))
			{
				if (child.Attributes.ContainsKey(StringTable5.Lookup(-844755432)))
				{
					child.Attributes[name] = value + StringTable5.Lookup(-844756260) + child.Attributes[StringTable5.Lookup(-844755432)];
				}
				else
				{
					child.Attributes[name] = value;
				}
			}
			else if (name == StringTable5.Lookup(-844726322) || name == StringTable5.Lookup(-844726311))
			{
				if ((element.Name == StringTable5.Lookup(-844755262) || element.Name == StringTable5.Lookup(-844737760) || element.Name == StringTable5.Lookup(-844715379) || element.Name == StringTable5.Lookup(-844764385)) && !child.Attributes.ContainsKey(name))
				{
					child.Attributes.Add(name, value);
				}
			}
			else if (!(name == StringTable5.Lookup(-844954574)))
			{
				if (!child.Attributes.ContainsKey(name) || replace)
				{
					if (replace && child.Attributes.ContainsKey(name))
					{
						child.Attributes.Remove(name);
					}
					child.Attributes.Add(name, value);
				}
			}
			// These two names are written to the child even when replace is false, so the parent's
			// value overwrites them.
			if (name == StringTable5.Lookup(-844372083))
			{
				child.Attributes[StringTable5.Lookup(-844372083)] = value;
			}
			if (name == StringTable5.Lookup(-844372060))
			{
				child.Attributes[StringTable5.Lookup(-844372060)] = value;
			}
		}
	}

	/// <summary>
	/// Registers reusable content before rendering. Font elements go to textRenderer, aliases map
	/// an id to a referenced font, two container names are recursed into, and any other element
	/// with an id goes to the SvgRenderer definitions (one name) or to the named-element table. In
	/// every table the first registration for a key wins. The try covers the whole loop, so an
	/// exception ends this level's scan, while an exception in a nested call stops only that call.
	/// </summary>
	private void CollectDefinitions(ElementNode7 element)
	{
		try
		{
			foreach (ElementNode7 child in element.GetChildren())
			{
				if (child.Name == StringTable5.Lookup(-844748956))
				{
					// textRenderer exists here because RenderDocument creates it before calling
					// CollectDefinitions.
					textRenderer.LoadFontEntries(child);
					continue;
				}
				if (child.Attributes.ContainsKey(StringTable5.Lookup(-844728622)) && child.Name == StringTable5.Lookup(-845129084))
				{
					foreach (ElementNode7 source in child.GetChildren())
					{
						if (source.Name == StringTable5.Lookup(-845126397))
						{
							// A child without this attribute throws at this read, and the catch
							// below turns that into the end of this level's scan.
							string reference = source.Attributes[StringTable5.Lookup(-844916108)].ToString();
							if (reference.StartsWith(StringTable5.Lookup(-844751025)))
							{
								reference = reference.Remove(0, 1);
							}
							if (source.Attributes.ContainsKey(StringTable5.Lookup(-844916108)) && !textRenderer.GetFontAliases().ContainsKey(child.Attributes[StringTable5.Lookup(-844728622)].ToString()))
							{
								textRenderer.GetFontAliases().Add(child.Attributes[StringTable5.Lookup(-844728622)].ToString(), reference);
							}
						}
					}
				}
				else if (child.Name == StringTable5.Lookup(-844755262) || child.Name == StringTable5.Lookup(-844785490))
				{
					CollectDefinitions(child);
				}
				else
				{
					if (!child.Attributes.ContainsKey(StringTable5.Lookup(-844728622)))
					{
						continue;
					}
					string id = child.Attributes[StringTable5.Lookup(-844728622)].ToString();
					if (child.Name == StringTable5.Lookup(-844942433) && !svgRenderer.GetDefinitions().ContainsKey(id))
					{
						svgRenderer.GetDefinitions().Add(id, child);
					}
					else if (!svgRenderer.GetStyleApplier().GetNamedElements().ContainsKey(id))
					{
						svgRenderer.GetStyleApplier().GetNamedElements().Add(id, child);
					}
				}
			}
		}
		catch (Exception)
		{
		}
	}

	/// <summary>
	/// Only one LengthConverter2 is created, shared with the transformer and with SvgRenderer,
	/// which also receives this instance. textRenderer and baseUri are not set here; RenderDocument
	/// sets them.
	/// </summary>
	public DocumentRenderer(UriResolver resolver)
	{
		fontSource = new FontSource2();
		lengthConverter = new LengthConverter2();
		transformer = new SvgTransformer(lengthConverter);
		svgRenderer = new SvgRenderer(this, lengthConverter, transformer);
		uriResolver = resolver;
	}

	/// <summary>
	/// Runs the pipeline without CollectDefinitions and returns only the size, dropping the
	/// rendered tree. A dimension that RenderChildren leaves at zero is taken from the bounds' far
	/// edge: with size (0, 150) and bounds.Right 320, the result is (320, 150).
	/// </summary>
	public SizeF MeasureContent(string content)
	{
		StyleOptions options = DocumentParser2.Parse(content);
		IndexStyleBlocks(options.Provider, false);
		GroupElement2 root = new GroupElement2();
		SizeF size = new SizeF(0f, 0f);
		PropagateAttributes(options.Provider, size, false);
		LoadStyleSheets(options.Provider);
		RenderChildren(options.Provider, root, ref size);
		if (!size.Width.Equals(0f) && !size.Height.Equals(0f))
		{
			return size;
		}
		BoundsCalculator4 boundsCalculator = new BoundsCalculator4();
		RectangleF bounds = boundsCalculator.GetBounds(root);
		if (size.Width.Equals(0f))
		{
			size.Width = bounds.Right;
		}
		if (size.Height.Equals(0f))
		{
			size.Height = bounds.Bottom;
		}
		return size;
	}

	/// <summary>
	/// Renders the content and maps it into bounds whose values are divided by 1000. The root is
	/// translated by (bounds.X + offsetX) / 1000 and bounds.Y / 1000, then scaled so the rendered
	/// size fills the bounds. With bounds.Width 50000 and size.Width 100, the x scale is 50000 /
	/// 1000 / 100 = 0.5.
	/// </summary>
	public GroupElement2 BuildPositionedShape(string content, RectangleF bounds, float offsetX)
	{
		StyleOptions options = DocumentParser2.Parse(content);
		IndexStyleBlocks(options.Provider, false);
		GroupElement2 root = new GroupElement2();
		SizeF size = new SizeF(0f, 0f);
		PropagateAttributes(options.Provider, size, false);
		LoadStyleSheets(options.Provider);
		RenderChildren(options.Provider, root, ref size);
		// A transform is created when missing, so Translate and Scale have a matrix to act on.
		if (root.GetTransform() == null)
		{
			root.SetTransform(new TransformMatrix2());
		}
		root.GetTransform().Translate((bounds.X + offsetX) / 1000f, bounds.Y / 1000f);
		root.GetTransform().Scale(bounds.Width / 1000f / size.Width, bounds.Height / 1000f / size.Height);
		return root;
	}

	/// <summary>
	/// Sets baseUri and a new TextBlockRenderer first, because the later steps resolve resources
	/// and text through them. CollectDefinitions runs on every top-level child before
	/// RenderChildren, so a reference may name an element that appears later in the document.
	/// </summary>
	public ResizableBox RenderDocument(string content, Uri documentUri)
	{
		baseUri = documentUri;
		textRenderer = new TextBlockRenderer(svgRenderer, lengthConverter, transformer, uriResolver, fontSource, documentUri);
		StyleOptions options = DocumentParser2.Parse(content);
		IndexStyleBlocks(options.Provider, false);
		GroupElement2 root = new GroupElement2();
		SizeF size = new SizeF(0f, 0f);
		PropagateAttributes(options.Provider, size, false);
		LoadStyleSheets(options.Provider);
		foreach (ElementNode7 child in options.Provider.GetChildren())
		{
			CollectDefinitions(child);
		}
		RenderChildren(options.Provider, root, ref size);
		// When the root gave both dimensions, they define the box; otherwise the missing ones come
		// from the rendered bounds, as in MeasureContent. In both paths the root gets a transform
		// before it is added.
		if (!size.Width.Equals(0f) && !size.Height.Equals(0f))
		{
			ResizableBox box = new ResizableBox(size.Width, size.Height);
			if (root.GetTransform() == null)
			{
				root.SetTransform(new TransformMatrix2());
			}
			box.Add(root);
			return box;
		}
		BoundsCalculator4 boundsCalculator = new BoundsCalculator4();
		RectangleF bounds = boundsCalculator.GetBounds(root);
		if (size.Width.Equals(0f))
		{
			size.Width = bounds.Right;
		}
		if (size.Height.Equals(0f))
		{
			size.Height = bounds.Bottom;
		}
		ResizableBox measuredBox = new ResizableBox(size.Width, size.Height);
		if (root.GetTransform() == null)
		{
			root.SetTransform(new TransformMatrix2());
		}
		measuredBox.Add(root);
		return measuredBox;
	}

	public SizeF GetDefaultSize()
	{
		return defaultSize;
	}

	public void SetDefaultSize(SizeF size)
	{
		defaultSize = size;
	}

	/// <summary>
	/// Renders the direct children of element into target and recurses, growing size from the root
	/// element's width and height. The root-name branch sets size, the viewBox-style transform and
	/// inline styles; the loop then resolves references, registers definitions and dispatches each
	/// child. target is reassigned for clip and property groups and restored after each child, so
	/// those groups wrap only that child's subtree. Any exception silently stops this element's
	/// remaining children, while the caller's loop goes on.
	/// </summary>
	private void RenderChildren(ElementNode7 element, GroupElement2 target, ref SizeF size)
	{
		bool heightFromDefault = false;
		bool widthFromDefault = false;
		try
		{
			// An element whose attribute has this value is skipped together with all its
			// descendants.
			if (element.Attributes.ContainsKey(StringTable5.Lookup(-844736966)) && element.Attributes[StringTable5.Lookup(-844736966)].ToString() == StringTable5.Lookup(-844747028))
			{
				return;
			}
			if (element.Name == StringTable5.Lookup(-844737760))
			{
				// The attribute is used only if it converts to more than the current width, so
				// size only grows. Otherwise, when no width is known yet, defaultSize supplies it,
				// or StyleOptions.DefaultWidth when defaultSize.Width is zero.
				if (element.Attributes.ContainsKey(StringTable5.Lookup(-844738425)) && lengthConverter.ConvertLength(element.Attributes[StringTable5.Lookup(-844738425)].ToString(), StringTable5.Lookup(-844738425), element) > size.Width)
				{
					float width = lengthConverter.ConvertLength(element.Attributes[StringTable5.Lookup(-844738425)].ToString(), StringTable5.Lookup(-844738425), element);
					size.Width = width;
				}
				else if (size.Width <= 0f)
				{
					float defaultWidth = defaultSize.Width;
					if (!defaultWidth.Equals(0f))
					{
						// widthFromDefault records that defaultSize supplied the width, unless the
						// attribute ends with one suffix.
						if (!element.Attributes.ContainsKey(StringTable5.Lookup(-844738425)) || !element.Attributes[StringTable5.Lookup(-844738425)].ToString().EndsWith(StringTable5.Lookup(-844751658)))
						{
							widthFromDefault = true;
						}
						size.Width = defaultSize.Width;
					}
					else
					{
						size.Width = StyleOptions.DefaultWidth;
					}
				}
				if (element.Attributes.ContainsKey(StringTable5.Lookup(-844736841)) && lengthConverter.ConvertLength(element.Attributes[StringTable5.Lookup(-844736841)].ToString(), StringTable5.Lookup(-844736841), element) > size.Height)
				{
					float height = lengthConverter.ConvertLength(element.Attributes[StringTable5.Lookup(-844736841)].ToString(), StringTable5.Lookup(-844736841), element);
					size.Height = height;
				}
				else if (size.Height <= 0f)
				{
					float defaultHeight = defaultSize.Height;
					if (!defaultHeight.Equals(0f))
					{
						if (!element.Attributes.ContainsKey(StringTable5.Lookup(-844736841)) || !element.Attributes[StringTable5.Lookup(-844736841)].ToString().EndsWith(StringTable5.Lookup(-844751658)))
						{
							heightFromDefault = true;
						}
						size.Height = defaultSize.Height;
					}
					else
					{
						size.Height = StyleOptions.DefaultHeight;
					}
				}
				if (element.Attributes.ContainsKey(StringTable5.Lookup(-844923615)))
				{
					string aspectRatio = StringTable5.Lookup(-844916451);
					if (element.Attributes.ContainsKey(StringTable5.Lookup(-844925304)))
					{
						aspectRatio = element.Attributes[StringTable5.Lookup(-844925304)];
					}
					string[] viewBox = element.Attributes[StringTable5.Lookup(-844923615)].ToString().Split(new string[2]
					{
						StringTable5.Lookup(-844756260),
						StringTable5.Lookup(-844753871)
					}, StringSplitOptions.RemoveEmptyEntries);
					// Only a value with exactly four numbers is used. Normally the default width
					// takes the third number and the default height the fourth. If only the width
					// came from defaultSize, the width takes the fourth; if the height came from
					// defaultSize, the height takes the third. The resulting transform is appended
					// to the target's.
					if (viewBox.Length == 4)
					{
						float minX = lengthConverter.ConvertLength(viewBox[0], string.Empty, element);
						float minY = lengthConverter.ConvertLength(viewBox[1], string.Empty, element);
						if (widthFromDefault && !heightFromDefault)
						{
							lengthConverter.SetDefaultWidth(lengthConverter.ConvertLength(viewBox[3], StringTable5.Lookup(-844923615), element));
						}
						else
						{
							lengthConverter.SetDefaultWidth(lengthConverter.ConvertLength(viewBox[2], StringTable5.Lookup(-844923615), element));
						}
						if (heightFromDefault)
						{
							lengthConverter.SetDefaultHeight(lengthConverter.ConvertLength(viewBox[2], StringTable5.Lookup(-844923615), element));
						}
						else
						{
							lengthConverter.SetDefaultHeight(lengthConverter.ConvertLength(viewBox[3], StringTable5.Lookup(-844923615), element));
						}
						float[] viewBoxValues = new float[4]
						{
							minX,
							minY,
							lengthConverter.GetDefaultWidth(),
							lengthConverter.GetDefaultHeight()
						};
						TransformMatrix2 viewBoxTransform = transformer.ComputeViewBoxTransform(viewBoxValues, size.Width, size.Height, aspectRatio);
						if (target.GetTransform() == null)
						{
							target.SetTransform(new TransformMatrix2());
						}
						target.GetTransform().Multiply(viewBoxTransform, MatrixOrder.Append);
					}
				}
				// Inline declarations fill Styles only while it is still empty, and an existing
				// key keeps its first value. The split on ':' has no limit, so only the text up to
				// a second colon is kept as the value.
				if (element.Attributes.ContainsKey(StringTable5.Lookup(-844747323)) && element.Styles.Count == 0)
				{
					string styleText = TextBlockRenderer.CleanFontName(element.Attributes[StringTable5.Lookup(-844747323)].ToString(), true);
					string[] declarations = styleText.Split(new string[1] { StringTable5.Lookup(-844749501) }, StringSplitOptions.RemoveEmptyEntries);
					foreach (string declaration in declarations)
					{
						string[] parts = declaration.Split(':');
						if (parts.Length < 2)
						{
							continue;
						}
						if (!element.Styles.ContainsKey(parts[0].Trim()))
						{
							element.Styles.Add(parts[0].Trim(), parts[1].Trim());
						}
					}
					if (element.Styles.ContainsKey(StringTable5.Lookup(-844738537)) && element.Styles[StringTable5.Lookup(-844738537)].ToString() == StringTable5.Lookup(-844747502))
					{
						if (element.Styles.ContainsKey(StringTable5.Lookup(-844736838)))
						{
							lengthConverter.ConvertLength(element.Styles[StringTable5.Lookup(-844736838)].ToString(), StringTable5.Lookup(-844736838), element);
						}
						if (element.Styles.ContainsKey(StringTable5.Lookup(-844748791)))
						{
							lengthConverter.ConvertLength(element.Styles[StringTable5.Lookup(-844748791)].ToString(), StringTable5.Lookup(-844748791), element);
						}
					}
				}
			}
			bool fromReference = false;
			for (int i = 0; i < element.GetChildren().Count; i++)
			{
				fromReference = false;
				ElementNode7 child = element.GetChildren()[i];
				// Skips the element itself, nested root-name children unless the parent has one
				// name, one child name, and children whose attribute holds either of two values.
				if (ReferenceEquals(child, element) || (child.Name == StringTable5.Lookup(-844737760) && element.Name != StringTable5.Lookup(-844714505)) || child.Name == StringTable5.Lookup(-844735208) || (child.Attributes.ContainsKey(StringTable5.Lookup(-844738328)) && (Convert.ToString(child.Attributes[StringTable5.Lookup(-844738328)]) == StringTable5.Lookup(-844716053) || Convert.ToString(child.Attributes[StringTable5.Lookup(-844738328)]) == StringTable5.Lookup(-844700494))))
				{
					continue;
				}
				// A reference to a registered element is rendered as a detached clone of that
				// element, attached under the reference and carrying the reference's attributes.
				// Its two position attributes become a translation appended to the transform
				// attribute: offsets 10 and 5 give the prefix, "10", the separator, "5", then the
				// suffix. When merging, two attributes of the reference replace the clone's, the
				// reference's transform goes before the clone's, and other names are added only
				// where the clone lacks them.
				if (child.Name == StringTable5.Lookup(-844939683) && child.Attributes.ContainsKey(StringTable5.Lookup(-844916108)) && svgRenderer.GetStyleApplier().GetNamedElements().ContainsKey(child.Attributes[StringTable5.Lookup(-844916108)].ToString().Replace(StringTable5.Lookup(-844751025), string.Empty)))
				{
					string key = child.Attributes[StringTable5.Lookup(-844916108)].ToString().Replace(StringTable5.Lookup(-844751025), string.Empty);
					ElementNode7 definition = svgRenderer.GetStyleApplier().GetNamedElements()[key];
					ElementNode7 clone = (ElementNode7)definition.Clone();
					clone.Detach();
					// Clones with this name get both position attributes defaulted when they are
					// missing.
					if (clone.Name == StringTable5.Lookup(-844991376) && !clone.Attributes.ContainsKey(StringTable5.Lookup(-844726322)))
					{
						clone.Attributes.Add(StringTable5.Lookup(-844726322), StringTable5.Lookup(-844755877));
					}
					if (clone.Name == StringTable5.Lookup(-844991376) && !clone.Attributes.ContainsKey(StringTable5.Lookup(-844726311)))
					{
						clone.Attributes.Add(StringTable5.Lookup(-844726311), StringTable5.Lookup(-844755877));
					}
					child.GetChildren().Add(clone);
					if (child.Attributes.ContainsKey(StringTable5.Lookup(-844738425)) && !child.Attributes.ContainsKey(StringTable5.Lookup(-844372083)))
					{
						child.Attributes.Add(StringTable5.Lookup(-844372083), child.Attributes[StringTable5.Lookup(-844738425)].ToString());
					}
					if (child.Attributes.ContainsKey(StringTable5.Lookup(-844736841)) && !child.Attributes.ContainsKey(StringTable5.Lookup(-844372060)))
					{
						child.Attributes.Add(StringTable5.Lookup(-844372060), child.Attributes[StringTable5.Lookup(-844736841)].ToString());
					}
					float offsetX = 0f;
					float offsetY = 0f;
					if (child.Attributes.ContainsKey(StringTable5.Lookup(-844726322)))
					{
						// float.Parse with the invariant culture throws on text it cannot read,
						// such as a value with a unit; the catch then ends this element's loop.
						offsetX = float.Parse(child.Attributes[StringTable5.Lookup(-844726322)].ToString(), CultureInfo.InvariantCulture);
						child.Attributes.Remove(StringTable5.Lookup(-844726322));
					}
					if (child.Attributes.ContainsKey(StringTable5.Lookup(-844726311)))
					{
						offsetY = float.Parse(child.Attributes[StringTable5.Lookup(-844726311)].ToString(), CultureInfo.InvariantCulture);
						child.Attributes.Remove(StringTable5.Lookup(-844726311));
					}
					if (offsetX != 0f || offsetY != 0f)
					{
						string translation = StringTable5.Lookup(-844373996) + offsetX.ToString(CultureInfo.InvariantCulture) + StringTable5.Lookup(-844756260) + offsetY.ToString(CultureInfo.InvariantCulture) + StringTable5.Lookup(-844758521);
						if (child.Attributes.ContainsKey(StringTable5.Lookup(-844755432)))
						{
							child.Attributes[StringTable5.Lookup(-844755432)] += translation;
						}
						else
						{
							child.Attributes.Add(StringTable5.Lookup(-844755432), translation);
						}
					}
					foreach (KeyValuePair<string, string> attribute in child.Attributes)
					{
						if (attribute.Key.ToString() == StringTable5.Lookup(-844726322) || attribute.Key.ToString() == StringTable5.Lookup(-844726311))
						{
							continue;
						}
						if (attribute.Key.ToString() == StringTable5.Lookup(-844722672) && clone.Attributes.ContainsKey(attribute.Key.ToString()))
						{
							clone.Attributes.Remove(attribute.Key.ToString());
						}
						if (attribute.Key.ToString() == StringTable5.Lookup(-844755432) && clone.Attributes.ContainsKey(attribute.Key.ToString()))
						{
							clone.Attributes[StringTable5.Lookup(-844755432)] = attribute.Value + StringTable5.Lookup(-844756260) + clone.Attributes[StringTable5.Lookup(-844755432)];
						}
						if (attribute.Key.ToString() == StringTable5.Lookup(-844994138) && clone.Attributes.ContainsKey(attribute.Key.ToString()))
						{
							clone.Attributes.Remove(attribute.Key.ToString());
						}
						if (!clone.Attributes.ContainsKey(attribute.Key.ToString()))
						{
							clone.Attributes.Add(attribute.Key.ToString(), attribute.Value.ToString());
						}
					}
					child = clone;
					fromReference = true;
					// fromReference is reset at the top of each pass, so only this child is
					// flagged. PropagateAttributes runs with replace set, so the clone's children
					// take the merged values.
					PropagateAttributes(child, size, true);
				}
				// Elements with this name that point to a registered element are not rendered
				// themselves.
				if (child.Name == StringTable5.Lookup(-845110208) && child.Attributes.ContainsKey(StringTable5.Lookup(-844916108)) && svgRenderer.GetStyleApplier().GetNamedElements().ContainsKey(child.Attributes[StringTable5.Lookup(-844916108)].ToString().Replace(StringTable5.Lookup(-844751025), string.Empty)))
				{
					continue;
				}
				// Definitions are registered here too, matching either the name or its lower-case
				// form; the first one for an id is kept.
				if (child.Name == StringTable5.Lookup(-844942433) || child.Name == StringTable5.Lookup(-844942433).ToLower())
				{
					if (!svgRenderer.GetDefinitions().ContainsKey(child.Attributes[StringTable5.Lookup(-844728622)]))
					{
						svgRenderer.GetDefinitions().Add(child.Attributes[StringTable5.Lookup(-844728622)], child);
					}
				}
				else if (child.Name == StringTable5.Lookup(-844785490))
				{
					CollectDefinitions(child);
				}
				else
				{
					if (child.Name == StringTable5.Lookup(-844747323))
					{
						continue;
					}
					GroupElement2 parentGroup = target;
					if (child.Name == StringTable5.Lookup(-844755262))
					{
						if (child.Attributes.ContainsKey(StringTable5.Lookup(-844954574)))
						{
							GroupElement2 clipGroup = new GroupElement2();
							clipGroup.SetClipPath(svgRenderer.BuildClipPath(size, child));
							target.Add(clipGroup);
							if (clipGroup.GetClipPath() != null && child.Attributes.ContainsKey(StringTable5.Lookup(-844755432)))
							{
								clipGroup.GetClipPath().SetTransform(MatrixConverter.ToTransform(transformer.BuildMatrix(child.Attributes[StringTable5.Lookup(-844755432)].ToString(), size)));
							}
							target = clipGroup;
						}
						string firstProperty = string.Empty;
						string secondProperty = string.Empty;
						// The || short-circuits: when the first attribute is found, the second is
						// not read, so secondProperty stays empty and only the first is set on the
						// new group.
						if (child.Attributes.TryGetValue(StringTable5.Lookup(-844174088), out firstProperty) || child.Attributes.TryGetValue(StringTable5.Lookup(-844174189), out secondProperty))
						{
							GroupElement2 propertyGroup = new GroupElement2();
							if (!string.IsNullOrEmpty(firstProperty))
							{
								propertyGroup.GetProperties().Set(StringTable5.Lookup(-844174088), FluentWriter.Capitalize(firstProperty));
							}
							if (!string.IsNullOrEmpty(secondProperty))
							{
								propertyGroup.GetProperties().Set(StringTable5.Lookup(-844174189), secondProperty);
							}
							target.Add(propertyGroup);
							target = propertyGroup;
						}
					}
					else
					{
						// Mask elements are built and registered but not drawn in place, and their
						// children are not walked here.
						if (child.Name == StringTable5.Lookup(-844711913))
						{
							BuildMask(child, size);
							continue;
						}
						RenderElement(child, target, size, fromReference, true);
					}
					// The recursion uses the possibly replaced target, so the child's descendants
					// land inside its clip or property group.
					RenderChildren(child, target, ref size);
					target = parentGroup;
				}
			}
		}
		catch (Exception)
		{
		}
	}

	/// <summary>
	/// Renders the children into a fresh group and wraps it in an AncestorNode with the element's
	/// id and no alignment. size is this method's own copy, so width and height changes made while
	/// rendering the mask do not reach the caller. The id attribute is read directly, and Add
	/// throws if a mask with that id is already registered.
	/// </summary>
	private AncestorNode BuildMask(ElementNode7 element, SizeF size)
	{
		GroupElement2 content = new GroupElement2();
		RenderChildren(element, content, ref size);
		string id = element.Attributes[StringTable5.Lookup(-844728622)];
		AncestorNode mask = new AncestorNode(new Element4[0]);
		mask.SetAlignment(Alignment3.None);
		mask.SetId(id);
		mask.Add(content);
		masksById.Add(id, mask);
		return mask;
	}

	/// <summary>
	/// Returns false only when a declaration with one name has a value containing none of three
	/// substrings. A declaration without the separator has an empty value, so if its name matches,
	/// the element is not rendered. An element with no style attribute is renderable.
	/// </summary>
	private bool IsRenderable(ElementNode7 element)
	{
		if (!element.Attributes.ContainsKey(StringTable5.Lookup(-844747323)))
		{
			return true;
		}
		string value;
		foreach (string declaration in element.Attributes[StringTable5.Lookup(-844747323)].ToString().Split(new string[1] { StringTable5.Lookup(-844749501) }, StringSplitOptions.RemoveEmptyEntries))
		{
			string[] parts = declaration.Split(new string[1] { StringTable5.Lookup(-844756051) }, StringSplitOptions.RemoveEmptyEntries);
			string name = parts[0].Trim();
			value = string.Empty;
			if (parts.Length > 1)
			{
				value = parts[1].Trim();
			}
			if (name == StringTable5.Lookup(-845007488) && !value.Contains(StringTable5.Lookup(-844785155)) && !value.Contains(StringTable5.Lookup(-844726744)) && !value.Contains(StringTable5.Lookup(-844998182)))
			{
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// Dispatches one element by name. An element with an id is registered before the renderability
	/// check, so even hidden elements can be referenced. A mask reference wraps target in a masked
	/// group holding the mask, building the mask from the named element on first use. Exceptions
	/// are swallowed, so a failing element adds nothing further.
	/// </summary>
	internal void RenderElement(ElementNode7 element, GroupElement2 target, SizeF size, bool fromReference, bool topLevel)
	{
		try
		{
			if (element.Attributes.ContainsKey(StringTable5.Lookup(-844728622)))
			{
				// Replace removes every occurrence of the prefix string, not only a leading one.
				string key = element.Attributes[StringTable5.Lookup(-844728622)].ToString().Replace(StringTable5.Lookup(-844751025), string.Empty);
				if (!svgRenderer.GetStyleApplier().GetNamedElements().ContainsKey(key))
				{
					svgRenderer.GetStyleApplier().GetNamedElements().Add(key, element);
				}
			}
			if (!IsRenderable(element))
			{
				return;
			}
			if (element.Attributes.ContainsKey(StringTable5.Lookup(-844711913)))
			{
				string maskId = svgRenderer.ExtractReferenceId(element.Attributes[StringTable5.Lookup(-844711913)].ToString());
				AncestorNode mask = null;
				ElementNode7 maskElement = null;
				if (!masksById.TryGetValue(maskId, out mask))
				{
					if (svgRenderer.GetStyleApplier().GetNamedElements().TryGetValue(maskId, out maskElement))
					{
						mask = BuildMask(maskElement, size);
					}
				}
				if (mask != null)
				{
					GroupElement2 maskedGroup = new GroupElement2();
					maskedGroup.SetIsMasked(true);
					maskedGroup.Add(mask);
					target.Add(maskedGroup);
					target = maskedGroup;
				}
			}
			if (element.Name == null)
			{
				return;
			}
			// The name-to-case table is built once into a static field on first use. Names not in
			// it map to -1, which matches no case, so such elements are ignored.
			if (FontMetricTables.FontMetricTable09 == null)
			{
				FontMetricTables.FontMetricTable09 = new Dictionary<string, int>(15)
				{
					{
						StringTable5.Lookup(-844883722),
						0
					},
					{
						StringTable5.Lookup(-844863555),
						1
					},
					{
						StringTable5.Lookup(-844991426),
						2
					},
					{
						StringTable5.Lookup(-844764385),
						3
					},
					{
						StringTable5.Lookup(-844749298),
						4
					},
					{
						StringTable5.Lookup(-844939777),
						5
					},
					{
						StringTable5.Lookup(-844994159),
						6
					},
					{
						StringTable5.Lookup(-844942560),
						7
					},
					{
						StringTable5.Lookup(-844942542),
						8
					},
					{
						StringTable5.Lookup(-844991376),
						9
					},
					{
						StringTable5.Lookup(-844372038),
						10
					},
					{
						StringTable5.Lookup(-844711529),
						11
					},
					{
						StringTable5.Lookup(-845128987),
						12
					},
					{
						StringTable5.Lookup(-844939683),
						13
					},
					{
						StringTable5.Lookup(-844715379),
						14
					}
				};
			}
			switch (FontMetricTables.FontMetricTable09.ContainsKey(element.Name) ? FontMetricTables.FontMetricTable09[element.Name] : (-1))
			{
			case 0:
				RenderNothing(element);
				break;
			case 1:
				svgRenderer.RenderFilledShape(element, target, size, fromReference);
				break;
			case 2:
				svgRenderer.RenderLine(element, target, size);
				break;
			case 3:
				RenderImage(element, target, size);
				break;
			case 4:
				svgRenderer.RenderRectangleElement(element, target, size);
				break;
			case 5:
				ExtractTextContent(element);
				break;
			case 6:
				svgRenderer.RenderElement(element, target, size);
				break;
			case 7:
				svgRenderer.RenderPathGroup(element, target, size, true);
				break;
			case 8:
				svgRenderer.RenderPathGroup(element, target, size, false);
				break;
			case 9:
				svgRenderer.RenderPolygon(element, target, size, topLevel);
				break;
			// This case draws only under particular parent names; under any other parent nothing
			// is drawn.
			case 10:
				if (element.Parent.Name == StringTable5.Lookup(-844711529) || element.Parent.Name == StringTable5.Lookup(-845128987))
				{
					textRenderer.RenderElement(element, target, size);
				}
				if (element.Parent.Name == StringTable5.Lookup(-844942397))
				{
					textRenderer.RenderLabel(element, target, size);
				}
				break;
			// This name resets the text renderer's base x and positions, and adds nothing to
			// target.
			case 11:
				textRenderer.SetBaseX(0f);
				textRenderer.ResetPositions(element, size);
				break;
			case 12:
				textRenderer.RenderMappedGlyph(element, target, size);
				break;
			case 13:
				RenderReference(element, target, size, true);
				break;
			// Renders each child except those with one name, using the same flags and the same
			// target.
			case 14:
				foreach (ElementNode7 child in element.GetChildren())
				{
					if (child.Name != StringTable5.Lookup(-844994159))
					{
						RenderElement(child, target, size, fromReference, topLevel);
					}
				}
				break;
			}
		}
		catch (Exception)
		{
		}
	}

	/// <summary>
	/// Copies each listed attribute only where the destination lacks it, so the destination's own
	/// values win.
	/// </summary>
	private void CopyAttributes(ElementNode7 source, ElementNode7 destination, string[] names)
	{
		foreach (string key in names)
		{
			if (source.Attributes.ContainsKey(key) && !destination.Attributes.ContainsKey(key))
			{
				destination.Attributes.Add(key, source.Attributes[key]);
			}
		}
	}

	/// <summary>
	/// Works in two passes. The first registers every child that has the key attribute, copying
	/// position and size from the set onto children with one name; the second renders each pair
	/// element. A pair can therefore name an image listed after it.
	/// </summary>
	private void RenderImageSet(ElementNode7 element, GroupElement2 target, SizeF size)
	{
		for (int i = 0; i < element.GetChildren().Count; i++)
		{
			ElementNode7 child = element.GetChildren()[i];
			if (!child.Attributes.ContainsKey(StringTable5.Lookup(-845014896)))
			{
				continue;
			}
			if (child.Name == StringTable5.Lookup(-844939955))
			{
				CopyAttributes(element, child, new string[4]
				{
					StringTable5.Lookup(-844726322),
					StringTable5.Lookup(-844726311),
					StringTable5.Lookup(-844738425),
					StringTable5.Lookup(-844736841)
				});
			}
			imagesById[child.Attributes[StringTable5.Lookup(-845014896)]] = child;
		}
		for (int j = 0; j < element.GetChildren().Count; j++)
		{
			ElementNode7 child = element.GetChildren()[j];
			if (child.Name == StringTable5.Lookup(-844942411))
			{
				RenderImagePair(child, target, size);
			}
		}
	}

	/// <summary>
	/// Renders up to two images named by two attributes, each only when registered. A shared
	/// attribute on the pair overwrites that attribute on each image, and the change stays on the
	/// entry in imagesById.
	/// </summary>
	private void RenderImagePair(ElementNode7 element, GroupElement2 target, SizeF size)
	{
		if (element.Attributes.ContainsKey(StringTable5.Lookup(-844740166)) && imagesById.ContainsKey(element.Attributes[StringTable5.Lookup(-844740166)]))
		{
			ElementNode7 firstImage = imagesById[element.Attributes[StringTable5.Lookup(-844740166)].ToString()];
			if (element.Attributes.ContainsKey(StringTable5.Lookup(-845012626)))
			{
				firstImage.Attributes[StringTable5.Lookup(-845012626)] = element.Attributes[StringTable5.Lookup(-845012626)].ToString();
			}
			imageCounter++;
			RenderImage(firstImage, target, size);
		}
		if (element.Attributes.ContainsKey(StringTable5.Lookup(-844928285)) && imagesById.ContainsKey(element.Attributes[StringTable5.Lookup(-844928285)]))
		{
			ElementNode7 secondImage = imagesById[element.Attributes[StringTable5.Lookup(-844928285)].ToString()];
			if (element.Attributes.ContainsKey(StringTable5.Lookup(-845012626)))
			{
				secondImage.Attributes[StringTable5.Lookup(-845012626)] = element.Attributes[StringTable5.Lookup(-845012626)].ToString();
			}
			// Only the second image of a pair gets an explicit Order.
			secondImage.Order = imageCounter;
			imageCounter++;
			RenderImage(secondImage, target, size);
		}
	}

	/// <summary>
	/// Renders the named element with fromReference false. When a second attribute is present, its
	/// extracted id must name a registered element; otherwise the indexer throws and the catch ends
	/// the call.
	/// </summary>
	internal void RenderReference(ElementNode7 element, GroupElement2 target, SizeF size, bool fromReference)
	{
		try
		{
			string reference = string.Empty;
			if (element.Attributes.ContainsKey(StringTable5.Lookup(-844916108)))
			{
				// As in RenderElement, every occurrence of the prefix string is removed.
				reference = element.Attributes[StringTable5.Lookup(-844916108)].ToString().Replace(StringTable5.Lookup(-844751025), string.Empty);
			}
			if (svgRenderer.GetStyleApplier().GetNamedElements().ContainsKey(reference))
			{
				ElementNode7 referenced = svgRenderer.GetStyleApplier().GetNamedElements()[reference];
				RenderElement(referenced, target, size, false, true);
			}
			if (element.Attributes.ContainsKey(StringTable5.Lookup(-844736820)))
			{
				string key = svgRenderer.ExtractReferenceId(element.Attributes[StringTable5.Lookup(-844736820)].ToString());
				RenderImageSet(svgRenderer.GetStyleApplier().GetNamedElements()[key], target, size);
			}
		}
		catch (Exception)
		{
		}
	}

	/// <summary>
	/// Case 0 in RenderElement calls this, so elements with that name draw nothing.
	/// </summary>
	internal void RenderNothing(ElementNode7 element)
	{
	}

	/// <summary>
	/// Reads position, size, image data and transform, then adds a group with an ImageElement5
	/// sized by fitting the image's pixel box into the width and height. Each case reads its
	/// attribute from the dictionary directly, so attribute order does not matter.
	/// </summary>
	internal void RenderImage(ElementNode7 element, GroupElement2 target, SizeF size)
	{
		try
		{
			float x = 0f;
			float y = 0f;
			float width = 0f;
			float height = 0f;
			byte[] data = new byte[0];
			TransformMatrix2 transform = new TransformMatrix2();
			foreach (KeyValuePair<string, string> attribute in element.Attributes)
			{
				if (attribute.Key.ToString() == null)
				{
					continue;
				}
				if (FontMetricTables.FontMetricTable10 == null)
				{
					FontMetricTables.FontMetricTable10 = new Dictionary<string, int>(6)
					{
						{
							StringTable5.Lookup(-844726322),
							0
						},
						{
							StringTable5.Lookup(-844726311),
							1
						},
						{
							StringTable5.Lookup(-844738425),
							2
						},
						{
							StringTable5.Lookup(-844736841),
							3
						},
						{
							StringTable5.Lookup(-844916108),
							4
						},
						{
							StringTable5.Lookup(-844755432),
							5
						}
					};
				}
				if (!FontMetricTables.FontMetricTable10.TryGetValue(attribute.Key, out int index))
				{
					continue;
				}
				switch (index)
				{
				case 0:
					x = lengthConverter.ConvertLength(element.Attributes[StringTable5.Lookup(-844726322)].ToString(), StringTable5.Lookup(-844726322), element);
					break;
				case 1:
					y = lengthConverter.ConvertLength(element.Attributes[StringTable5.Lookup(-844726311)].ToString(), StringTable5.Lookup(-844726311), element);
					break;
				case 2:
					width = lengthConverter.ConvertLength(element.Attributes[StringTable5.Lookup(-844738425)].ToString(), StringTable5.Lookup(-844738425), element);
					break;
				case 3:
					height = lengthConverter.ConvertLength(element.Attributes[StringTable5.Lookup(-844736841)].ToString(), StringTable5.Lookup(-844736841), element);
					break;
				case 4:
					data = uriResolver.GetResource(baseUri, element.Attributes[StringTable5.Lookup(-844916108)].ToString(), new RequestHeaderCollection()).Data;
					break;
				case 5:
					transform = MatrixConverter.ToTransform(transformer.BuildMatrix(element.Attributes[StringTable5.Lookup(-844755432)].ToString(), size));
					break;
				}
			}
			// Without image data, nothing is added to target.
			if (data.Length <= 0)
			{
				return;
			}
			GroupElement2 imageGroup = new GroupElement2();
			imageGroup.SetTransform(transform);
			GetImageSize(data, out float imageWidth, out float imageHeight);
			SizeF imageSize = new SizeF(imageWidth, imageHeight);
			float[] viewBox = new float[4]
			{
				0f,
				0f,
				imageWidth,
				imageHeight
			};
			string aspectRatio = StringTable5.Lookup(-844916451);
			if (element.Attributes.ContainsKey(StringTable5.Lookup(-844925304)))
			{
				aspectRatio = element.Attributes[StringTable5.Lookup(-844925304)];
			}
			// The pixel box (0, 0, imageWidth, imageHeight) goes through ComputeViewBoxTransform
			// with the aspect setting; the mapped rectangle gives the drawn size and an offset
			// added to x and y.
			TransformMatrix2 fitTransform = transformer.ComputeViewBoxTransform(viewBox, width, height, aspectRatio);
			RectangleF bounds = new RectangleF(0f, 0f, imageSize.Width, imageSize.Height);
			bounds = fitTransform.TransformRectangle(bounds);
			imageGroup.Add(new ImageElement5(new PointF(x + bounds.X, y + bounds.Y), bounds.Size, data));
			target.Add(imageGroup);
		}
		catch (Exception)
		{
		}
	}

	/// <summary>
	/// Decodes the bytes with System.Drawing.Bitmap only to read their pixel dimensions; data it
	/// cannot decode throws, and RenderImage catches that.
	/// </summary>
	private static void GetImageSize(byte[] data, out float width, out float height)
	{
		using (System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(new MemoryStream(data)))
		{
			width = bitmap.Width;
			height = bitmap.Height;
		}
	}

	internal void ExtractTextContent(ElementNode7 element)
	{
		try
		{
			string text = string.Empty;
			if (element.Attributes.ContainsKey(StringTable5.Lookup(-844927847)))
			{
				text = element.Attributes[StringTable5.Lookup(-844927847)].ToString();
			}
		}
		catch (Exception)
		{
		}
	}

	/// <summary>
	/// Replaces four sequences with Environment.NewLine one after another, each working on the
	/// previous result, so the output uses the platform's line ending.
	/// </summary>
	internal string NormalizeLineBreaks(string text)
	{
		string normalized = text.Replace(StringTable5.Lookup(-844702103), Environment.NewLine).Replace(StringTable5.Lookup(-844753817), Environment.NewLine).Replace(StringTable5.Lookup(-844753847), Environment.NewLine)
			.Replace(StringTable5.Lookup(-844753803), Environment.NewLine);
		return normalized;
	}
}
