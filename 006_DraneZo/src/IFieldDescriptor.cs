/// <summary>
/// Describes a field by its type, its name and whether it is required.
/// </summary>
internal 
    interface IFieldDescriptor {
        ykc GetFieldType() ;
        string GetName() ;
        bool IsRequired() ;
    }
