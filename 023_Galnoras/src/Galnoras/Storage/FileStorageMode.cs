/*
 * File write policy: Versioning 0 or Overwriting 1.
 */
namespace Galnoras.Storage
{
    public enum FileStorageMode
    {
        Versioning = 0,

        Overwriting = 1
    }
}
