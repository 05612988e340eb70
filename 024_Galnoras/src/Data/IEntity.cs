/*
 * Declares the contract of an entity that exposes a read-write long Id.
 */
namespace Galnoras.Data
{
    public interface IEntity
    {
        long Id { get; set; }
    }
}
