/*
 * Looks up a byte blob in a dictionary keyed by name. It tries the key's names in order and
 * returns the first match, otherwise the first non-null value in dictionary enumeration order, or
 * null if neither exists. The type argument is ignored.
 */
using System.Collections.Generic;

internal sealed class ResourceLookup : BlobReader
{
    private readonly Dictionary<string, byte[]> certificates;

    public ResourceLookup(Dictionary<string, byte[]> certificates)
    {
        this.certificates = certificates;
    }

    public override byte[] ReadBlob(TextStyle7 certificateKey, int type)
    {
        byte[] ret = null;
        foreach (var key in certificateKey.GetNames())
        {
            byte[] value;
            // A name that is found but maps to null still ends this loop, and then the fallback
            // runs.
            if (certificates.TryGetValue(key, out value))
            {
                ret = value;
                break;
            }
        }
        if (ret == null)
            foreach (var de in certificates)
                if (de.Value != null)
                {
                    ret = de.Value;
                    break;
                }
        return ret;
    }
}
