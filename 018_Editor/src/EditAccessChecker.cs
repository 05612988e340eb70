/*
 * Decides whether a section grants a permission by looking at its first child element. It throws,
 * rather than returning false, when the section is null or has no such element.
 */
using System;

internal static class EditAccessChecker
{
    internal static bool CanEdit(SectionElement2 section, EditPermission permission)
    {
        if (section == null)
        {
            throw new ArgumentNullException(StringResolver.GetString(-1069186299), StringResolver.GetString(-1069179205));
        }

        Element3 element = section.FirstElementChild().As<Element3>();
        if (element == null)
        {
            throw new InvalidOperationException(StringResolver.GetString(-1069182595));
        }

        // The `as` cast gives null when the child is not a WbrElement, and that null is what
        // FindNodes receives.
        return DocumentMerger<WbrElement, LineBreak>.FindNodes((object)element as WbrElement, StringResolver.GetString(-1069183236)).Permits(permission);
    }
}
