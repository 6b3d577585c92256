/*
 * Declares a minimal COM interface, matched to an existing interface by its GUID, that exposes
 * only the read-only default Name property.
 */
namespace Word
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Reflection;

    [ComImport, Guid("0002096B-0000-0000-C000-000000000046"), DefaultMember("Name"), TypeIdentifier]
    public interface _Document
    {
        [DispId(0)]
        string Name { [MethodImpl(MethodImplOptions.InternalCall), DispId(0)] [return: MarshalAs(UnmanagedType.BStr)] get; }
    }
}
