/*
 * COM-visible abstract filter that decides per IAnnotationStore whether to accept it.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[ComponentFlags(SpecLevel.Level3)]
internal abstract class ResourceFilter
{
	public abstract bool Accept(IAnnotationStore store);
}
