/*
 * Appends text lines to a named file in a ZensaVio\LogSteps folder under the user's Personal
 * folder. The constructor creates the folder and fixes the path. Each write shares the file for
 * reading and writing, so other readers can open it in between.
 */
using System.IO;

namespace RensaRa
{
    public class ZensaVioLogTrace
    {
        private string dumpDirectory = null;
        private string dumpFile = null;

        public ZensaVioLogTrace(string iFileName)
        {
            dumpDirectory = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal) + @"\ZensaVio\LogSteps\";

            if (!Directory.Exists(dumpDirectory))
                Directory.CreateDirectory(dumpDirectory);

            dumpFile = Path.Combine(dumpDirectory, iFileName);
        }

        public void WriteToLog(string iValue)
        {
            // Opens and closes the file on every call, appending each line to the earlier ones.
            using (FileStream dumpFileStream = File.Open(dumpFile, FileMode.Append, FileAccess.Write, FileShare.ReadWrite))
            {
                using (StreamWriter dumpFilewriter = new StreamWriter(dumpFileStream))
                {
                    dumpFilewriter.WriteLine(iValue);
                }
            }
        }
    }
}
