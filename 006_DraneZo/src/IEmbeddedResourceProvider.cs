/*
 * Supplies a version provider and a float scale, and opens resource streams by name.
 */
using System.IO;

internal interface IEmbeddedResourceProvider
    {
        IWeightProvider GetVersion();

        float GetScale();

        Stream OpenStream(string name);
    }
