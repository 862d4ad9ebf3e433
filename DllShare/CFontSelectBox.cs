/*
 * A ComboBox filled at construction with the name of each font family that FontFamily.Families
 * reports.
 */
using System.Drawing;
using System.Windows.Forms;

namespace DllShare
{
    /// <summary>
    /// インストールされているフォントファミリーを一覧するコンボボックスです。
    /// </summary>
    public class CFontSelectBox : ComboBox
    {
        public CFontSelectBox()
        {
            foreach (FontFamily Family in FontFamily.Families)
            {
                Items.Add(Family.Name);
            }
        }
    }
}
