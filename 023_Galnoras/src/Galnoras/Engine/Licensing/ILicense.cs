/*
 * Three Apply overloads: with no argument, with a file path, or with a stream.
 */
using System.IO;

namespace Galnoras.Engine.Licensing
{
    public interface ILicense
    {
        void Apply();
        void Apply(string filePath);
        void Apply(Stream stream);
    }
}
