/*
 * Keeps a fixed set of named, indexed instances in a static array and resolves them by name or by
 * index with linear scans, so each lookup returns one of those shared instances rather than a new
 * object.
 */
using System;
using System.Text;

internal sealed class EnumLike : NamedIndex
{
    private static string[] names;

    private static PropertyId[] propertyIds;

    public static EnumLike Entry0;

    public static EnumLike Entry1;

    public static EnumLike Gamma;

    public static EnumLike Entry3;

    public static EnumLike Entry4;

    public static EnumLike Entry5;

    public static EnumLike Entry6;

    private static EnumLike[] all;

    public static EnumLike FromName(string name)
    {
        // Both sides are lowered, so a name matches regardless of case; when nothing matches,
        // ArgumentException is thrown with the name appended to the message.
        string lowered = name.ToLower();
        for (int i = 0; i < all.Length; i++)
        {
            if (all[i].GetName().ToLower() == lowered)
            {
                return all[i];
            }
        }

        throw new ArgumentException(StringDecoder2.GetString(1579538214) + name);
    }

    public static EnumLike FromValue(int value)
    {
        for (int i = 0; i < all.Length; i++)
        {
            if (all[i].GetIndex() == value)
            {
                return all[i];
            }
        }

        throw new ArgumentException(StringDecoder2.GetString(1579538214) + value.ToString());
    }

    private object CreateCopy()
    {
        // Returns the registered instance that has the same name, not a new object.
        return EnumLike.FromName(this.GetName());
    }

    public string GetQualifiedName()
    {
        return StringDecoder2.GetString(1579538379) + this.GetName();
    }
}
