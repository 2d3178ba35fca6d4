/*
 * Declares native entry points of the gx library and converts native UTF-16 text, read through
 * ushort pointers at two bytes per character, into managed strings. GX_MAKESTRINGARRAY splits one
 * zero-terminated buffer into lines, and GX_PUTGSTRINGARRAY copies an array of zero-terminated
 * strings, optionally releasing the pointer array through FreeMemory.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Security;
using cm;
using gx;

internal class Module {
    [DllImport("gx")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern uint wcslen(ushort* p0);

    [DllImport("gx")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern int FreeMemory(void* p0);

    [DllImport("gx")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern int ReallocMemory(void** p0, int p1);

    [DllImport("gx")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern int OpenModule(_gxHANDLE* p0, ushort* p1, ushort* p2);

    [DllImport("gx")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern ushort* wcsncpy(ushort* p0, ushort* p1, uint p2);

    [DllImport("gx")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern int FindFirst(_gxHANDLE p0, _gxIMAGE* p1, cmNP** p2);

    [DllImport("gx")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern int FindNext(_gxHANDLE p0, cmNP** p1);

    [DllImport("gx")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern int SetError(int p0, ushort* p1, sbyte* p2);

    [DllImport("gx")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern int AppendError(int p0, int p1, ushort* p2, sbyte* p3);

    [DllImport("gx")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern void* memset(void* p0, int p1, uint p2);

    [DllImport("gx")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern void* memcpy(void* p0, void* p1, uint p2);

    /// <summary>
    /// Counts lines in a first pass, then copies each line in a second. Example: for ab CR LF cd
    /// there is one LF and the last character is not LF, so the count is 2 and the lines are ab and
    /// cd; ab LF gives a count of 1; an empty buffer yields an empty array.
    /// </summary>
    public unsafe static Array GX_MAKESTRINGARRAY(ushort* str) {
        ushort* ptr = str;
        int count = 0;
        if (*ptr != 0) {
            while (*ptr != 0) {
                if (*ptr == 10) {
                    count++;
                }
                ptr++;
            }
            // ptr now sits on the terminator, so the character two bytes back is the last one;
            // text not ending in LF still has a final line to count.
            if (*(ushort*)((byte*)ptr - 2) != 10) {
                count++;
            }
        }
        Array array = Array.CreateInstance(typeof(string), count);
        int index = 0;
        int maxLength = 1023;
        ptr = str;
        while (index < count) {
            // A line ends at the terminator, a CR or an LF.
            while (*ptr != 0 && *ptr != 13 && *ptr != 10) {
                ptr++;
            }
            // The byte distance halved gives the character count; lines longer than 1023
            // characters are cut to their first 1023.
            int length = (int)((byte*)ptr - (byte*)str) >> 1;
            if (length > maxLength) {
                length = maxLength;
            }
            array.SetValue(str != null ? Marshal.PtrToStringUni((IntPtr)str, length) : null, index);
            // CR and then LF are each consumed at most once, so CR LF counts as a single break
            // before the next line starts.
            if (*ptr == 13) {
                ptr++;
            }
            if (*ptr == 10) {
                ptr++;
            }
            str = ptr;
            index++;
        }
        return array;
    }

    /// <summary>
    /// nitems must not exceed the entries in array. Null entries become null strings, and wcslen
    /// gives each length. When free is set, only the pointer array itself goes to FreeMemory, after
    /// all strings are copied.
    /// </summary>
    public unsafe static string[] GX_PUTGSTRINGARRAY(ushort** array, int nitems, [MarshalAs(UnmanagedType.U1)] bool free) {
        string[] array2 = new string[nitems];
        for (int i = 0; i < nitems; i++) {
            int length = (int)(array[i] != null ? wcslen(array[i]) : 0);
            ushort* ptr = array[i];
            array2[i] = ptr != null ? Marshal.PtrToStringUni((IntPtr)ptr, length) : null;
        }
        if (free && array != null) {
            FreeMemory(array);
        }
        return array2;
    }
}
