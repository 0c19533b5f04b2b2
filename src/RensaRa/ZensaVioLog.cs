using System.IO;

namespace RensaRa
{
    public class ZensaVioLog
    {
        private FileStream dumpFileStream;
        private StreamWriter dumpFilewriter;
        private string dumpDirectory = null;
        private string dumpFile = null;

        public ZensaVioLog(string iFileName)
        {
            // The path is built with a backslash separator, so it is Windows-specific.
            dumpDirectory = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal) + @"\ZensaVio\Log\";

            if (!Directory.Exists(dumpDirectory))
                Directory.CreateDirectory(dumpDirectory);

            dumpFile = Path.Combine(dumpDirectory, iFileName);
        }

        public void WriteHeader(string iHeader)
        {
            // Each header starts a fresh file; any previous log of the same name is closed and lost.
            CloseLog();
            if (File.Exists(dumpFile))
                File.Delete(dumpFile);

            dumpFileStream = File.Open(dumpFile, FileMode.OpenOrCreate, FileAccess.Write, FileShare.ReadWrite);
            dumpFilewriter = new StreamWriter(dumpFileStream);

            dumpFilewriter.WriteLine(iHeader);
        }

        public void CloseLog()
        {
            if (dumpFilewriter == null)
                return;

            // The writer is let go after closing, so a later WriteToLog returns early.
            dumpFilewriter.Close();
            dumpFilewriter = null;
        }

        public void WriteToLog(string iValue)
        {
            if (dumpFilewriter == null)
                return;

            dumpFilewriter.WriteLine(iValue);
        }
    }
}
