using System;
using System.Collections.Generic;
using System.IO;

[Serializable]
internal sealed class PayloadAction : FontSubsetter4
{
    private ConfigTable arrayS;

    public PayloadAction(ConfigTable arrayS)
    {
        this.arrayS = arrayS;
    }

    public override string GetKindName()
    {
        return StringDecoder2.GetString(1580236154);
    }

    /// <summary>
    /// Always returns true after removing the links from the stored table.
    /// </summary>
    public override bool Process(ExecutionContext r)
    {
        RemoveLinks(arrayS);
        return true;
    }
}

internal sealed class ModuleFileLoader : IPartsProvider
{
    private string directory;

    public ModuleFileLoader(string directory)
    {
        this.directory = directory;
    }

    /// <summary>
    /// Collects font parts from the files directly inside the directory. Subfolders are not read.
    /// </summary>
    public FontFile2[] GetParts()
    {
        try
        {
            String[] files = Directory.GetFiles(directory);
            if (files.Length < 1)
                return new FontFile2[0];

            int i;
            List<FontFile2> resourcesList = new List<FontFile2>(files.Length);

            for (i = 0; i < files.Length; i++)
            {
                try
                {
                    String extension = String.Empty;
                    int ap = files[i].LastIndexOf('.');
                    // A file with no dot gives -1, so the whole path becomes the extension. A
                    // trailing dot gives an empty extension.
                    if (ap< files[i].Length-1)
                        extension = files[i].Substring(ap + 1, files[i].Length - ap - 1);
                    // Extensions are compared without regard to case. Two extensions share one
                    // loader.
                    if (String.Compare(extension, ResourceStrings.GetString2(), true) == 0 || String.Compare(extension, ResourceStrings.GetString1(), true) == 0)
                    {
                        StreamSource2 imageFile = new FileStreamSource(files[i]);
                        CsprojLoader loader = new CsprojLoader();
                        FontFile2 imageRes = loader.Load(imageFile);
                        // Loaders that return null are skipped without error.
                        if (imageRes != null)
                            resourcesList.Add(imageRes);
                    }
                    else if (String.Compare(extension, ResourceStrings.GetString3(), true) == 0)
                    {
                        IPartsProvider archive = new FontArchive(files[i]);
                        foreach (FontFile2 part in archive.GetParts())
                        {
                            resourcesList.Add(part);
                        }
                    }
                    else if (String.Compare(extension, Messages.GetFooter(), true) == 0 ||
                        String.Compare(extension, Messages.GetHeader(), true) == 0)
                    {
                        StreamSource2 metaFile = new FileStreamSource(files[i]);
                        SourceParser2 parser = new SourceParser2();
                        FontFile2 emfRes = parser.Load(metaFile);
                        if (emfRes != null)
                            resourcesList.Add(emfRes);
                    }
                }
                catch
                {
                    // In tolerant mode a file that fails is skipped and the rest are still loaded.
                    // Otherwise the first failure stops the loop.
                    if (RuntimeConfig.GetInstance().GetMode() != RuntimeConfig.LookupMode.Tolerant)
                    {
                        throw;
                    }
                }
            }
            return resourcesList.ToArray();
        }
        catch (InvalidOperationFailure) {
            // Failures that are already this type pass through unwrapped. Any other exception,
            // including one from listing the directory, is wrapped once.
            throw;
        } catch (Exception e)
        {
            throw new InvalidOperationFailure(StringDecoder2.GetString(1580579693), e);
        }
    }
}
