namespace gx
{
    /// <summary>
    /// The four corner points of a frame.
    /// </summary>
    public struct gxPG4
    {
        public int x1, y1, x2, y2, x3, y3, x4, y4;
    }
}
