/*
 * Flag set of embedding permission bits that can be combined with bitwise OR.
 */
using System;
[Flags]
internal enum EmbeddingPermissions : uint {
    EmbeddedProfile = 1u,
    UseWithEmbeddedDataOnly = 2u,
}
