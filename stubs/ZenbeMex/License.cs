// Stand-in for the word-processing library "ZenbeMex": its licence class. No licence can be
// applied to the stand-in: SetLicense always fails as it does with an invalid licence.
using System;
using System.IO;

namespace ZenbeMex
{
    public class License
    {
        public void SetLicense(string licenseName)
        {
            throw new InvalidOperationException("The licence is not valid for this product.");
        }

        public void SetLicense(Stream stream)
        {
            throw new InvalidOperationException("The licence is not valid for this product.");
        }
    }
}
