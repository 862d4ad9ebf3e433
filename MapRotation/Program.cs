/*
 * Loads CBackup data, runs CMainForm until it closes, and then saves CBackup data.
 */
using System;
using System.Windows.Forms;

namespace MapRotation {
  static class Program {
    /// <summary>
    /// アプリケーションのメイン エントリ ポイントです。
    /// </summary>
    [STAThread]
    static void Main() {
      CBackup.LoadFile();
      Application.Run(new CMainForm());
      CBackup.SaveFile();
    }
  }
}
