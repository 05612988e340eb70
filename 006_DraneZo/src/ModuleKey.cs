/*
 * Identifies a module by its key string only: Equals and GetHashCode both ignore name, location,
 * owner and loader, so two instances with the same key match in a dictionary or set.
 */
using System;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.Web.UI.WebControls;

internal sealed class ModuleKey
{
    internal string name;
    internal string location;
    internal string key;
    internal StreamSource owner;
    internal FontData2 loader;
    protected readonly object syncRoot = new object();
    public ModuleKey(string name, string location, string key, StreamSource owner)
    {
        this.name = name;
        this.location = location;
        this.key = key;
        this.owner = owner;
    }
    protected bool KeyEquals(ModuleKey other)
    {
        return string.Equals(this.key, other.key);
    }
    public override bool Equals(object obj)
    {
        if (obj == null)
        {
            return false;
        }
        if (this == obj)
        {
            return true;
        }
        // An exact type check, so only another ModuleKey can compare equal.
        if (obj.GetType() != GetType())
        {
            return false;
        }
        return this.KeyEquals((ModuleKey)obj);
    }
    public override int GetHashCode()
    {
        // Hashing needs a non-null key, while KeyEquals uses string.Equals, which accepts null.
        return this.key.GetHashCode();
    }
}
