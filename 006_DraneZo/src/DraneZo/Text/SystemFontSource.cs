/*
 * Gathers font files from every existing system font folder into one array, skipping folders that
 * are missing.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace DraneZo.Text;

public sealed class SystemFontSource : FontSource
{
	internal override FontFile2[] GetFontFiles()
	{
		List<FontFile2> results = new();
		try
		{
			foreach (string path in CommonHelpers.GetFontFolders())
			{
				if (!Directory.Exists(path))
				{
					continue;
				}
				results.AddRange(new ModuleFileLoader(path).GetParts());
			}
			return results.ToArray();
		}
		catch (Exception)
		{
			// A failure midway returns the files collected so far instead of propagating the
			// exception.
			return results.ToArray();
		}
	}

	public override bool Equals(object obj)
	{
		if (obj is SystemFontSource)
		{
			return true;
		}
		return base.Equals(obj);
	}
}
