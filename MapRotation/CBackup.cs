/*
 * Keeps three view settings of DllRotation.CRotateDIB in a per-user XML file under the DATA folder
 * of the user app data path. LoadFile deserializes a CBackup and copies its public fields into the
 * CRotateDIB statics. If no valid file is read, it writes the defaults back out. SaveFile does the
 * reverse, copying the statics into a new instance. It hands the .xml and .xbak paths to
 * CFile.FileBackup before serializing.
 */
using DllShare;
using System.Drawing;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace MapRotation {
  /// <summary>
  /// バックアップ用のクラスです。
  /// 設定がバックアップされます。
  /// </summary>
  public class CBackup {

    /// <summary>
    /// [比較用]拡大率の最大値を100%基準にした値
    /// </summary>
    public int ViewSizeMax = 0;

    /// <summary>
    /// 比較用に常時表示するかどうか
    /// </summary>
    public bool UseOriginalPicture = false;

    /// <summary>
    /// ウィンドウの背景色
    /// </summary>
    public int BackColor = Color.White.ToArgb() & 0x00FFFFFF;

    /// <summary>
    /// ファイルからバックアップの内容を取得する。
    /// </summary>
    internal static void LoadFile() {
      // This default instance is what gets applied when nothing can be read, so CRotateDIB
      // receives 0, false and white.
      CBackup _Backup = new CBackup();
      bool Correct = false;
      bool Err = false;

      //バックアップファイル名
      string Path = CApp.GetUserAppDataPath() + "\\DATA\\SetupData.xml";
      string BackupPath = CApp.GetUserAppDataPath() + "\\DATA\\SetupData.xbak";

      // The loop repeats only while no read has succeeded and Err is set, with Err maintained by
      // CFile.LoadFileSet and CFile.LoadErrorAction.
      do {
        // A false result leaves the loop with the default instance untouched.
        if (!CFile.LoadFileSet(ref Err, Path, BackupPath)) {
          break;
        }

        //XML ファイルの読み込み
        XmlSerializer serializer = new XmlSerializer(typeof(CBackup));
        XmlReaderSettings ReadSettings = new XmlReaderSettings();
        // With character checking off, characters that are invalid in XML do not abort the read.
        ReadSettings.CheckCharacters = false; // 無効な文字がないかチェックしない
        using (StreamReader sr = new StreamReader(Path)) {
          using (XmlReader xr = XmlReader.Create(sr, ReadSettings)) {
            try {
              _Backup = (CBackup)serializer.Deserialize(xr);
              Correct = true;
            }
            catch {
              CFile.LoadErrorAction(ref Err, "SetupDataファイル");
            }
          }
        }
      } while (!Correct && Err);

      //基底クラスに設定
      DllRotation.CRotateDIB.ViewSizeMax = _Backup.ViewSizeMax;
      DllRotation.CRotateDIB.UseOriginalPicture = _Backup.UseOriginalPicture;
      DllRotation.CRotateDIB.BackColor = _Backup.BackColor;
      // A stored ViewSizeMax of 2 is loaded as 1, and every other value is kept as read.
      if (DllRotation.CRotateDIB.ViewSizeMax == 2) {
        DllRotation.CRotateDIB.ViewSizeMax = 1;
      }

      // Writing the defaults that were just applied creates a readable file for the next start.
      if (!Correct) {
        //作成
        SaveFile();
      }
    }

    /// <summary>
    /// ファイルにバックアップの内容を保存する。
    /// </summary>
    internal static void SaveFile() {
      //バックアップ情報
      CBackup _Backup = new CBackup(){
        ViewSizeMax = DllRotation.CRotateDIB.ViewSizeMax,
        UseOriginalPicture = DllRotation.CRotateDIB.UseOriginalPicture,
        BackColor = DllRotation.CRotateDIB.BackColor
      };

      // Any failure while creating the folder, backing up or writing is swallowed, and the
      // settings are simply not saved.
      try {
        //フォルダの作成
        string FolderDir = CApp.GetUserAppDataPath() + "\\DATA";
        Directory.CreateDirectory(FolderDir);

        //XML ファイルの書き込み
        //バックアップファイル名
        string Path = FolderDir + "\\SetupData.xml";
        string BackupPath = FolderDir + "\\SetupData.xbak";
        CFile.FileBackup(Path, BackupPath);
        XmlSerializer serializer = new XmlSerializer(typeof(CBackup));
        using (StreamWriter sw = new StreamWriter(Path)) {
          serializer.Serialize(sw, _Backup);
          sw.Flush();
        }
      }
      catch {
      }
    }

  } // Class CBackup
} // Namespace MapRotation
