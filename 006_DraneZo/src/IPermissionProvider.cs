/*
 * Looks up PermissionTarget attributes for a type and instance, either all at once or by name with
 * control over inheritance.
 */
using System;
using System.Collections.Generic;

internal interface IPermissionProvider
{
    IEnumerable<PermissionTarget> GetAttributes(Type type, object instance);
    PermissionTarget GetAttribute(Type type, object instance, string name, bool inherit);
}
