/*
 * Every method here, including the static constructor, calls a method on the object returned by
 * EmbeddedResources.dje_zVUE5KYKSQNCTS94K6ZH5XY8S5N26V7Y5X5NAGAUNC8W9SMRUVHBN5K7FCT6A_ejd(). Each
 * call passes EmbeddedResources.GetResourceStream(), a short string literal and the arguments
 * packed into an object array. Members without a result go through hmdz. Members with a result go
 * through hmfy and cast its object result to their declared type. Instance members put this first
 * in the array, so the called code receives the loader along with the arguments. Static members
 * pass only their arguments, or null when they take none.
 */
using System;
using System.IO;
using System.Reflection;
using System.Xml;

internal sealed class ResourceLoader3 {
    private string[] names;
    private string path;
    private System.DateTime start;
    private System.DateTime end;
    private bool loaded;
    private static ResourceLoader3 instance;
    private static Cache<string> primaryCache;
    private static Cache<string> secondaryCache;
    private static readonly StringPair[] pairs;

    /// <summary>
    /// Runs once before the type is first used. If this call throws, the exception surfaces as a
    /// TypeInitializationException, and every later use of the type fails the same way.
    /// </summary>
    static ResourceLoader3() =>
        EmbeddedResources.dje_zVUE5KYKSQNCTS94K6ZH5XY8S5N26V7Y5X5NAGAUNC8W9SMRUVHBN5K7FCT6A_ejd().hmdz(EmbeddedResources.GetResourceStream(), "_+@Et8OuM2", null);

    internal void Initialize(string name, Assembly assembly) =>
        EmbeddedResources.dje_zVUE5KYKSQNCTS94K6ZH5XY8S5N26V7Y5X5NAGAUNC8W9SMRUVHBN5K7FCT6A_ejd().hmdz(EmbeddedResources.GetResourceStream(), ">Y.^d8OuM&",
            (object[])[this, name, assembly]);

    internal void InitializeFromStream(Stream stream) =>
        EmbeddedResources.dje_zVUE5KYKSQNCTS94K6ZH5XY8S5N26V7Y5X5NAGAUNC8W9SMRUVHBN5K7FCT6A_ejd().hmdz(EmbeddedResources.GetResourceStream(), "pIS.U8OuM7",
            (object[])[this, stream]);

    /// <summary>
    /// CreateLoader and CreateResolver take no arguments and differ only in the string literal, so
    /// the called code alone decides which Resolver comes back. The cast passes null through and
    /// throws InvalidCastException for any other type.
    /// </summary>
    internal static Resolver CreateLoader() =>
        (Resolver)EmbeddedResources.dje_zVUE5KYKSQNCTS94K6ZH5XY8S5N26V7Y5X5NAGAUNC8W9SMRUVHBN5K7FCT6A_ejd().hmfy(EmbeddedResources.GetResourceStream(), "Ue+?W8OuLR",
            (object[])null);

    internal static Resolver CreateResolver() =>
        (Resolver)EmbeddedResources.dje_zVUE5KYKSQNCTS94K6ZH5XY8S5N26V7Y5X5NAGAUNC8W9SMRUVHBN5K7FCT6A_ejd().hmfy(EmbeddedResources.GetResourceStream(), "HV%\".8OuLX",
            (object[])null);

    /// <summary>
    /// The bool casts here and below unbox the result, so a null or non-bool return throws instead
    /// of giving false.
    /// </summary>
    private bool TryLoad(Stream stream) => (bool)EmbeddedResources.dje_zVUE5KYKSQNCTS94K6ZH5XY8S5N26V7Y5X5NAGAUNC8W9SMRUVHBN5K7FCT6A_ejd().hmfy(
        EmbeddedResources.GetResourceStream(), "c:Lf,8OuLU", (object[])[this, stream]);

    private static string ResolveName(string name) => (string)EmbeddedResources.dje_zVUE5KYKSQNCTS94K6ZH5XY8S5N26V7Y5X5NAGAUNC8W9SMRUVHBN5K7FCT6A_ejd().hmfy(
        EmbeddedResources.GetResourceStream(), "\\4KIk8OuL[", (object[])[name]);

    /// <summary>
    /// The three Matches overloads each pass a different string literal, so the compile-time choice
    /// by argument count and types decides which code runs.
    /// </summary>
    private static bool Matches(string first, string second) =>
        (bool)EmbeddedResources.dje_zVUE5KYKSQNCTS94K6ZH5XY8S5N26V7Y5X5NAGAUNC8W9SMRUVHBN5K7FCT6A_ejd().hmfy(
            EmbeddedResources.GetResourceStream(), "pdn7V8OuL\\", (object[])[first, second]);

    private static bool Matches(string first, string second, string third) => (bool)EmbeddedResources.dje_zVUE5KYKSQNCTS94K6ZH5XY8S5N26V7Y5X5NAGAUNC8W9SMRUVHBN5K7FCT6A_ejd().hmfy(
        EmbeddedResources.GetResourceStream(), "QqC.L8OuKJ", (object[])[first, second, third]);

    private static bool Matches(byte[] first, byte[] second, string third) => (bool)EmbeddedResources.dje_zVUE5KYKSQNCTS94K6ZH5XY8S5N26V7Y5X5NAGAUNC8W9SMRUVHBN5K7FCT6A_ejd().hmfy(
        EmbeddedResources.GetResourceStream(), "NCluA8OuKW", (object[])[first, second, third]);

    private static Stream OpenResource(string name, Assembly assembly) => (Stream)EmbeddedResources.dje_zVUE5KYKSQNCTS94K6ZH5XY8S5N26V7Y5X5NAGAUNC8W9SMRUVHBN5K7FCT6A_ejd().hmfy(
        EmbeddedResources.GetResourceStream(), "2+gY>8OuKU", (object[])[name, assembly]);

    private static string GetResourceName(string name, Assembly assembly) =>
        (string)EmbeddedResources.dje_zVUE5KYKSQNCTS94K6ZH5XY8S5N26V7Y5X5NAGAUNC8W9SMRUVHBN5K7FCT6A_ejd().hmfy(EmbeddedResources.GetResourceStream(), "dn3D28OuKf",
            (object[])[name, assembly]);

    private static string GetAssemblyName(Assembly assembly) =>
        (string)EmbeddedResources.dje_zVUE5KYKSQNCTS94K6ZH5XY8S5N26V7Y5X5NAGAUNC8W9SMRUVHBN5K7FCT6A_ejd().hmfy(EmbeddedResources.GetResourceStream(), "?:n!g8OuKg",
            (object[])[assembly]);

    private static Stream OpenAssemblyResource(Assembly assembly, string name) => (Stream)EmbeddedResources.dje_zVUE5KYKSQNCTS94K6ZH5XY8S5N26V7Y5X5NAGAUNC8W9SMRUVHBN5K7FCT6A_ejd().hmfy(
        EmbeddedResources.GetResourceStream(), "&kYqp8OuKg", (object[])[assembly, name]);

    private static Stream OpenFile(string name) => (Stream)EmbeddedResources.dje_zVUE5KYKSQNCTS94K6ZH5XY8S5N26V7Y5X5NAGAUNC8W9SMRUVHBN5K7FCT6A_ejd().hmfy(
        EmbeddedResources.GetResourceStream(), "3_E1C8OuKl", (object[])[name]);

    private static Cache<string> CreateCache(string first, string second) => (Cache<string>)EmbeddedResources.dje_zVUE5KYKSQNCTS94K6ZH5XY8S5N26V7Y5X5NAGAUNC8W9SMRUVHBN5K7FCT6A_ejd().hmfy(
        EmbeddedResources.GetResourceStream(), "P=eVG8OuKm", (object[])[first, second]);

    private static XmlNodeList SelectNodes(string name) => (XmlNodeList)EmbeddedResources.dje_zVUE5KYKSQNCTS94K6ZH5XY8S5N26V7Y5X5NAGAUNC8W9SMRUVHBN5K7FCT6A_ejd().hmfy(
        EmbeddedResources.GetResourceStream(), "SOu[Q8OuL%", (object[])[name]);

    private static bool Check(string name) => (bool)EmbeddedResources.dje_zVUE5KYKSQNCTS94K6ZH5XY8S5N26V7Y5X5NAGAUNC8W9SMRUVHBN5K7FCT6A_ejd().hmfy(
        EmbeddedResources.GetResourceStream(), ")+m\\\"8OuL&", (object[])[name]);

    /// <summary>
    /// The primary constructor parameters go straight into two readonly fields, so a StringPair
    /// cannot be altered field by field after creation.
    /// </summary>
    private struct StringPair(string key, string value) {
        internal readonly string Key = key;
        internal readonly string Value = value;
    }
}
