namespace cm {
    /// <summary>
    /// The native result; cmAnpr reads it only by byte offset.
    /// </summary>
    public struct cmNP {
    }
}
