using System;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// Base of the tests that write under Documents\ZensaVio: they run one at a time, and each removes
/// the files and folders it made.
/// </summary>
[Xunit.Collection("Documents")]
public abstract class DocumentsTests : IDisposable
{
    protected static readonly string zensaVioFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "ZensaVio");
    private readonly List<string> madePaths = new List<string>();

    /// <summary>
    /// Marks a file or folder, if it isn't there yet, for removal after the test; list a folder
    /// before what goes in it.
    /// </summary>
    protected string Made(string iPath)
    {
        if (!File.Exists(iPath) && !Directory.Exists(iPath))
            madePaths.Add(iPath);
        return iPath;
    }

    public void Dispose()
    {
        for (int i = madePaths.Count - 1; i >= 0; i--)
        {
            if (File.Exists(madePaths[i]))
                File.Delete(madePaths[i]);
            else if (Directory.Exists(madePaths[i]))
                Directory.Delete(madePaths[i], true);
        }
    }
}
