/*
 * Checks the version query and the single-instance lock against real processes started with
 * python3. The version test runs serve.py on a free loopback port and writes a copy of the test
 * config with ":8099/" changed to that port. It then runs CVersionCheckDlg.GetAnswer inside a
 * second AppDomain that uses the copied config. The answer text and the new-version flag come back
 * through the domain's data slots. The lock test probes a lock file with fcntl.lockf before and
 * after CShareData.OpenCheck.
 */
using DllShare;
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Xunit;

public class VersionTests
{
    // python3 を起動する
    static Process Python(string Args)
    {
        // UseShellExecute must be false for stderr to be redirected.
        ProcessStartInfo Info = new ProcessStartInfo("python3", Args);
        Info.UseShellExecute = false;
        Info.RedirectStandardError = true;
        return Process.Start(Info);
    }

    // サポートサイトに問い合わせる(別の設定ファイルで動く AppDomain の中で)
    static void AskSite()
    {
        bool NewVersion;
        CShareData Data = new CShareData("回転専科", "2.2.5", "2020/04/15", 2012, "", "", 30, 600, 500);
        // AskSite is static and runs in the other domain through DoCallBack, so no object crosses
        // domains; the answer and flag travel as SetData values that Ask reads back with GetData.
        AppDomain.CurrentDomain.SetData("Answer", CVersionCheckDlg.GetAnswer(Data, out NewVersion));
        AppDomain.CurrentDomain.SetData("NewVersion", NewVersion);
    }

    static string Ask(AppDomain Domain, out bool NewVersion)
    {
        Domain.DoCallBack(AskSite);
        NewVersion = (bool)Domain.GetData("NewVersion");
        return (string)Domain.GetData("Answer");
    }

    [Fact]
    public void VersionCheckAnswersFromStandInSite()
    {
        // 空きポートで代わりのサポートサイトを起動し、アドレスをそこへ向ける
        TcpListener Free = new TcpListener(IPAddress.Loopback, 0);
        // Binding port 0 lets the system choose a free port. The listener is stopped at once so
        // that serve.py can bind the same port.
        Free.Start();
        int Port = ((IPEndPoint)Free.LocalEndpoint).Port;
        Free.Stop();
        string Folder = Path.Combine(Path.GetTempPath(), "VersionTests" + Port);
        Directory.CreateDirectory(Path.Combine(Folder, "version"));
        string VersionFile = Path.Combine(Folder, "version", "回転専科.txt");
        string Serve = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../stubs/support_site/serve.py");
        Process Site = Python("\"" + Serve + "\" " + Port + " \"" + Folder + "\"");
        string Config = Path.Combine(Folder, "Tests.config");
        // Only the config copy points at the new port, which is why the query runs in a domain
        // created with Setup.ConfigurationFile set to it.
        File.WriteAllText(Config, File.ReadAllText(AppDomain.CurrentDomain.SetupInformation.ConfigurationFile).Replace(":8099/", ":" + Port + "/"));
        AppDomainSetup Setup = new AppDomainSetup();
        Setup.ApplicationBase = AppDomain.CurrentDomain.BaseDirectory;
        Setup.ConfigurationFile = Config;
        AppDomain Domain = AppDomain.CreateDomain("VersionTests", null, Setup);
        // Waits at most 50 × 100 ms, about 5 s, until the site accepts a connection.
        for (int i = 0; i < 50; i++)
        {
            try { new TcpClient("127.0.0.1", Port).Close(); break; } catch (SocketException) { Thread.Sleep(100); }
        }

        bool NewVersion;
        try
        {
            // 数値で比べる(文字列なら 2.10.0 < 2.2.5)
            File.WriteAllText(VersionFile, "2.10.0\n回転を速くしました。\n");
            string Answer = Ask(Domain, out NewVersion);
            Assert.True(NewVersion);
            Assert.Contains("2.10.0", Answer);
            Assert.Contains("回転を速くしました。", Answer);

            File.WriteAllText(VersionFile, "2.2.5\n");
            Assert.Contains("最新バージョン", Ask(Domain, out NewVersion));
            Assert.False(NewVersion);
        }
        finally
        {
            Site.Kill();
            Site.WaitForExit();
        }
        // After the site is killed, the same query reports no response and no new version.
        Assert.Contains("応答がありませんでした", Ask(Domain, out NewVersion));
        Assert.False(NewVersion);
        AppDomain.Unload(Domain);
        Directory.Delete(Folder, true);
    }

    [Fact]
    public void OpenCheckLocksOutOtherProcesses()
    {
        string LockFile = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "VersionTests.lock");
        // The python line opens the file for append and takes an exclusive non-blocking lock. It
        // exits with 0 when it gets the lock, and with a non-zero code when lockf raises.
        string TryLock = "-c \"import fcntl, sys; fcntl.lockf(open(sys.argv[1], 'a'), fcntl.LOCK_EX | fcntl.LOCK_NB)\" \"" + LockFile + "\"";
        Directory.CreateDirectory(Path.GetDirectoryName(LockFile));

        // 別のプロセスが終われば、そのロックは解かれて起動できる
        Process Other = Python(TryLock);
        // The lock a process holds ends with that process, so a lock left by a finished process
        // does not stop OpenCheck.
        Other.WaitForExit();
        Assert.Equal(0, Other.ExitCode);
        new CShareData("VersionTests", "1.0", "", 2020, "", "", 0, 0, 0).OpenCheck();

        // 起動中は別のプロセスからロックできない
        Other = Python(TryLock);
        Other.WaitForExit();
        Assert.NotEqual(0, Other.ExitCode);
    }
}
