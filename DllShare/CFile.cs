/*
 * Loads settings with a backup fallback, copies a backup before saving, and checks picture
 * extensions. LoadFileSet and LoadErrorAction share the caller's Retry flag, which marks that the
 * backup is being tried.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace DllShare
{
    /// <summary>
    /// 設定ファイルの読み込みとバックアップの共通処理です。
    /// 呼び出し側のループ:
    ///   LoadFileSet が true なら FileName を読む。失敗したら LoadErrorAction。
    ///   1回目の失敗で Retry = true になり、次の LoadFileSet がバックアップを FileName に戻す。
    ///   バックアップでも失敗したら Retry = false でループを終え、初期値を使う。
    /// </summary>
    public class CFile
    {
        // 読み込むファイルを用意する(読めるファイルが無ければ false)
        public static bool LoadFileSet(ref bool Retry, string FileName, string BackupFile)
        {
            // Trace: on the first pass, with Retry false and the file present, this returns true.
            // After a failed read, LoadErrorAction sets Retry, so the next call skips this branch
            // and copies the backup over FileName. With neither file present, Retry is cleared and
            // false is returned.
            if (!Retry && File.Exists(FileName))
            {
                return true;
            }
            if (File.Exists(BackupFile))
            {
                Retry = true;       // バックアップから読む
                File.Copy(BackupFile, FileName, true);
                return true;
            }
            Retry = false;
            return false;
        }

        // 読み込みに失敗した時の処理
        public static void LoadErrorAction(ref bool Retry, string Name)
        {
            if (!Retry)
            {
                MessageBox.Show(Name + "が読み込めませんでした。バックアップから読み込みます。");
                Retry = true;
            }
            else
            {
                MessageBox.Show(Name + "のバックアップも読み込めませんでした。初期値を使います。");
                Retry = false;
            }
        }

        // 保存の前にファイルをバックアップにコピーする
        public static void FileBackup(string FileName, string BackupFile)
        {
            if (File.Exists(FileName))
            {
                File.Copy(FileName, BackupFile, true);
            }
        }

        // 開くダイアログと同じ画像ファイルの種類か
        public static bool CheckPictureFile(string FileName)
        {
            // ToUpperInvariant makes the match case-insensitive, so "a.Jpg" passes. A name with no
            // extension yields "" and fails.
            switch (Path.GetExtension(FileName).ToUpperInvariant())
            {
                case ".BMP":
                case ".JPG":
                case ".JPEG":
                case ".GIF":
                case ".TIF":
                    return true;
            }
            return false;
        }
    }
}
