using System;

namespace gx
{
    /// <summary>
    /// Keeps the native engine's handle for its subclasses.
    /// </summary>
    public class gxHandle : IDisposable
    {
        protected _gxHANDLE _handle;
        /// <summary>
        /// Lets the handle go, so nothing can use it after.
        /// </summary>
        public virtual void Dispose()
        {
            _handle.handle = 0;
        }
    }
}
