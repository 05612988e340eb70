/// <summary>
/// Character source addressed by integer position, with an end check and repositioning through
/// Seek.
/// </summary>
interface ICharSource
{
	bool IsAtEnd();

	char CharAt(int p0);

	void Seek(int p0);
}
