/*
 * Builds one combined XML document from several XML parts stored as archive entries, then wraps it
 * with its stylesheets, images and fonts into an HtmlCssContext. MergeHtmlDocument walks the
 * requested items in order and loads each matching part. It rewrites the part's resource
 * references, copies its content into a new section under a shared container, and moves link
 * elements into one shared target element without duplicates. The first matching part also
 * supplies the root and top-level elements of the result. BuildContext then moves inline vector
 * images out into image resources, caches the document text and loads the other archive entries
 * named in the resource groups.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using Aspose.Zip;
using GalnoRas.Editor.HtmlCss.Resources;
using GalnoRas.Editor.HtmlCss.Resources.Fonts;
using GalnoRas.Editor.HtmlCss.Resources.Images;
using GalnoRas.Editor.HtmlCss.Resources.Images.Vector;
using GalnoRas.Editor.HtmlCss.Resources.Textual;

internal static class HtmlResourceMerger
{
    /// <summary>
    /// Items whose font family has no entry in the named-items dictionary are skipped, so the
    /// result holds only parts that both the item list and the resource groups name. The
    /// descriptor's font family serves as the archive entry key and as a path whose directory
    /// anchors relative links, and its font name labels the part's section. If no item matches,
    /// merged stays null and the method throws rather than return an empty document.
    /// </summary>
    internal static HtmlCssDocument MergeHtmlDocument(ElementInfo info, StyleSelectorGroups resources, Dictionary<string, ArchiveEntry> entries)
    {
        if (resources == null)
        {
            throw new ArgumentNullException(StringResolver.bsm(-1069087508));
        }
        if (info == null)
        {
            throw new ArgumentNullException(StringResolver.bsm(-1069087495));
        }

        XmlDocument merged = null;
        XmlElement container = null;

        int index;
        for (index = 0; index < info.GetItems().Count; index++)
        {
            // Without a license the loop stops at index 5, so at most the first five items are
            // considered.
            if (!LicenseLoader2.IsLicensed() && index == 5)
            {
                break;
            }
            StyleOptions item = info.GetItems()[index];
            if (resources.GetNamedItems().ContainsKey(item.GetFontFamily()))
            {
                FontDescriptor descriptor = resources.GetNamedItems()[item.GetFontFamily()];
                XmlDocument part = new XmlDocument();
                // With no resolver set, loading the part cannot fetch external DTDs or entities.
                part.XmlResolver = null;
                using (Stream partStream = entries[descriptor.GetFontFamily()].Open())
                {
                    part.Load(partStream);
                }
                // References are rewritten in the part before anything is copied, so the imported
                // nodes already carry the rewritten values.
                ResolveResourceReferences(part.GetElementsByTagName(StringResolver.bsm(-1069087498)), resources.GetNamedItems());
                // Only the first matching part builds the skeleton of the result. Later parts add
                // sections and target-element content but never new top-level elements.
                if (merged == null)
                {
                    merged = new XmlDocument();
                    XmlNodeList roots = part.GetElementsByTagName(StringResolver.bsm(-1069087602));
                    foreach (XmlNode root in roots)
                    {
                        // The import is shallow, so the root's attributes come across but none of
                        // its children. The children that matter are copied separately below.
                        XmlNode importedRoot = merged.ImportNode(root, false);
                        merged.AppendChild(importedRoot);
                    }
                    if (roots.Count == 0)
                    {
                        XmlElement newRoot = merged.CreateElement(StringResolver.bsm(-1069087602));
                        merged.AppendChild(newRoot);
                    }
                    XmlNodeList heads = part.GetElementsByTagName(StringResolver.bsm(-1069087589));
                    foreach (XmlNode head in heads)
                    {
                        // These elements are imported deep, with all their descendants, and placed
                        // directly under the new root.
                        XmlNode importedHead = merged.ImportNode(head, true);
                        if (merged.DocumentElement != null)
                        {
                            merged.DocumentElement.AppendChild(importedHead);
                        }
                    }
                    if (heads.Count == 0)
                    {
                        XmlElement newHead = merged.CreateElement(StringResolver.bsm(-1069087589));
                        if (merged.DocumentElement != null)
                        {
                            merged.DocumentElement.AppendChild(newHead);
                        }
                    }
                    // The container created here receives one section for each merged part, in the
                    // order of the item list.
                    container = merged.CreateElement(StringResolver.bsm(-1069087600));
                    if (merged.DocumentElement != null)
                    {
                        merged.DocumentElement.AppendChild(container);
                    }
                    // Link elements that came in with the deep import belong to the first part, so
                    // they are resolved against that part's directory.
                    ResolveRelativeUrls(merged.GetElementsByTagName(StringResolver.bsm(-1069087571)), Path.GetDirectoryName(descriptor.GetFontFamily()));
                }
                XmlElement section = merged.CreateElement(StringResolver.bsm(-1069087558));
                section.SetAttribute(StringResolver.bsm(-1069087564), descriptor.GetFontName());
                container.AppendChild(section);
                XmlNodeList partContainers = part.GetElementsByTagName(StringResolver.bsm(-1069087600));
                // A part without a container element is copied whole: its document element becomes
                // the section's only child, and the link and target merging below is skipped for
                // it.
                if (partContainers.Count == 0)
                {
                    if (part.DocumentElement != null)
                    {
                        XmlNode importedDocument = merged.ImportNode(part.DocumentElement, true);
                        section.AppendChild(importedDocument);
                    }
                    continue;
                }
                XmlNode partContainer = partContainers[0];
                XmlAttributeCollection attributes = partContainer.Attributes;
                if (attributes != null)
                {
                    // The source container's attributes are moved onto the section. An attribute
                    // with the same name as the one set above replaces it, because appending to an
                    // attribute collection removes an existing attribute of that name.
                    foreach (XmlAttribute attribute in attributes)
                    {
                        XmlAttribute importedAttribute = merged.ImportNode(attribute, true) as XmlAttribute;
                        if (importedAttribute != null)
                        {
                            section.Attributes.Append(importedAttribute);
                        }
                    }
                }
                foreach (XmlNode child in partContainer.ChildNodes)
                {
                    XmlNode importedChild = merged.ImportNode(child, true);
                    section.AppendChild(importedChild);
                }
                // The shared target is the first element of this tag in the merged document. It
                // exists because the skeleton step either imported one or created one.
                XmlElement targetElement = (XmlElement)merged.GetElementsByTagName(StringResolver.bsm(-1069087589))[0];
                XmlNodeList links = part.GetElementsByTagName(StringResolver.bsm(-1069087571));
                // Relative links are resolved against this part's own directory before the
                // duplicate check, so links from different folders are compared by their resolved
                // values.
                ResolveRelativeUrls(links, Path.GetDirectoryName(descriptor.GetFontFamily()));
                foreach (XmlElement link in links)
                {
                    AppendMissingNode(targetElement, link);
                }
                // Elements of a second tag go into the same target with the same duplicate check,
                // but their URLs are not resolved.
                foreach (XmlElement element in part.GetElementsByTagName(StringResolver.bsm(-1069087677)))
                {
                    AppendMissingNode(targetElement, element);
                }
            }
        }
        if (merged != null)
        {
            // BuildContext changes the merged document in place by extracting vector images before
            // the resources are resolved.
            return HtmlResourceResolver.ResolveDocumentResources(BuildContext(merged, resources, entries), null);
        }
        throw new ArgumentNullException(StringResolver.bsm(-1069087649), StringResolver.bsm(-1069087633));
    }

    /// <summary>
    /// First replaces inline vector elements with image references, then rewrites every
    /// self-closing element that is not a void element. Setting InnerText to an empty string gives
    /// the clone an empty text child, so the clone is no longer written in the short self-closing
    /// form. Void elements, which include the replacement tag and the link tag, keep the short
    /// form.
    /// </summary>
    internal static void ExtractSvgImages(XmlDocument document, List<IImageResource> images)
    {
        ReplaceSvgElements(document, images);
        List<XmlElement> emptyElements = new List<XmlElement>();
        CollectEmptyElements(document.DocumentElement, emptyElements);
        foreach (XmlElement element in emptyElements)
        {
            if (!IsVoidElement(element.Name))
            {
                XmlNode clone = element.CloneNode(true);
                clone.InnerText = string.Empty;
                if (element.ParentNode != null)
                {
                    element.ParentNode.ReplaceChild(clone, element);
                }
            }
        }
    }

    private static void ReplaceSvgElements(XmlDocument document, ICollection<IImageResource> images)
    {
        XmlNodeList svgNodes = document.GetElementsByTagName(StringResolver.bsm(-1069087481));
        // The live node list is copied first, because replacing nodes while enumerating it would
        // change the list under the loop.
        List<XmlNode> nodes = new List<XmlNode>();
        foreach (XmlNode svgNode in svgNodes)
        {
            nodes.Add(svgNode);
        }
        foreach (XmlNode node in nodes)
        {
            // A new GUID names each extracted image. The replacement's attribute holds that GUID
            // plus a fixed suffix, which ties the reference in the markup to the image added to
            // the collection.
            string id = Guid.NewGuid().ToString();
            IImageResource image =
                new SvgImage(id,
                    node.OuterXml);
            images.Add(image);
            XmlElement replacement = document.CreateElement(StringResolver.bsm(-1069087629));
            XmlAttribute source = document.CreateAttribute(StringResolver.bsm(-1069087735));
            source.Value = id + StringResolver.bsm(-1069087737);
            replacement.Attributes.Append(source);
            if (node.ParentNode != null)
            {
                node.ParentNode.ReplaceChild(replacement, node);
            }
        }
    }

    /// <summary>
    /// Walks the tree depth-first in document order. Non-element children become null through the
    /// as cast and stop at the first check, so text and comment nodes are skipped.
    /// </summary>
    private static void CollectEmptyElements(XmlElement element, ICollection<XmlElement> result)
    {
        if (element == null)
        {
            return;
        }
        if (element.IsEmpty)
        {
            result.Add(element);
        }
        if (!element.HasChildNodes)
        {
            return;
        }
        foreach (object child in element.ChildNodes)
        {
            CollectEmptyElements(child as XmlElement, result);
        }
    }

    /// <summary>
    /// Matches the name, ignoring case, against a fixed list of fourteen tag names. Any other name
    /// returns false.
    /// </summary>
    private static bool IsVoidElement(string name)
    {
        if (name.Equals(StringResolver.bsm(-1069087716), StringComparison.InvariantCultureIgnoreCase))
        {
            return true;
        }
        if (name.Equals(StringResolver.bsm(-1069087701), StringComparison.InvariantCultureIgnoreCase))
        {
            return true;
        }
        if (name.Equals(StringResolver.bsm(-1069087712), StringComparison.InvariantCultureIgnoreCase))
        {
            return true;
        }
        if (name.Equals(StringResolver.bsm(-1069087683), StringComparison.InvariantCultureIgnoreCase))
        {
            return true;
        }
        if (name.Equals(StringResolver.bsm(-1069086773), StringComparison.InvariantCultureIgnoreCase))
        {
            return true;
        }
        if (name.Equals(StringResolver.bsm(-1069086777), StringComparison.InvariantCultureIgnoreCase))
        {
            return true;
        }
        if (name.Equals(StringResolver.bsm(-1069087629), StringComparison.InvariantCultureIgnoreCase))
        {
            return true;
        }
        if (name.Equals(StringResolver.bsm(-1069086754), StringComparison.InvariantCultureIgnoreCase))
        {
            return true;
        }
        if (name.Equals(StringResolver.bsm(-1069087571), StringComparison.InvariantCultureIgnoreCase))
        {
            return true;
        }
        if (name.Equals(StringResolver.bsm(-1069086742), StringComparison.InvariantCultureIgnoreCase))
        {
            return true;
        }
        if (name.Equals(StringResolver.bsm(-1069086745), StringComparison.InvariantCultureIgnoreCase))
        {
            return true;
        }
        if (name.Equals(StringResolver.bsm(-1069086733), StringComparison.InvariantCultureIgnoreCase))
        {
            return true;
        }
        if (name.Equals(StringResolver.bsm(-1069086834), StringComparison.InvariantCultureIgnoreCase))
        {
            return true;
        }
        return name.Equals(StringResolver.bsm(-1069086822), StringComparison.InvariantCultureIgnoreCase);
    }

    /// <summary>
    /// Rewrites the chosen attribute in place on each element whose value is not a well-formed
    /// absolute URI. The value is combined with directory and passed through
    /// PathUtil.GetRelativePath. For example, directory "text" and value "../css/a.css" combine to
    /// text, "..", "css" and "a.css", joined with the platform separator, and that combined path is
    /// what gets passed on. Absolute URIs and elements without the attribute are left alone. The
    /// method returns false on every path.
    /// </summary>
    internal static bool ResolveRelativeUrls(XmlNodeList elements, string directory)
    {
        if (elements == null || elements.Count == 0)
        {
            return false;
        }
        foreach (XmlElement element in elements)
        {
            if (element.HasAttribute(StringResolver.bsm(-1069086832)))
            {
                string url = element.GetAttribute(StringResolver.bsm(-1069086832));
                if (!Uri.IsWellFormedUriString(url, UriKind.Absolute))
                {
                    string resolved = PathUtil.GetRelativePath(Path.Combine(directory, url));
                    element.SetAttribute(StringResolver.bsm(-1069086832), resolved);
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Returns true only when node was imported and appended because no equal element was found. An
    /// empty target takes node at once without any comparison and still returns false. A target
    /// with no owner document never gets the duplicate-checked append.
    /// </summary>
    internal static bool AppendMissingNode(XmlElement target, XmlElement node)
    {
        if (target == null)
        {
            return false;
        }
        if (target.ChildNodes.Count == 0)
        {
            target.AppendChild(target.OwnerDocument != null ? target.OwnerDocument.ImportNode(node, true) : node);
            return false;
        }
        // Candidates are all descendants of target with the same tag name, not only its direct
        // children.
        XmlNodeList candidates = target.GetElementsByTagName(node.Name);
        bool found = false;
        foreach (XmlElement candidate in candidates)
        {
            if (candidate.InnerXml.Equals(node.InnerXml, StringComparison.InvariantCultureIgnoreCase))
            {
                found = true;
            }
            // A candidate counts as a duplicate when neither element has attributes, or when both
            // have the same number of attributes and each of node's attributes exists on the
            // candidate with a value that is equal when case is ignored. For example, a node with
            // a="X" matches a candidate with a="x", but not a candidate with a="x" and b="y".
            if (!candidate.HasAttributes && !node.HasAttributes)
            {
                found = true;
                break;
            }
            else if (candidate.Attributes.Count != node.Attributes.Count)
            {
                found = false;
            }
            else
            {
                foreach (XmlAttribute attribute in node.Attributes)
                {
                    if (!candidate.HasAttribute(attribute.Name))
                    {
                        found = false;
                        break;
                    }
                    // The loop stops at the first attribute whose value differs, so a later match
                    // cannot hide it.
                    found = candidate.Attributes[attribute.Name].Value.Equals(attribute.Value, StringComparison.InvariantCultureIgnoreCase);
                    if (!found)
                    {
                        break;
                    }
                }
                if (found)
                {
                    break;
                }
            }
        }
        if (found)
        {
            return false;
        }
        if (target.OwnerDocument == null)
        {
            return false;
        }
        XmlNode imported = target.OwnerDocument.ImportNode(node, true);
        target.AppendChild(imported);
        return true;
    }

    /// <summary>
    /// Rewrites the chosen attribute on each element in one of three ways. Absolute http URIs are
    /// written back unchanged. Values that contain a fixed marker keep only the text from the
    /// marker's first occurrence onward. Any other value is matched by file name, ignoring case,
    /// against the descriptors; on the first match it is replaced by the marker followed by that
    /// descriptor's font name. Values that match none of these stay as they are. Absolute URIs with
    /// other schemes, such as https, fall through to the marker and file-name steps.
    /// </summary>
    private static void ResolveResourceReferences(IEnumerable elements, Dictionary<string, FontDescriptor> descriptors)
    {
        if (descriptors == null)
        {
            return;
        }
        if (elements == null)
        {
            return;
        }
        string url;
        foreach (XmlElement element in elements)
        {
            if (element.HasAttributes && element.HasAttribute(StringResolver.bsm(-1069086832)))
            {
                url = element.GetAttribute(StringResolver.bsm(-1069086832));
                Uri uri;
                if (Uri.TryCreate(url, UriKind.Absolute, out uri) && uri.Scheme == Uri.UriSchemeHttp)
                {
                    element.SetAttribute(StringResolver.bsm(-1069086832), url);
                }
                else if (url.Contains(StringResolver.bsm(-1069086803)))
                {
                    element.SetAttribute(StringResolver.bsm(-1069086832),
                        url.Substring(url.IndexOf(StringResolver.bsm(-1069086803), StringComparison.InvariantCultureIgnoreCase)));
                }
                else
                {
                    foreach (FontDescriptor descriptor in descriptors.Values)
                    {
                        if (Path.GetFileName(descriptor.GetFontFamily())
                            .Equals(Path.GetFileName(url), StringComparison.InvariantCultureIgnoreCase))
                        {
                            element.SetAttribute(StringResolver.bsm(-1069086832), StringResolver.bsm(-1069086803) + descriptor.GetFontName());
                            break;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Creates the context with a new GUID and last-wins merge settings, then fills it in a fixed
    /// order. Vector images are extracted from the document first. The document text is cached
    /// after that extraction, so it holds the image references. Text, image and font resources from
    /// the three descriptor groups follow. Descriptors whose entry is not in the archive are
    /// skipped without error.
    /// </summary>
    private static HtmlCssContext BuildContext(XmlDocument document, StyleSelectorGroups resources,
        IDictionary<string, ArchiveEntry> entries)
    {
        if (document == null)
        {
            throw new ArgumentNullException(StringResolver.bsm(-1069086811));
        }
        if (resources == null)
        {
            throw new ArgumentNullException(StringResolver.bsm(-1069086796));
        }
        if (entries == null)
        {
            throw new ArgumentNullException(StringResolver.bsm(-1069086911));
        }
        HtmlCssContext context =
            new HtmlCssContext(Guid.NewGuid().ToString(), new MergeSettings(MergeSettings.MergeMode.MergeLastWins));
        ExtractSvgImages(document, context.GetImages());
        context.SetCachedText(document.OuterXml);
        if (resources.GetCornerItems() != null)
        {
            foreach (FontDescriptor textual in resources.GetCornerItems())
            {
                string textName = Path.GetFileName(textual.GetFontFamily());
                TextType textType = (TextType) ResourceTypeDetector.DetectTypeFromFilename(textual.GetFontFamily());
                if (textual.GetFontFamily() != null && entries.ContainsKey(textual.GetFontFamily()))
                {
                    using (StreamReader reader = new StreamReader(entries[textual.GetFontFamily()].Open()))
                    {
                        // A fixed substring is removed from the whole file text before the
                        // resource is built. Only results that are CssText are kept, and other
                        // text types are dropped.
                        CssText css = TextResourceFactory.CreateTextResource(reader.ReadToEnd().Replace(StringResolver.bsm(-1069086882), string.Empty), textName, textType) as CssText;
                        if (css != null)
                        {
                            context.GetCssTexts().Add(css);
                        }
                    }
                }
            }
        }
        if (resources.GetSideItems() != null)
        {
            foreach (FontDescriptor imageDescriptor in resources.GetSideItems())
            {
                string imageName = Path.GetFileName(imageDescriptor.GetFontFamily());
                ImageType imageType = (ImageType) ResourceTypeDetector.DetectTypeFromFilename(imageDescriptor.GetFontFamily());
                if (imageDescriptor.GetFontFamily() != null && entries.ContainsKey(imageDescriptor.GetFontFamily()))
                {
                    // The entry is copied into a memory stream first, so the image loader reads an
                    // in-memory copy rather than the archive stream.
                    MemoryStream imageStream = new MemoryStream();
                    StreamUtilities.CopyStream(entries[imageDescriptor.GetFontFamily()].Open(), imageStream, false);
                    IImageResource image = ImageLoader.LoadImage(imageStream, imageName, imageType, false);
                    if (image != null)
                    {
                        // An image that the loader returns already disposed is treated as an
                        // error, and the message names its type and file name.
                        if (image.IsDisposed)
                        {
                            throw new InvalidOperationException(
                                string.Format(StringResolver.bsm(-1069086867), image.GetType().FullName, image.FilenameWithExtension));
                        }
                        else
                        {
                            context.GetImages().Add(image);
                        }
                    }
                }
            }
        }
        if (resources.GetAngleItems() != null)
        {
            foreach (FontDescriptor fontDescriptor in resources.GetAngleItems())
            {
                string fontName = Path.GetFileName(fontDescriptor.GetFontFamily());
                IResourceType type = ResourceTypeDetector.DetectTypeFromFilename(fontDescriptor.GetFontFamily());
                // Fonts, unlike text and images, must have a detected type. A file name whose type
                // cannot be detected throws, even when the archive has no such entry.
                if (type == null)
                {
                    throw new InvalidOperationException(
                        string.Format(
                            StringResolver.bsm(-1069087035), (object)Path.GetFileName(fontDescriptor.GetFontFamily())));
                }
                FontType fontType = (FontType) type;
                if (fontDescriptor.GetFontFamily() != null && entries.ContainsKey(fontDescriptor.GetFontFamily()))
                {
                    MemoryStream fontStream = new MemoryStream();
                    StreamUtilities.CopyStream(entries[fontDescriptor.GetFontFamily()].Open(), fontStream, false);
                    FontResourceBase font = FontResourceLoader.LoadFontFromStream(fontStream, fontName, fontType);
                    if (font != null)
                    {
                        context.GetFonts().Add(font);
                    }
                }
            }
        }
        return context;
    }
}
