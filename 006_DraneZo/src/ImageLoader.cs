/*
 * Load sets ResolvedPath to the source and builds a bitmap only when the context's kind matches a
 * table entry. LoadImage starts from a 4x4 white placeholder and then chooses a source from the
 * shape of the path. One suffix skips loading, and two prefixes send the path to
 * LoadEmbeddedImage, which decodes base64 data. A path holding a marker is unwrapped and tried as
 * a file. Otherwise the path is tried as given and then relative to the document's base path.
 */
using System;
using System.IO;

internal sealed class ImageLoader : ResourceBase
{
	public System.Drawing.Bitmap LoadedImage;

	public ImageLoader(string source, ActionBase3 context)
	{
		SourcePath = source;
		Context = context;
	}

	public override void Load()
	{
		ResolvedPath = SourcePath;
		if (Context.GetKind().Equals(StringTable5.Lookup(-844725929)))
		{
			LoadImage();
		}
	}

	public override void SetContext(ActionBase3 context)
	{
	}

	private void LoadImage()
	{
		int width = 4;
		int height = 4;
		LoadedImage = new System.Drawing.Bitmap(width, height);
		for (int y = 0; y < height; y++)
		{
			for (int x = 0; x < width; x++)
			{
				LoadedImage.SetPixel(x, y, System.Drawing.Color.White);
			}
		}
		if (SourcePath.EndsWith(StringTable5.Lookup(-844750343)))
		{
			SkipImage();
			return;
		}
		if (SourcePath.StartsWith(StringTable5.Lookup(-844885655)) || SourcePath.StartsWith(StringTable5.Lookup(-844885753)))
		{
			LoadEmbeddedImage();
			return;
		}
		if (SourcePath.IndexOf(StringTable5.Lookup(-844703277)) != -1)
		{
			// The wrapped form loses its first four characters and its last one, so a 12-character
			// value keeps 7 before the table entry is removed.
			string text = SourcePath.Remove(0, 4);
			text = text.Remove(text.Length - 1, 1);
			text = text.Replace(StringTable5.Lookup(-844757569), string.Empty);
			// When the unwrapped path has no recognised format, the white placeholder stays and
			// nothing else is tried.
			if (ImageEditor.GetImageFormat(text) == null)
			{
				return;
			}
			ResolvedPath = text;
			if (System.IO.File.Exists(text))
			{
				LoadedImage = (System.Drawing.Bitmap)System.Drawing.Image.FromFile(text);
			}
			// The file under the base path overrides the one found directly, and the earlier
			// bitmap is disposed first. If neither file exists, control falls through to the
			// checks on the unchanged SourcePath.
			if (System.IO.File.Exists(Context.Document.BasePath + StringTable5.Lookup(-844751177) + text))
			{
				LoadedImage.Dispose();
				LoadedImage = (System.Drawing.Bitmap)System.Drawing.Image.FromFile(Context.Document.BasePath + StringTable5.Lookup(-844751177) + text);
				return;
			}
		}
		if (System.IO.File.Exists(SourcePath))
		{
			LoadedImage = (System.Drawing.Bitmap)System.Drawing.Image.FromFile(SourcePath);
			return;
		}
		if (System.IO.File.Exists(Context.Document.BasePath + StringTable5.Lookup(-844751177) + SourcePath))
		{
			LoadedImage = (System.Drawing.Bitmap)System.Drawing.Image.FromFile(Context.Document.BasePath + StringTable5.Lookup(-844751177) + SourcePath);
		}
	}

	private void SkipImage()
	{
	}

	private void LoadEmbeddedImage()
	{
		string text = SourcePath.Trim();
		if (SourcePath.StartsWith(StringTable5.Lookup(-844885753)))
		{
			text = text.Remove(text.Length - 1, 1);
		}
		char[] separator = new char[1] { ';' };
		// The data follows the first semicolon, so Split()[1] needs at least one semicolon in the
		// text.
		text = text.Split(separator)[1].Replace(StringTable5.Lookup(-844885743), string.Empty).Trim();
		text = text.Replace(StringTable5.Lookup(-844753817), string.Empty).Replace(StringTable5.Lookup(-844753847), string.Empty);
		// num2 is the length mod 4, found from the fractional part: a length of 10 gives 2.5, so
		// the fraction is 0.5 and num2 is 2. The padding below brings base64 up to a multiple of
		// four.
		double num = (double)text.Length / 4.0;
		num -= System.Math.Floor(num);
		int num2 = System.Convert.ToInt32(num * 4.0);
		if (num2 == 1)
		{
			text += StringTable5.Lookup(-844677469);
		}
		if (num2 == 2)
		{
			text += StringTable5.Lookup(-844885725);
		}
		if (num2 == 3)
		{
			text += StringTable5.Lookup(-844885718);
		}
		byte[] array = System.Convert.FromBase64String(text);
		System.IO.MemoryStream memoryStream = new System.IO.MemoryStream(array);
		try
		{
			// A Bitmap built on a stream needs that stream to stay open, so copying it lets the
			// MemoryStream be disposed.
			using (System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(memoryStream))
			{
				LoadedImage = new System.Drawing.Bitmap(bitmap);
			}
		}
		finally
		{
			memoryStream.Dispose();
		}
	}
}
