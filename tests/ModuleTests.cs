/*
 * Tests the helpers that turn native UTF-16 strings into managed string arrays.
 */
using System;
using System.Runtime.InteropServices;
using Xunit;

public class ModuleTests {
    static unsafe string[] Split(string text) {
        fixed (char* p = text) {
            return (string[])Module.GX_MAKESTRINGARRAY((ushort*)p);
        }
    }

    [Fact]
    public void MakeStringArraySplitsLines() {
        // Lines split at \n, with \r and a trailing newline dropped, and a line longer than 1023
        // characters is cut to 1023.
        Assert.Equal(new[] { "a", "b" }, Split("a\nb"));
        Assert.Equal(new[] { "a", "b" }, Split("a\r\nb\n"));
        Assert.Empty(Split(""));
        Assert.Equal(new[] { new string('x', 1023), "y" }, Split(new string('x', 1100) + "\ny"));
    }

    [Fact]
    public unsafe void PutGStringArrayCopiesAndFreesThePointerArray() {
        void* array = null;
        Assert.NotEqual(0, Module.ReallocMemory(&array, 2 * sizeof(ushort*)));
        IntPtr text = Marshal.StringToHGlobalUni("plate");
        ((ushort**)array)[0] = (ushort*)text;
        ((ushort**)array)[1] = null;
        Assert.Equal(new[] { "plate", null }, Module.GX_PUTGSTRINGARRAY((ushort**)array, 2, true));
        // The test frees only the text block; the pointer array is handed to GX_PUTGSTRINGARRAY
        // with true.
        Marshal.FreeHGlobal(text);
    }
}
