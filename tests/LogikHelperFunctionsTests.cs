/*
 * Checks the GetFileContents overloads and the empty string each returns when something is
 * missing. One argument reads from Documents\ZensaVio\Setup. Two arguments take a folder relative
 * to Documents, and a third argument of false does the same. True makes the folder relative to the
 * assembly's folder instead.
 */
using System.IO;
using BrataRen;
using Xunit;

public class LogikHelperFunctionsTests : DocumentsTests
{
    private string MakeSetupFolder()
    {
        Made(zensaVioFolder);
        string setup = Made(Path.Combine(zensaVioFolder, "Setup"));
        // Made runs before the folder is created, since it registers only paths that don't exist
        // yet.
        Directory.CreateDirectory(setup);
        return setup;
    }

    [Fact]
    public void EachOverloadReadsItsFile()
    {
        File.WriteAllText(Made(Path.Combine(MakeSetupFolder(), "brataren-test.txt")), "setup");
        // Only the folder is registered, and cleanup deletes it recursively, taking local.txt with
        // it.
        string local = Made(Path.Combine(Path.GetDirectoryName(typeof(LogikHelperFunctions).Assembly.Location), "brataren-test"));
        Directory.CreateDirectory(local);
        File.WriteAllText(Path.Combine(local, "local.txt"), "local");

        Assert.Equal("setup", LogikHelperFunctions.GetFileContents("brataren-test.txt"));
        Assert.Equal("setup", LogikHelperFunctions.GetFileContents(Path.Combine("ZensaVio", "Setup"), "brataren-test.txt"));
        Assert.Equal("setup", LogikHelperFunctions.GetFileContents(Path.Combine("ZensaVio", "Setup"), "brataren-test.txt", false));
        Assert.Equal("local", LogikHelperFunctions.GetFileContents("brataren-test", "local.txt", true));
    }

    [Fact]
    public void MissingFolderOrFileGivesAnEmptyString()
    {
        MakeSetupFolder();

        Assert.Equal("", LogikHelperFunctions.GetFileContents("brataren-missing.txt"));
        Assert.Equal("", LogikHelperFunctions.GetFileContents(Path.Combine("ZensaVio", "Setup"), "brataren-missing.txt"));
        // Here the folder itself is missing, not just the file.
        Assert.Equal("", LogikHelperFunctions.GetFileContents("brataren-missing", "file.txt"));
        Assert.Equal("", LogikHelperFunctions.GetFileContents("brataren-missing", "file.txt", true));
    }
}
