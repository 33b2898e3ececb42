namespace Elvalia.Forms.Skin
{
    /// <summary>
    /// Library-wide settings read by the themed controls.
    /// </summary>
    public static class Configuration
    {
        /// <summary>
        /// The theme whose colours the controls read when they paint.
        /// </summary>
        public static ITheme DefaultTheme { get; set; } = new DefaultTheme();
    }
}
