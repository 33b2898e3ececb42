/*
 * A title action whose Text the panel measures and draws.
 */
namespace Elvalia.Forms.Skin
{

    public class CardPanelItem
    {
        public string Name { get; set; }
        public string Text { get; set; }
    }
}
