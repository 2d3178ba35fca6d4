namespace gx
{
    /// <summary>
    /// A native image as the engine reads it: 8-bit pixels, one byte each, rowsize bytes a row.
    /// </summary>
    public unsafe struct _gxIMAGE
    {
        public byte* pixels;
        public int width;
        public int height;
        public int rowsize;
    }
}
