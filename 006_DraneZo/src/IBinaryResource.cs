/*
 * COM-visible contract for a named binary resource. It reports a name, content type, charset and a
 * float size, opens its data as a Stream, returns an osf, and scales float values along X and Y.
 */
using System.IO;
using System.Runtime.InteropServices;

[ComVisible(true), fjm(bhs.All)]
interface IBinaryResource
{
    
    string GetName();
    
    string GetContentType();
    
    string GetCharset();
    
    Stream OpenStream();
    
    float GetSize();
    
    osf GetInfo();
    
    float ScaleX(float p0);
    
    float ScaleY(float p0);
}
