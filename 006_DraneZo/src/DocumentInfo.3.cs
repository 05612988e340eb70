///
/// <summary>
/// This class is used to store and extract (part of or custom designed) metadata.
/// </summary>
/// <example>
/// <para><strong>Printing all metadata:</strong></para>
/// <code language="cs">
/// foreach (KeyValuePair&lt;string, string&gt; entry in document.Info)
/// {
///    Console.WriteLine("{0} = {1}", entry.Key, entry.Value);
/// }
/// </code>
/// </example>
