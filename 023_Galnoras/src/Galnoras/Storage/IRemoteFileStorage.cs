/*
 * File storage contract that adds a settable Cacheable flag.
 */
namespace Galnoras.Storage
{
    public interface IRemoteFileStorage : IFileStorage
    {
        bool Cacheable { get; set; }
    }
}
