using System.Windows.Forms;
using System.Drawing.Imaging;

namespace DllPicture
{
    public enum OBJECT_TYPE
    {
        NULL = 0,       //なし
        LABEL = 1,      //ラベル
        LINE = 2,       //ライン
        RECTANGLE = 3,  //四角
        ELLIPSE = 4,    //楕円
        DIAMOND = 5,    //ひし形
        OCTAGON = 6,    //八角形
        TEXT = 7,       //テキスト
        FREEFIGURE = 100//フリーフィギュア
    }
}
