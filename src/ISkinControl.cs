namespace Elvalia.Forms.Skin
{
    /// <summary>
    /// Marks the controls drawn in the library's own theme style.
    /// </summary>
    public interface ISkinControl
    {
    }
}
