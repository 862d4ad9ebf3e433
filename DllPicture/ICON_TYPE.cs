using System.Windows.Forms;
namespace DllPicture {
	public enum ICON_TYPE {
		NULL = 0,			// 何もしない
		ICON = 1,			// アイコン
		LABEL = 2,			// ラベル
		LINE = 3			// 直線
	};
}
