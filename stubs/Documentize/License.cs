// Stand-in for the Documentize SDK's licence class. It has no valid licence: Set always refuses,
// as with an invalid licence file.
using System;

namespace Documentize
{
    public static class License
    {
        public static void Set(string licensePath)
        {
            throw new InvalidOperationException("The license is not valid: " + licensePath);
        }
    }
}
