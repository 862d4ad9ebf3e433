/*
 * Runs the version query off the UI thread after the start-up delay and shows a result only when a
 * newer version exists.
 */
using System.Threading;
using System.Threading.Tasks;

namespace DllShare
{
    /// <summary>
    /// 起動時の自動バージョンチェックです。新しいバージョンがある時だけ知らせます。
    /// </summary>
    public class CAutoVersionCheck
    {
        // 起動後 StartUpMS 待ってから裏で問い合わせ、新しいバージョンがあれば画面のスレッドで表示する
        public static void Check(CShareData ShareData)
        {
            // The context is captured before Task.Run because pool threads have none. If Check is
            // called where Current is null, nothing is shown.
            SynchronizationContext Context = SynchronizationContext.Current;
            Task.Run(() =>
            {
                Thread.Sleep(ShareData.StartUpMS);
                bool NewVersion;
                string Answer = CVersionCheckDlg.GetAnswer(ShareData, out NewVersion);
                if (NewVersion && Context != null)
                {
                    Context.Post(State => CVersionCheckDlg.ShowAnswer(ShareData, Answer), null);
                }
            });
        }
    }
}
