/*
 * Data for one step in Steps: Title and Description are drawn as text, Image replaces the numbered
 * circle, Status picks the colour, and Tag is free.
 */
using System.ComponentModel;
using System.Drawing;

namespace Elvalia.Forms.Skin
{
    public class StepsItem
    {
        public StepsItem() { }

        [DefaultValue(default(string))]
        public string Title { get; set; }

        [DefaultValue(default(string))]
        public string Description { get; set; }

        [Localizable(true), DefaultValue(null)]
        public Image Image { get; set; }
        public StepsStatusEnum Status { get; set; }

        [DefaultValue(null)]
        public object Tag { get; set; }
    }
}
