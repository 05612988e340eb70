/*
 * Script-exposed, sliceable archive entry contract giving the entry's name and a last-modified
 * value held as a long.
 */
using System.Runtime.InteropServices;
using System.Security.Permissions;


using DraneZo;

[ComVisible(true)]
[ExposedAttribute]
[ComponentFlags(SpecLevel.Level3)]
internal interface IArchiveEntry : ISliceable
{
    string Name { get; }

    long LastModified { get; }
}
