namespace gx
{
    /// <summary>
    /// The native engine's handle value; zero is no handle.
    /// </summary>
    public struct _gxHANDLE
    {
        public int handle;
    }
}
