/*
 * Reads a whole text file into a string, returning an empty string when the folder or the file is
 * absent. The three GetFileContents overloads differ only in the base folder they use: a fixed
 * ZensaVio\Setup folder under the Personal special folder, a caller path under Personal, or a
 * caller path under the executing assembly's directory.
 */
using System;
using System.IO;
using System.Linq;

namespace BrataRen
{
    public static class LogikHelperFunctions
    {
        /// <summary>
        /// Reads a file from the fixed Documents\ZensaVio\Setup folder. A missing folder or file
        /// gives an empty string, so the caller can't tell that apart from an empty file.
        /// </summary>
        public static String GetFileContents(String iFileName)
        {
            String FileContents = String.Empty;
            var dirPath = Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "ZensaVio"), "Setup");

            if (!Directory.Exists(dirPath))
                return String.Empty;

            String loc = Path.Combine(dirPath, iFileName);

            if (!File.Exists(loc))
                return String.Empty;

            // FileShare.ReadWrite lets the read succeed while another process still has the file
            // open for reading or writing.
            using (FileStream fs = File.Open(loc, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (StreamReader sr = new StreamReader(fs))
            {
                if (sr != null)
                {
                    FileContents = sr.ReadToEnd();
                }
            }
            return FileContents;

            
        }

        /// <param name="iPath">Path is relative from MyDocuments (iUseLocal=false) or Executing Dir (iUseLocal=true) </param>
        public static String GetFileContents(String iPath, String iFileName, Boolean iUseLocal = false)
        {
            String Path_To_Use = iPath;
            // Path.Combine returns iPath unchanged when it is rooted, so an absolute path such as
            // C:\cfg ignores the base folder in both branches.
            if (!iUseLocal)
                Path_To_Use = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), iPath);
            else
                Path_To_Use = Path.Combine(System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location), iPath);

            if (!Directory.Exists(Path_To_Use))
                return String.Empty;

            String loc = Path.Combine(Path_To_Use, iFileName);

            if (!File.Exists(loc))
                return String.Empty;

            String FileContents = String.Empty;
            using (FileStream fs = File.Open(loc, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (StreamReader sr = new StreamReader(fs))
            {
                if (sr != null)
                {
                    FileContents = sr.ReadToEnd();
                }
            }
            return FileContents;


        }

        /// <summary>
        /// A two-argument call binds here rather than to the overload with the optional flag, since
        /// C# prefers the candidate that needs no default argument; the result matches iUseLocal
        /// false.
        /// </summary>
        public static String GetFileContents(String iPath, String iFileName)
        {
            String Path_To_Use = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), iPath);

            if (!Directory.Exists(Path_To_Use))
                return String.Empty;

            String loc = Path.Combine(Path_To_Use, iFileName);

            if (!File.Exists(loc))
                return String.Empty;

            String FileContents = String.Empty;
            using (FileStream fs = File.Open(loc, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (StreamReader sr = new StreamReader(fs))
            {
                if (sr != null)
                {
                    FileContents = sr.ReadToEnd();
                }
            }
            return FileContents;
        }
    }
}
