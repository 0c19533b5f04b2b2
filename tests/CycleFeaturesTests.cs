/*
 * Checks the CycleFeatures that Compute builds up bar by bar. The second argument of Compute is
 * the cycle, the third the RSI and the fourth the sse. One helper drives an upward forecast to a
 * flip, and three tests reuse its result for the scoring, the feature strings and the header. The
 * remaining tests use a single bar, or none, to pin the RSI channel position, the smoothing and
 * the linear discriminant arithmetic.
 */
using System;
using System.Collections.Generic;
using BrataRen;
using Xunit;

public class CycleFeaturesTests
{
    /// <summary>
    /// A fixed time makes the feature strings of two calls comparable.
    /// </summary>
    private static readonly DateTime nineThirty = new DateTime(2026, 3, 4, 9, 30, 0);

    /// <summary>
    /// Twelve bars forecast up (7 of the first 10 rise, then 2 more), seeded with a total of 10
    /// bars, then a flip bar forecast down with 8 bars remaining and 20 in total.
    /// </summary>
    private static CycleFeatures FeaturesUpToAFlip()
    {
        CycleFeatures features = new CycleFeatures();
        // Setup(2) below averages cycle and forecast over two bars; these tests use 0.
        features.Setup(0);
        // The first argument is one above the cycle, so each of these bars forecasts up.
        foreach (double cycle in new double[] { 10, 11, 12, 11, 12, 13, 12, 13, 12, 13 })
            features.Compute(cycle + 1, cycle, 50, 5, 3, 10, 40, 1);
        // 70 is 7 rising bars out of 10 as a percent, and 10 predicted bars is the 10 passed as
        // the sixth argument.
        Assert.Equal(70, features.GetCycleBlipConfidence);
        Assert.Equal(10, features.GetNumBarsPredicted);

        features.Compute(15, 14, 50, 5, 3, 10, 40, 1);
        features.Compute(16, 15, 50, 5, 3, 10, 40, 1);
        // The first argument below the cycle (13 under 14) and a cycle falling from 15 make this
        // the flip bar.
        features.Compute(13, 14, 50, 5, 8, 20, 40, 1);
        return features;
    }

    [Fact]
    public void ForecastFlipScoresTheEndedCycleAndStartsANewOne()
    {
        CycleFeatures features = FeaturesUpToAFlip();

        Assert.Equal(1, features.GetPreviousForecastCycleDirection);
        Assert.Equal(-1, features.GetForecastCycleDirection);
        // The ended up-cycle is scored: 7 + 2 = 9 rising bars out of 12 is 75.
        Assert.Equal(75, features.GetCycleBlipAccuracy);
        // Only one cycle has been scored, so the average equals it.
        Assert.Equal(75, features.GetCycleBlipAccuracyAvg);
        Assert.Equal(9, features.GetNumCycleBarsPredictedAccuracy);
        Assert.Equal(100, features.GetCycleBlipConfidence);
        Assert.Equal(8, features.GetNumBarsPredicted);
        Assert.Equal(8, features.GetNumBarsRemaining);
        Assert.Equal(8, features.GetNumBarsTotal);
        Assert.Equal(45, features.GetCycleAmplitude);
    }

    [Theory]
    [InlineData(1, 45, 75)]
    [InlineData(1, 35, 125)]
    [InlineData(1, 65, -25)]
    [InlineData(-1, 55, 75)]
    [InlineData(0, 45, 0)]
    public void RsiPositionInTheSseChannel(int iDirection, double iRsi, int iPosition)
    {
        // Cycle 50, sse 5 and the default threshold 2 give a channel of 40 to 60.
        CycleFeatures features = new CycleFeatures();
        features.Setup(0);
        // Here 50 plus the direction is the forecast, so its side of 50 sets the direction. For an
        // up forecast the position is measured down from 60: RSI 45 gives (60 - 45) / 20 = 75, and
        // RSI 65 falls outside to -25. For a down forecast it is measured up from 40: RSI 55 gives
        // 75. A flat forecast gives 0.
        features.Compute(50 + iDirection, 50, iRsi, 5, 0, 0, 0, 0);

        Assert.Equal(iPosition, features.GetRsiPositionToSse);
    }

    [Fact]
    public void SetupWithAPeriodSmoothsCycleAndForecast()
    {
        CycleFeatures features = new CycleFeatures();
        features.Setup(2);
        features.Compute(12, 10, 50, 5, 0, 0, 0, 0);
        features.Compute(30, 20, 50, 5, 0, 0, 0, 0);

        // The two bars are averaged: cycle (10 + 20) / 2 = 15 and forecast (12 + 30) / 2 = 21.
        Assert.Equal(15, features.GetCycleValue);
        Assert.Equal(21, features.GetForecastValue);
    }

    [Fact]
    public void FeatureStringReadsBackToTheSameLine()
    {
        CycleFeatures features = FeaturesUpToAFlip();

        string line = features.GetFeatureString(nineThirty, ";");
        // The one-argument constructor reads the ';'-separated form back.
        Assert.Equal(line, new CycleFeatures(line).GetFeatureString(nineThirty, ";"));

        // Passing true adds the date and time column, which the three-argument constructor parses
        // back.
        string timed = features.GetFeatureString(nineThirty, ";", true);
        CycleFeatures parsed = new CycleFeatures(timed, ';', true);
        Assert.Equal(nineThirty, parsed.GetDateTime);
        Assert.Equal(timed, parsed.GetFeatureString(parsed.GetDateTime, ";", true));
    }

    [Fact]
    public void ModifiedFeatureStringWritesTheGivenAlertCount()
    {
        CycleFeatures features = FeaturesUpToAFlip();
        string[] plain = features.GetFeatureString(nineThirty, ";").Split(';');
        string[] modified = features.GetFeatureStringModified(nineThirty, ";", 7).Split(';');

        // Column 19 holds the alert count; the plain string writes 0 there, and every other column
        // must match.
        Assert.Equal("0", plain[19]);
        plain[19] = "7";
        Assert.Equal(plain, modified);
    }

    [Fact]
    public void HeaderNamesAColumnForEachField()
    {
        CycleFeatures features = FeaturesUpToAFlip();
        string header = features.GetOutputFileHeader;

        Assert.StartsWith("DATETIME,HOUR,FORECAST CYCLE DIRECTION,", header);
        // The header is comma-joined, so its column count is compared with the timed comma line.
        Assert.Equal(features.GetFeatureString(nineThirty, ",", true).Split(',').Length, header.Split(',').Length);
    }

    [Fact]
    public void DiscriminantWeighsNamedFeaturesAndTheHour()
    {
        CycleFeatures features = new CycleFeatures();
        features.Setup(0);
        features.Compute(11, 10, 50, 5, 0, 0, 0, 0);
        Dictionary<string, double> weights = new Dictionary<string, double> { { "HOUR", 2 }, { "CYCLE VALUE", 0.5 }, { "NO SUCH FEATURE", 100 } };

        // Hour 9 times 2 is 18, plus cycle 10 times 0.5 is 5, giving 23; a name that matches no
        // feature adds nothing.
        Assert.Equal(23, features.ComputeLinearDiscriminateZ(new DateTime(2026, 3, 4, 9, 0, 0), weights));
    }

    [Fact]
    public void ProbabilityOfTrueFallsWithTheScoreAndStopsAt100()
    {
        CycleFeatures features = new CycleFeatures();
        Dictionary<string, double> hour = new Dictionary<string, double> { { "HOUR", 1 } };
        DateTime threeOClock = new DateTime(2026, 3, 4, 3, 0, 0);

        // No Setup or Compute is needed because only HOUR, 3 here, is weighted. Coefficient 0.1
        // gives 70, while -0.1 reaches the 100 cap.
        Assert.Equal(70, features.ComputeLinearDiscriminateProbabilityOfTrue(threeOClock, hour, 0.1, 0), 9);
        Assert.Equal(100, features.ComputeLinearDiscriminateProbabilityOfTrue(threeOClock, hour, -0.1, 0), 9);
    }
}
