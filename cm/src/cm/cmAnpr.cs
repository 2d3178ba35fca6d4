/*
 * Wraps a gx module handle whose search results are read field by field. The constructor opens the
 * module into the inherited handle, then FindFirst and later FindNext replace the native result
 * pointer. Each getter reads from the current result, returning -1, or null for text, when there
 * is none. Dispose frees the last result before releasing the handle.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Security;
using gx;

namespace cm {
    public partial class cmAnpr : gxHandle, IDisposable {
        /// <summary>
        /// Written by FindFirst and FindNext, and read at fixed byte offsets by the getters.
        /// </summary>
        private unsafe cmNP* panprresult;
        public unsafe cmAnpr() {
            // _handle is pinned so that the native call can write the opened handle into it.
            fixed (_gxHANDLE* h = &_handle) {
                Module.OpenModule(h, null, null);
            }
        }
        public override unsafe void Dispose() {
            GC.SuppressFinalize(this);
            // Reset to null so that getters called after Dispose report no result rather than
            // reading freed memory.
            if (panprresult != null) {
                Module.FreeMemory((void*)panprresult);
                panprresult = null;
            }
            base.Dispose();
        }
        public unsafe bool FindFirst(_gxIMAGE* image) {
            fixed (cmNP** result = &panprresult) {
                Module.FindFirst(_handle, image, result);
            }
            return panprresult != null;
        }
        public unsafe bool FindNext() {
            fixed (cmNP** result = &panprresult) {
                Module.FindNext(_handle, result);
            }
            return panprresult != null;
        }
        private unsafe bool _NoResultCheck() {
            return panprresult != null;
        }
        public unsafe string GetText() {
            // The field at byte offset 72 holds a 32-bit pointer to zero-terminated UTF-16 text;
            // zero means no text.
            if (panprresult != null && *(int*)((byte*)panprresult + 72) != 0) {
                IntPtr ptr = new IntPtr(*(int*)((byte*)panprresult + 72));
                return Marshal.PtrToStringUni(ptr);
            }
            else return null;
        }
        public unsafe int GetBkColor() {
            if(!_NoResultCheck()) return -1;
            else return *(int*)((byte*)panprresult + 36);
        }
        public unsafe int GetColor() {
            if(!_NoResultCheck()) return -1;
            else return *(int*)((byte*)panprresult + 40);
        }
        public unsafe int GetConfidence() {
            if(!_NoResultCheck()) return -1;
            else return *(int*)((byte*)panprresult + 48);
        }
        public unsafe int GetType() {
            if(!_NoResultCheck()) return -1;
            else return *(int*)((byte*)panprresult + 44);
        }
        public unsafe int GetNTips() {
            if(!_NoResultCheck()) return -1;
            else return *(int*)((byte*)panprresult + 52);
        }
        public unsafe int GetNCharacters() {
            if(!_NoResultCheck()) return -1;
            else return *(int*)((byte*)panprresult + 60);
        }
    }
}
