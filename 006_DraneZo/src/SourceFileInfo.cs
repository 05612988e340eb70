/*
 * An element that loads the image named by its source property, records the image's width, height
 * and rotation from the image cache, and registers itself with its owner and root. The offset
 * methods report the image size, which stays 0 when the image could not be read.
 */
using System;
using System.IO;

internal sealed class SourceFileInfo : FilterElementBase
{
	private string source;
	private string resolvedPath;
	private int imageWidth;
	private int imageHeight;
	private BlockValue layout;

	public override void ReadIdentity(ParseContext context)
	{
		base.ReadIdentity(context);
		source = context.GetProperty(PropertyId.PR_SRC).GetStringValue();
		resolvedPath = Formatter.ResolveUri(source);
		DocumentContext2 documentContext = GetContext();
		ImageCache3 cache = documentContext.GetEngine().GetImageCache();
		ImageCacheEntry entry = null;
		try
		{
			entry = cache.GetImage(resolvedPath, documentContext.GetServices());
		}
		catch (IOException)
		{
			Console.Out.WriteLine(StringDecoder2.GetString(1579540862) + resolvedPath);
		}
		if (entry != null)
		{
			imageWidth = entry.GetParent().GetWidth();
			imageHeight = entry.GetParent().GetHeight();
			int rotation = entry.GetParent().GetRotation();
			if (rotation != 0)
			{
				// The angle is negated, so a rotation of 90 gives a layout rotated by -90.0.
				layout = Defaults.CreateRotation((double)(-rotation));
			}
		}
	}

	internal override void RegisterIdentity()
	{
		base.RegisterIdentity();
		GetOwner().Register(this);
		GetRoot().GetSources().Add(this);
	}

	internal override void UpdateAttribute(IViewportInfo viewport, string name, string value)
	{
		// Only one decoded attribute name is forwarded; updates to any other attribute are
		// ignored.
		if (StringDecoder2.GetString(1580666737).Equals(name))
		{
			ApplyAttribute(viewport, name, value);
		}
	}

	public string GetSource()
	{
		return source;
	}

	public string GetResolvedPath()
	{
		return resolvedPath;
	}

	public override string GetTagName()
	{
		return StringDecoder2.GetString(1580671076);
	}

	public override int GetElementType()
	{
		return 14;
	}

	public override int GetXOffset()
	{
		return imageWidth;
	}

	public override int GetYOffset()
	{
		return imageHeight;
	}

	public override int GetXOffset(int index)
	{
		return imageWidth;
	}

	public override int GetYOffset(int index)
	{
		return imageHeight;
	}

	public override BlockValue GetLayout()
	{
		return layout;
	}
}
