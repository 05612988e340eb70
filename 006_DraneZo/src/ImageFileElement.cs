/*
 * A layout element for an image stored as a resource file, built either from an open ResourceFile
 * or from XML that names the file. The XML path extracts the name from an attribute, resolves it
 * against the current resource path, opens its stream from the manifest and revalidates.
 * GetContent and Revalidate require a non-empty name and an open content stream. Copies share or
 * replace the content through CreateChild, and Reset closes the stream.
 */
using System;
using System.Drawing;
using System.IO;
using System.Text.RegularExpressions;
using System.Xml;

internal sealed partial class ImageFileElement : LayoutElement2
{
    internal ImageFileElement(ResourceRegistry4 drawingInternal, ResourceFile imageStreamInfo, RectangleF boundingBox,
        RectangleF visibleSize)
        : base(drawingInternal, boundingBox, visibleSize)
    {
        imageStreamInfo.EnsureNotClosed();
        content = imageStreamInfo;
    }

    internal ImageFileElement(XmlElement contentElement, ResourceRegistry4 drawingInternal)
        : base(drawingInternal)
    {
        LoadFromXml(contentElement);
        var keyValuePair = context3.GetCurrentOtherStack();
        // The relative name from XML is resolved against the resource path of the current stack
        // entry before the manifest lookup.
        fileName = ResourceTree.ResolvePath(keyValuePair.Value.GetResourcePath(), fileName);
        content = ResourceFile.FromStream(drawingInternal,
            context3.GetManifestOrThrow(fileName).OpenStream(), Path.GetExtension(fileName), false);
        Revalidate();
    }

    static ImageFileElement()
    {
        fileNamePattern = new Regex(StringDecoder2.GetString(1581242248), RegexOptions.IgnoreCase);
    }

    internal override void LoadFromXml(XmlElement contentElement)
    {
        fileName = ExtractFileName(SvgParser.GetStringAttribute(contentElement, StringDecoder2.GetString(1580252745),
            true));
        base.LoadFromXml(contentElement);
    }

    private string ExtractFileName(string text)
    {
        string result;
        // Text without the prefix is taken as the file name unchanged. Prefixed text that fails
        // the pattern is also kept whole, so only a match narrows it to the named group.
        if (!text.StartsWith(StringDecoder2.GetString(1580711842)))
        {
            result = text;
        }
        else
        {
            var match = fileNamePattern.Match(text);
            if (match.Success)
            {
                result = match.Groups[StringDecoder2.GetString(1581241946)].Value;
            }
            else
            {
                result = text;
            }
        }

        return result;
    }

    internal override void AcceptVisitor(ContentVisitorBase visitor)
    {
        visitor.OnStateChange(this);
    }

    public string GetFileName()
    {
        var result = fileName;
        return result;
    }

    internal void SetFileName(string value)
    {
        ValidateFileName(value);
        fileName = value;
    }

    public ResourceFile GetContent()
    {
        // Validity and an open stream are checked on every read, not only at load.
        EnsureValid();
        content.EnsureNotClosed();
        var result = content;
        return result;
    }

    internal override void Revalidate()
    {
        ValidateFileName(GetFileName());
        ValidateContent(GetContent());
        base.Revalidate();
    }

    private void ValidateFileName(string value)
    {
        if (string.IsNullOrEmpty(value))
        {
            throw new ArgumentException(string.Format(StringDecoder2.GetString(1581227450),
                StringDecoder2.GetString(1580252745), StringDecoder2.GetString(1580253118)));
        }
    }

    private void ValidateContent(ResourceFile value)
    {
        if (value == null)
        {
            throw new ArgumentException(string.Format(StringDecoder2.GetString(1581227450),
                StringDecoder2.GetString(1580461630), StringDecoder2.GetString(1580253118)));
        }
    }

    public ImageFileElement Clone()
    {
        var result = (ImageFileElement)CreateChild(true, context3);
        return result;
    }

    internal override TreeNode4 CreateChild(bool explicitCallFlag, ResourceRegistry4 drawingInternal)
    {
        EnsureValid();
        var result = new ImageFileElement(drawingInternal);
        // Clone passes true, which skips the content-sharing OnChildAdded override here. Only a
        // false flag makes the copy share the source's ResourceFile.
        if (explicitCallFlag)
        {
            result.OnChildRemoved(this);
        }
        else
        {
            result.OnChildAdded(this);
        }

        // AddChild copies fileName in both branches.
        result.AddChild(this);
        return result;
    }

    internal override void OnChildAdded(TreeNode4 value)
    {
        content = ((ImageFileElement)value).GetContent();
        base.OnChildAdded(value);
    }

    internal override void AddChild(TreeNode4 value)
    {
        var type = (ImageFileElement)value;
        fileName = type.fileName;
        base.AddChild(type);
    }

    internal override void Reset()
    {
        // Closing the stream affects any copy that took this same content through OnChildAdded.
        content.CloseStream();
        base.Reset();
    }
}
