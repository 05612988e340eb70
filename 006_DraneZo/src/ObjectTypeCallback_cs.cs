/// <summary>
/// Callback that receives an object and a System.Type.
/// </summary>
internal     delegate void ObjectTypeCallback(object instance, System.Type type);
