/*
 * The sprite symbol tool dialog: its title and a close button.
 */
namespace GalvaLin
{
    public class DlgSymSprite : DlgSymTool
    {
        public DlgSymSprite()
            : base("DlgSymSprite", "精灵符号工具")
        {
        }
    }
}
