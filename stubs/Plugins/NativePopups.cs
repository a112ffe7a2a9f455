// Stand-in for the TheNextFlow native popups and share plugins: the dialog asks on the console and reads the answer line from standard input; the share sheet prints the file it was handed.
using System;

namespace TheNextFlow.UnityPlugins
{
    public static class MobileNativePopups
    {
        public static void OpenAlertDialog(string title, string message, string yes, string no, Action onYes, Action onNo)
        {
            Console.WriteLine("[Dialog] " + title + ": " + message + " [" + yes + "/" + no + "]");
            string answer = Console.In.ReadLine();
            answer = answer == null ? "" : answer.Trim();
            bool isYes = answer.Equals(yes, StringComparison.OrdinalIgnoreCase)
                || answer.Equals("y", StringComparison.OrdinalIgnoreCase)
                || answer.Equals("yes", StringComparison.OrdinalIgnoreCase);
            Console.WriteLine("[Dialog] answer: " + (isYes ? yes : no));
            if (isYes)
            {
                if (onYes != null)
                    onYes();
            }
            else
            {
                if (onNo != null)
                    onNo();
            }
        }
    }

    public static class MobileNativeShare
    {
        public static void ShareImage(string imagePath, string message)
        {
            Console.WriteLine("[Share] sharing " + imagePath);
        }
    }
}
