/// <summary>
/// Gives a section's header, body and footer blocks, each with a presence check, along with its
/// spacing values, a lookup and an attachment method.
/// </summary>
internal interface ISectionLayout : IDocumentNode, IStyleRoot
{
int Locate(int value, LookupOptions state);
void Attach(SectionAttachment args);
ContentBlock GetHeader();
bool HasHeader();
ContentBlock GetFooter();
bool HasFooter();
ContentBlock GetBody();
bool HasBody();
SpacingValue GetStartSection();
SpacingValue GetEndSection();
SpacingValue GetSpacing();
} // END interface
