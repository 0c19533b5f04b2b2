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
            // Opens and closes the file on every call; OpenOrCreate without seeking writes from
            // offset 0, overwriting earlier content rather than appending.
            using (FileStream dumpFileStream = File.Open(dumpFile, FileMode.OpenOrCreate, FileAccess.Write, FileShare.ReadWrite))
            {
                using (StreamWriter dumpFilewriter = new StreamWriter(dumpFileStream))
                {
                    dumpFilewriter.WriteLine(iValue);
                }
            }
        }
    }
}
