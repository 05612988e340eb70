/*
 * Content loader that can be initialized, optionally with reset, and advanced.
 */
using System.Runtime.CompilerServices;
using System.Runtime.Versioning;
internal interface IStreamHolder2 : IContentLoader
{
void Initialize(bool reset);
bool Advance();
void AdvanceLoop();
}
