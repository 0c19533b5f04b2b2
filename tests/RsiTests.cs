/*
 * Checks Rsi at its extremes and checks that SetPeriod keeps the running averages. Feed returns
 * the value after the last price, or 0 when it is given none.
 */
using CalraNix;
using Xunit;

public class RsiTests
{
    private static double Feed(Rsi iRsi, params double[] iPrices)
    {
        double value = 0;
        foreach (double price in iPrices)
            value = iRsi.Compute(price);
        return value;
    }

    [Fact]
    public void RsiRunsFromFallsOnlyToRisesOnly()
    {
        Assert.Equal(50, Feed(new Rsi(14), 10));
        // Rises only leave the average loss at 0, which gives 100.
        Assert.Equal(100, Feed(new Rsi(3), 10, 11, 13, 14, 16));
        Assert.Equal(0, Feed(new Rsi(3), 16, 14, 13, 11, 10));

        double mixed = Feed(new Rsi(3), 10, 12, 11, 13, 12, 11);
        // Mixed changes must land strictly inside the range.
        Assert.InRange(mixed, 1, 99);
    }

    [Fact]
    public void SetPeriodKeepsTheRunningAverages()
    {
        Rsi rsi = new Rsi(2);
        Feed(rsi, 10, 11, 10);
        rsi.SetPeriod(4);

        // Gains 1, 0 and losses 0, 1 average to 0.5 each; the third change (-1) weighs 1/3:
        // gain 1/3, loss 2/3, so 100 - 100 / 1.5.
        Assert.Equal(4, rsi.GetPeriod());
        // Had the period stayed 2, the weight would be 1/2, giving gain 0.25, loss 0.75 and an RSI
        // of 25.
        Assert.Equal(100 - 100 / 1.5, rsi.Compute(9), 9);
    }
}
