/*
 * The TrueType font symbol tool dialog: its title and a close button.
 */
namespace GalvaLin
{
    public class DlgSymTTF : DlgSymTool
    {
        public DlgSymTTF()
            : base("DlgSymTTF", "TrueType字体符号工具")
        {
        }
    }
}
