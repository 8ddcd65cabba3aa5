namespace TimeManagerEngine
{
    /// <summary> 
    /// Specifies how to truncate a text so it fits a specific size.
    /// </summary>
    public enum tk2dTrancateStyle
    {
        /// <summary>
        /// Text is left as is, even if it overflows the size.
        /// </summary>
        kNone = 0,

        /// <summary>
        /// The remaining styles cut text from the side their name gives when it does not fit.
        /// </summary>
        kTrancateLeft,

        kTrancateCenter,

        kTrancateRight,
    }
}
