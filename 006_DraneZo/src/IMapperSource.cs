/*
 * Supplies one ewj mapper object.
 */
using System.Runtime.CompilerServices;

       internal interface IMapperSource
    {
        ewj GetMapper();
    }
