/*
 * Provides lenient conversions of form values and a timer restart helper.
 */
using System.Globalization;
using System.Windows.Forms;

namespace DllShare
{
    /// <summary>
    /// 型変換などの共通関数です。
    /// </summary>
    public class CFunction
    {
        public static string ObjectToString(object Data)
        {
            return Data == null ? "" : Data.ToString();
        }

        // 数値でない文字列(空の入力欄など)は 0
        public static int ObjectToInt(object Data)
        {
            // The cast truncates toward zero: "3.9" gives 3 and "-2.5" gives -2.
            return (int)ObjectToFloat(Data);
        }

        public static float ObjectToFloat(object Data)
        {
            float Value;
            // Parsing uses the user's culture. NumberStyles.Float allows a sign, a decimal point
            // and an exponent but no group separator, so "1,000" with comma grouping gives 0.
            if (float.TryParse(ObjectToString(Data), NumberStyles.Float, CultureInfo.CurrentCulture, out Value))
            {
                return Value;
            }
            return 0;
        }

        public static void TimerReStart(Timer Timer, int Interval)
        {
            // Stopping first makes Start count the full new Interval from now.
            Timer.Stop();
            Timer.Interval = Interval;
            Timer.Start();
        }
    }
}
