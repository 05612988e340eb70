using System.IO;
using DropNet;

/// <summary>
/// Renames a file in Dropbox storage
/// </summary>
internal sealed class DropNetRenameFile : DropboxOperationBase<bool>, IOperation<bool>, IClientOperation<DropNetClient, bool>, IFileRenamer<DropNetClient>
{
    private string targetName;

    public DropNetRenameFile()
    {
    }

    /// <summary>
    /// Constructor of objects for Dropbox storage realization
    /// </summary>
    /// <param name="client">Client</param>
    /// <param name="path">Path to file</param>
    public DropNetRenameFile(DropNetClient client, string path)
        : base(client, path)
    {
    }

    /// <summary>
    /// Renames the file inside its folder
    /// </summary>
    /// <returns>True if operation is successful </returns>
    public override bool Execute()
    {
        if (GetPath() == null)
        {
            return false;
        }

        try
        {
            // Only the file name changes; the folder stays the same. A null target name makes
            // Path.Combine throw, which returns false.
            string directory = Path.GetDirectoryName(GetPath());
            string templatePath = Path.Combine(directory, TargetName());

            // Any exception from the client gives false instead of propagating.
            GetClient().Move(NormalizeKey(GetPath()), NormalizeKey(templatePath));
            return true;
        }
        catch
        {
            return false;
        }
    }

    public string TargetName()
    {
        return targetName;
    }

    public void TargetName(string value)
    {
        targetName = value;
    }
}
