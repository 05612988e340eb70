/*
 * Holds one package part: its path, a changeable label, an in-memory content buffer and a
 * NameRegistry2 built from the path. Resolve turns a relationship id into a target string through
 * that registry, and Save copies the buffer to a file.
 */
using System;
using System.Linq;
using System.IO;

internal sealed class PackagePart2
{
    private readonly string path;

    private string label; //File path

    private MemoryStream buffer;

    private readonly NameRegistry2 registry;

    public PackagePart2(string filePath, string filename)
    {
        BinaryHelpers.ThrowIfEmpty(filePath, "filePath");
        path = filePath;
        label = filename;
        buffer = new MemoryStream(2048);
        registry = new NameRegistry2(filePath);
    }

    public void Save(string filename)
    {
        Stream os = File.Create(filename);
        try
        {
            // Position is reset before copying so the whole buffer is written, and again after so
            // later readers start at the beginning.
            buffer.Position = 0;
            BinaryHelpers.CopyStream(buffer, os);
            buffer.Position = 0;
        }
        finally
        {
            os.Close();
        }

    }

    public string Resolve(string colRelationshipId)
    {
        // Blank ids and ids the registry does not know both give an empty string rather than an
        // error.
        if (!BinaryHelpers.HasText(colRelationshipId))
        {
            return String.Empty;
        }

        NamedStringOptions rel = registry.Lookup(colRelationshipId);
        if (rel == null)
        {
            return String.Empty;
        }

        // An enabled relationship returns its target as stored. For a mailto target, every
        // "mailto:" occurrence is removed and the rest is passed through PathValidator.bbyf.
        if (rel.IsEnabled())
        {
            string filepath = rel.GetTertiaryName();
            if (filepath.StartsWith("mailto:"))
            {
                filepath = filepath.Replace("mailto:", String.Empty);
                filepath = PathValidator.bbyf(filepath);
            }
            return filepath;
        }
        else
        {
            // Otherwise a target accepted by PathValidator.bbyc is returned unchanged, and any
            // other is resolved against this part's path.
            if (PathValidator.bbyc(rel.GetTertiaryName()))
            {
                return rel.GetTertiaryName();
            }
            else
            {
                return ReadEntry(rel);
            }
        }
    }

    public string ReadEntry(NamedStringOptions rel)
    {
        if (rel.IsEnabled())
        {
            throw new InvalidOperationException("The target should be an absolute path.");
        }
        return PartResolver.ResolvePath(path, rel.GetTertiaryName());
    }

    public string GetPath()
    {
        return path;
    }

    public string GetExtension()
    {
        // For example, a path ending in data.xlsx gives xlsx, and a path with no extension gives
        // an empty string.
        return Path.GetExtension(path).TrimStart(new char[] { '.' });
    }

    public string GetLabel()
    {
        return label;
    }

    public void SetLabel(string value)
    {
        label = value;
    }

    public MemoryStream GetBuffer()
    {
        return buffer;
    }

    public void SetBuffer(MemoryStream value)
    {
        buffer = value;
    }

    public NameRegistry2 GetArchive()
    {
        return registry;
    }
}
