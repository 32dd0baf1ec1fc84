/*
 * The colour symbol tool dialog: its title and a close button.
 */
namespace GalvaLin
{
    public class DlgSymColor : DlgSymTool
    {
        public DlgSymColor()
            : base("DlgSymColor", "颜色符号工具")
        {
        }
    }
}
