/*
 * Runs 300 daily bars of two summed sine waves through ZensaVioCalculations and checks what
 * AnalyzeSpectrum leaves. The checks cover the fit error, turns that alternate, a forecast that
 * depends on the estimation period, and a fit on the RSI series under detrend type 1. One test
 * adds prices by hand to show that a repeated timestamp is dropped.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BrataRen;
using Xunit;

public class ZensaVioCalculationsTests
{
    private const int RsiPeriod = 14;

    /// <summary>
    /// Sets the analysis up as ZensaVioCore20.StartUp does and feeds it two sine waves (periods 40,
    /// or the one given, and 15, amplitudes 10 and 5) around 100, one bar a day.
    /// </summary>
    private static ZensaVioCalculations Analyze(int iDetrendType, int iEstimatePeriod, double iLongPeriod = 40)
    {
        ZensaVioCalculations calc = new ZensaVioCalculations();
        calc.SetFftParameters(10, "1", "ES", "1", "Day", RsiPeriod, iDetrendType, iEstimatePeriod, 2);
        calc.features.Setup(3);
        calc.features.SetRsiPeriod(RsiPeriod);

        DateTime start = new DateTime(2026, 1, 1);
        for (int i = 0; i < 300; i++)
        {
            DateTime day = start.AddDays(i);
            // The time is always midnight, so each bar's timestamp differs only by its day.
            calc.AddPrice(day.Year, day.Month, day.Day, 0, 0, 0, 100 + 10 * Math.Sin(2 * Math.PI * i / iLongPeriod) + 5 * Math.Sin(2 * Math.PI * i / 15));
        }
        calc.AnalyzeSpectrum();
        return calc;
    }

    [Fact]
    public void FitFollowsTheSeriesAndTurnsAlternate()
    {
        ZensaVioCalculations calc = Analyze(0, 120);

        Assert.Equal(300, calc.GetNumDataPointsLoaded());
        // The fit must be close but not exact.
        Assert.InRange(calc.fft.GetSse(), 0.01, 3);

        int numTurns = calc.turningPoints.GetNumTurningPoints();
        Assert.InRange(numTurns, 4, 120);
        // Each turn must point opposite the one before it.
        for (int i = 1; i < numTurns; i++)
            Assert.Equal(-calc.turningPoints.GetTurnPointDirection(i - 1), calc.turningPoints.GetTurnPointDirection(i));
    }

    [Fact]
    public void FitKeepsThePhaseOfACycleThatDoesNotDivideTheWindow()
    {
        // 7 cycles of 120/7 bars in a window of 120: the phase index wraps with a remainder.
        Assert.InRange(Analyze(0, 120, 120.0 / 7).fft.GetSse(), 0.01, 0.6);
    }

    [Theory]
    [InlineData(119, 0)]
    [InlineData(120, 120)]
    public void ForecastNeedsAnEstimatePeriodOf120(int iEstimatePeriod, int iNumForecast)
    {
        // 119 gives no forecast at all, while 120 gives 120 values.
        Assert.Equal(iNumForecast, Analyze(0, iEstimatePeriod).fft.GetForecastedCycleValues().Count);
    }

    [Fact]
    public void RepeatedTimestampIsDropped()
    {
        ZensaVioCalculations calc = new ZensaVioCalculations();
        calc.SetFftParameters(10, "1", "ES", "1", "Day", RsiPeriod, 0, 120, 2);
        calc.AddPrice(2026, 1, 2, 9, 30, 0, 100);
        // The same second again: the 101 is dropped and the first price stays.
        calc.AddPrice(2026, 1, 2, 9, 30, 0, 101);
        calc.AddPrice(2026, 1, 2, 9, 30, 1, 102);

        Assert.Equal(new List<double> { 100, 102 }, calc.fft.rawPricePoints);
    }

    [Fact]
    public void DetrendTypeOneFitsTheRsiSeries()
    {
        ZensaVioCalculations calc = Analyze(1, 120);
        List<double> fitted = calc.fft.GetHistoricalCycleValues();
        // 300 - 121 skips 179 points, so these 120 RSI values end one before the last bar.
        double rsiMean = calc.fft.rsiPricePoints.Skip(300 - 121).Take(120).Average();

        Assert.Equal(120, fitted.Count);
        Assert.InRange(fitted.Average(), rsiMean - 5, rsiMean + 5);
    }
}
