/*
 * Gathers font files from the platform's font search paths and skips folders that do not exist.
 */
namespace DraneZo.Text
{
    using System;
    using System.Collections.Generic;
    using System.IO;

    public sealed class SystemFontSource : FontSource
    {
    internal override FontFile3[] GetFontFiles()
    {
      List<FontFile3> fontList = new List<FontFile3>();
      try
      {
        foreach (string path in PdfUtilities.GetSearchPaths())
        {
          if (!Directory.Exists(path))
            continue;
          fontList.AddRange((IEnumerable<FontFile3>) new FolderFontLoader(path).GetFontFiles());
        }
        return fontList.ToArray();
      }
      catch (Exception)
      {
        return fontList.ToArray();
      }
    }

    public override bool Equals(object obj)
    {
      // Any two SystemFontSource instances count as equal.
      if (obj is SystemFontSource)
        return true;
      return base.Equals(obj);
    }
  }
}
