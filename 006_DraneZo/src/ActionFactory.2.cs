/// <summary>
/// Converts between raw PDF objects and annotation destinations or actions, in both directions.
/// ToAppointment tests the object in a fixed order: a remote target returns null, then an array, a
/// name, a name string or an action dictionary. The first match decides the result, and anything
/// else throws. ToDestination reverses the mapping for the three concrete destination types and
/// throws for any other.
/// </summary>
internal sealed class ActionFactory
{

    public static DraneZo.Annotations.IAppointment ToAppointment(PdfObject garmenixDestination)
    {
        if (garmenixDestination == null)
        {
            return null;
        }

        // A remote target is tested before the array, so an object that has both still returns
        // null and no destination.
        if ((garmenixDestination.GetRemoteTarget() != null))
        {
            return null;
        }

        if ((garmenixDestination.GetArray() != null))
        {
            return DraneZo.Annotations.ExplicitDestination.CreateFromArray(garmenixDestination.GetArray());
        }

        if ((garmenixDestination.GetName() != null))
        {
            return new DraneZo.Annotations.NamedDestination(garmenixDestination.GetName());
        }

        if ((garmenixDestination.GetNameString() != null))
        {
            return new DraneZo.Annotations.NamedDestination(garmenixDestination.GetNameString());
        }

        if (garmenixDestination.IsAction())
        {
            return DraneZo.Annotations.PdfAction.CreateFromObject(garmenixDestination.GetDictionary());
        }

        // Reached only by a non-null object that matches none of the shapes above.
        throw new System.ArgumentException(StringTable5.Lookup(-844186217));
    }

    public static PdfObject ToDestination(INodeContainer context, DraneZo.Annotations.IAppointment destination)
    {
        if ((destination is DraneZo.Annotations.ExplicitDestination))
        {
            return ((DraneZo.Annotations.ExplicitDestination)destination).GetDestinationArray();
        }
        else if ((destination is DraneZo.Annotations.PdfAction))
        {
            return (destination as DraneZo.Annotations.PdfAction).ToPdfObject();
        }
        else if ((destination is DraneZo.Annotations.NamedDestination))
        {
            return (destination as DraneZo.Annotations.NamedDestination).ToPdfObject();
        }

        // The is-tests are false for null, so a null destination also ends here and throws.
        throw new System.ArgumentException(StringTable5.Lookup(-844186040));
    }
}
