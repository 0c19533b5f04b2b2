/*
 * Checks the two loggers under Documents\ZensaVio. For ZensaVioLog, a header starts its file over,
 * and writes after CloseLog are lost. ZensaVioLogTrace, in the LogSteps folder, appends each line.
 * Each test lists its folder, subfolder and file with Made in that order, so cleanup deletes them
 * file first.
 */
using System;
using System.IO;
using RensaRa;
using Xunit;

public class ZensaVioLogTests : DocumentsTests
{
    [Fact]
    public void HeaderStartsAFreshFileAndAWriteAfterCloseIsIgnored()
    {
        // Made registers only paths not yet present, so a folder that already exists survives
        // cleanup.
        Made(zensaVioFolder);
        Made(Path.Combine(zensaVioFolder, "Log"));
        string file = Made(Path.Combine(zensaVioFolder, "Log", "brataren-test.log"));

        ZensaVioLog log = new ZensaVioLog("brataren-test.log");
        log.WriteHeader("old header");
        log.WriteToLog("old line");
        log.CloseLog();
        // The second header drops "old header" and "old line" from the file.
        log.WriteHeader("HEADER");
        log.WriteToLog("line");
        log.CloseLog();
        // This write after the close must leave the file as asserted below.
        log.WriteToLog("after close");

        Assert.Equal("HEADER" + Environment.NewLine + "line" + Environment.NewLine, File.ReadAllText(file));
    }
}

public class ZensaVioLogTraceTests : DocumentsTests
{
    [Fact]
    public void LinesAccumulate()
    {
        Made(zensaVioFolder);
        Made(Path.Combine(zensaVioFolder, "LogSteps"));
        string file = Made(Path.Combine(zensaVioFolder, "LogSteps", "brataren-test.log"));

        ZensaVioLogTrace trace = new ZensaVioLogTrace("brataren-test.log");
        trace.WriteToLog("hello world");
        trace.WriteToLog("hi");

        Assert.Equal("hello world" + Environment.NewLine + "hi" + Environment.NewLine, File.ReadAllText(file));
    }
}
