namespace Galtarix.PRINOLOR.ImportConnector.Config.albin
{
    /// <summary>
    /// Which folders of a watched folder input the server scans.
    /// </summary>
    public enum WatchedFolderTypeSubfolderProcessing
    {
        WATCHED,
        SUB,
        BOTH,
    }

    /// <summary>
    /// How the server decides that files of a watched folder are complete.
    /// </summary>
    public enum WatchedFolderTypeFileDetectionModeMode
    {
        TIME,
        TIME_SUBFOLDER,
        TRIGGER_FILE,
        TRIGGER_FOLDER,
        TRIGGER_SUBFOLDER,
        TimerExtension,
    }
}
