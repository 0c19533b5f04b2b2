/*
 * Checks the ZensaVioSMA moving average and its last-turn search.
 */
using BrataRen;
using Xunit;

public class ZensaVioSMATests
{
    [Fact]
    public void AverageCoversTheLastPeriodPoints()
    {
        ZensaVioSMA sma = new ZensaVioSMA(3);
        Assert.Equal(1, sma.Average(1));
        Assert.Equal(1.5, sma.Average(2));
        Assert.Equal(2, sma.Average(3));
        // Once full, only the last 3 points count: (2 + 3 + 6) / 3.
        Assert.Equal(11 / 3.0, sma.Average(6));
    }

    [Fact]
    public void LastTurnPointGivesItsBarCountAndPredecessor()
    {
        // Period 1 makes each average equal its point, so the search runs on the raw values 1, 2,
        // 5, 4, 3.
        ZensaVioSMA sma = new ZensaVioSMA(1);
        foreach (double point in new double[] { 1, 2, 5, 4, 3 })
            sma.Average(point);

        double value = -1;
        Assert.Equal(3, sma.ComputeLastTurnPoint(ref value));
        Assert.Equal(2, value);
    }

    [Fact]
    public void NoTurnGivesZero()
    {
        ZensaVioSMA sma = new ZensaVioSMA(1);
        foreach (double point in new double[] { 1, 2, 3 })
            sma.Average(point);

        double value = -1;
        Assert.Equal(0, sma.ComputeLastTurnPoint(ref value));
        // The ref value is overwritten with 0 even when no turn is found.
        Assert.Equal(0, value);
    }
}
