/*
 * Declares three Windows COM interfaces by interface ID so managed code can call shell objects
 * that implement them: a folder filter site, a folder filter for shell browse dialogs, and the COM
 * IMalloc allocator.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace ShellLib

{
    [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIUnknown),
    Guid("C0A651F5-B48B-11d2-B5ED-006097C686F6")]
    public interface IFolderFilterSite
    {
        [PreserveSig]
        int SetFilter([MarshalAs(UnmanagedType.Interface)] object punk);
    }

    [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIUnknown),
    Guid("9CC22886-DC8E-11d2-B1D0-00C04F8EEB3E")]
    public interface IFolderFilter
    {
        [PreserveSig]
        int ShouldShow(
        [MarshalAs(UnmanagedType.Interface)] object psf,
        IntPtr pidlFolder, IntPtr pidlItem);
        [PreserveSig]
        int GetEnumFlags(
        [MarshalAs(UnmanagedType.Interface)] object psf,
        IntPtr pidlFolder, IntPtr phwnd, out uint pgrfFlags);
    }

    /// <summary>
    /// Methods must stay in this order because COM calls map to vtable slots by declaration order.
    /// PreserveSig returns results directly instead of turning failure codes into exceptions.
    /// </summary>
    [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIUnknown),
    Guid("00000002-0000-0000-C000-000000000046")]
    public interface IMalloc
    {
        [PreserveSig]
        IntPtr Alloc(uint cb);
        [PreserveSig]
        IntPtr Realloc(IntPtr pv, uint cb);
        [PreserveSig]
        void Free(IntPtr pv);
        [PreserveSig]
        uint GetSize(IntPtr pv);
        [PreserveSig]
        short DidAlloc(IntPtr pv);
        [PreserveSig]
        void HeapMinimize();
    }
}
