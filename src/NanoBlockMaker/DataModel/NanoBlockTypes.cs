namespace NanoBlockMaker.DataModel
{
    /// <summary>
    /// Brick shapes, saved and loaded by name.
    /// </summary>
    public enum NanoBlockTypes
    {
        Normal,
        Circle,
        Harf,
    }
}
