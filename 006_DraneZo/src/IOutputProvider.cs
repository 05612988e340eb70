/// <summary>
/// Supplies two FontMetrics2 values, an output and a backup.
/// </summary>
internal interface IOutputProvider
{
    FontMetrics2 GetOutput();

    FontMetrics2 GetBackup();
}
