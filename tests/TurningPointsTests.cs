/*
 * Checks the cycle figures TurningPoints derives from a prior turn plus added points, and what its
 * getters give when they are short of data.
 */
using BrataRen;
using Xunit;

public class TurningPointsTests
{
    [Fact]
    public void CycleFiguresComeFromThePriorAndNextTurns()
    {
        TurningPoints turns = new TurningPoints();
        turns.SetPriorTurn(6, 10);
        turns.AddPoint(4, -1, 30);
        turns.AddPoint(5, 1, 12.123456789);

        // 60 matches 6 of 10 as a percent from SetPriorTurn.
        Assert.Equal(60, turns.GetCycleCompletePercent());
        Assert.Equal(2, turns.GetCycleAmplitude());
        Assert.Equal(10, turns.GetTotalNumCycleBars());
        Assert.Equal(9, turns.GetTotalNumCycleBarsNext());
        // The value comes back unrounded.
        Assert.Equal(12.123456789, turns.GetTurnPointValueDouble(1));
        // Index 2 is past the two added points, so each getter gives -1 instead of throwing.
        Assert.Equal(-1, turns.GetTurnPointValueDouble(2));
        Assert.Equal(-1, turns.GetTurnPointBar(2));
        Assert.Equal(-1, turns.GetTurnPointDirection(2));
    }

    [Fact]
    public void FewTurnsGiveZeros()
    {
        TurningPoints turns = new TurningPoints();
        Assert.Equal(0, turns.IsCycleTurningPointsValid());
        Assert.Equal(0, turns.GetCycleCompletePercent());
        Assert.Equal(0, turns.GetCycleAmplitude());
        Assert.Equal(0, turns.GetTotalNumCycleBars());

        turns.SetPriorTurn(6, 10);
        turns.AddPoint(4, -1, 30);
        // One added point is not enough for the next-cycle total, even with a prior turn set.
        Assert.Equal(0, turns.GetTotalNumCycleBarsNext());
    }
}
