/*
 * Settings for a watched-folder import, adding the folder, file and trigger masks, subfolder
 * handling and trigger-file options to PassiveInput. By default it accepts every file and waits
 * for *.trg trigger files.
 */
using Galtarix.PRINOLOR.ImportConnector.Config.albin;

namespace Galtarix.PRINOLOR.ImportConnector.Config
{
  public class FolderImportConfig : PassiveInput
  {
    public string ImportFolder = string.Empty;
    public string FileExtensionMask = "*.*";
    public string TriggerMask = "*.trg";
    public bool DeleteEmptyFolderStructures = true;
    public WatchedFolderTypeSubfolderProcessing SubfolderProcessing;
    public WatchedFolderTypeFileDetectionModeMode TriggerMode;
    public int WaitTimeSecondes = 60;
    public bool AutoMode = true;
    public int MaxSubfolderLevel;
    public eMultipageTIFF MultipageTiff;
    public int ImportMode = 7;
    public eTriggerFileHandling TriggerFileHandling;
    public string TriggerFileExtensionRename = ".processed";
    public bool bIncludeTriggerFileContent = false;
  }
}
