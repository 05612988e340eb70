/*
 * Holds the encryption handler, the user password and the file objects, and exposes them as
 * blocks.
 */
using System.Collections.Generic;

internal sealed class SecurityContext : IBlockProvider
{
	private EncryptionHandler _encryptionHandler;

	private string _userPassword;

	private List<FileObject> _fileObjects;

	/// <summary>
	/// Starts with an empty list so that GetGlyphs can always enumerate it.
	/// </summary>
	internal SecurityContext()
	{
		_fileObjects = new List<FileObject>();
	}

	internal List<FileObject> GetFileObjects()
	{
		return _fileObjects;
	}

	/// <summary>
	/// The list is stored as given, so later changes made by the caller show through here.
	/// </summary>
	internal void SetFileObjects(List<FileObject> fileObjects)
	{
		_fileObjects = fileObjects;
	}

	internal EncryptionHandler GetEncryptionHandler()
	{
		return _encryptionHandler;
	}

	internal void SetEncryptionHandler(EncryptionHandler encryptionHandler)
	{
		_encryptionHandler = encryptionHandler;
	}

	internal string GetUserPassword()
	{
		return _userPassword;
	}

	internal void SetUserPassword(string userPassword)
	{
		_userPassword = userPassword;
	}

	/// <summary>
	/// Returns exactly one entry, which carries the current user password together with looked-up
	/// labels.
	/// </summary>
	public QualifiedName2[] GetTables()
	{
		return new QualifiedName2[1]
		{
			new QualifiedName2(StringTable5.Lookup(-844726934), StringTable5.Lookup(-845097196), _userPassword, StringTable5.Lookup(-844735647))
		};
	}

	/// <summary>
	/// The encryption handler comes first, followed by each file object in list order. Each one is
	/// cast to IBlockProvider, and the cast throws if an object does not implement it.
	/// </summary>
	public ChildNode[] GetGlyphs()
	{
		List<ChildNode> list = new List<ChildNode>();
		list.Add(new ChildNode(StringTable5.Lookup(-844725206), (IBlockProvider)_encryptionHandler));
		foreach (FileObject fileObject in _fileObjects)
		{
			list.Add(new ChildNode(StringTable5.Lookup(-844728657), (IBlockProvider)fileObject));
		}
		return list.ToArray();
	}
}
