/*
 * Wraps a LightingSchemeType value so a lighting scheme can be passed around as an object. Static
 * shared instances cover twelve types. The string constructor maps a name to a type by comparing
 * it against looked-up names in turn and throws for any name that matches none.
 */
using System;

namespace DraneZo.Annotations
{
    public class PDF3DLightingScheme
    {
        /// <summary>
        /// Shared instances, one per type listed, created by the type initializer; the type inside
        /// each cannot change because _type has no setter.
        /// </summary>
        public static PDF3DLightingScheme Artwork = new PDF3DLightingScheme(LightingSchemeType.Artwork);
        public static PDF3DLightingScheme None = new PDF3DLightingScheme(LightingSchemeType.None);
        public static PDF3DLightingScheme White = new PDF3DLightingScheme(LightingSchemeType.White);
        public static PDF3DLightingScheme Day = new PDF3DLightingScheme(LightingSchemeType.Day);
        public static PDF3DLightingScheme Night = new PDF3DLightingScheme(LightingSchemeType.Night);
        public static PDF3DLightingScheme Hard = new PDF3DLightingScheme(LightingSchemeType.Hard);
        public static PDF3DLightingScheme Primary = new PDF3DLightingScheme(LightingSchemeType.Primary);
        public static PDF3DLightingScheme Blue = new PDF3DLightingScheme(LightingSchemeType.Blue);
        public static PDF3DLightingScheme Red = new PDF3DLightingScheme(LightingSchemeType.Red);
        public static PDF3DLightingScheme Cube = new PDF3DLightingScheme(LightingSchemeType.Cube);
        public static PDF3DLightingScheme CAD = new PDF3DLightingScheme(LightingSchemeType.CAD);
        public static PDF3DLightingScheme Headlamp = new PDF3DLightingScheme(LightingSchemeType.Headlamp);
        private LightingSchemeType _type;

        /// <summary>
        /// Accepts any LightingSchemeType value without checking it.
        /// </summary>
        public PDF3DLightingScheme(LightingSchemeType type)
        {
            _type = type;
        }

        public PDF3DLightingScheme(string typeName)
        {
            // string == compares ordinally and case-sensitively, so a name that differs only in
            // case falls through to the ArgumentException; the first matching name decides the
            // type.
            if (typeName == StringTable5.Lookup(-844183396))
                _type = LightingSchemeType.Artwork;
            else if (typeName == StringTable5.Lookup(-844183378))
                _type = LightingSchemeType.Primary;
            else if (typeName == StringTable5.Lookup(-844767642))
                _type = LightingSchemeType.None;
            else if (typeName == StringTable5.Lookup(-844183376))
                _type = LightingSchemeType.Hard;
            else if (typeName == StringTable5.Lookup(-844774772))
                _type = LightingSchemeType.Blue;
            else if (typeName == StringTable5.Lookup(-844772672))
                _type = LightingSchemeType.White;
            else if (typeName == StringTable5.Lookup(-844183227))
                _type = LightingSchemeType.Cube;
            else if (typeName == StringTable5.Lookup(-844183202))
                _type = LightingSchemeType.Day;
            else if (typeName == StringTable5.Lookup(-844773114))
                _type = LightingSchemeType.Red;
            else if (typeName == StringTable5.Lookup(-844183222))
                _type = LightingSchemeType.Night;
            else if (typeName == StringTable5.Lookup(-844183196))
                _type = LightingSchemeType.CAD;
            else if (typeName == StringTable5.Lookup(-844183190))
                _type = LightingSchemeType.Headlamp;
            else
                throw new ArgumentException(StringTable5.Lookup(-844183173));
        }

        /// <summary>
        /// Read-only, so an instance's type is fixed at construction.
        /// </summary>
        public LightingSchemeType Type
        {
            get { return _type; }
        }
    }
}
