/*
 * With the licence refused, StartUp and bar feeding load nothing into the core or its indCycle,
 * and the note carries the refusal reason.
 */
using BrataRen;
using Xunit;

public class ZensaVioCore20Tests
{
    [Fact]
    public void HostStartEndsAtTheRefusedLicence()
    {
        ZensaVioCore20 core = new ZensaVioCore20();
        core.StartUp("user@example.com", "fingerprint", "ES", "1", "Day", 10, 3);
        for (int day = 1; day <= 20; day++)
        {
            // Inputs are updated before each price, as a platform does.
            core.UpdateInputs(0, 1, day, 2026, 0, 0, 0);
            core.AddPrice(2026, 1, day, 0, 0, 0, 100 + day);
        }
        core.AnalyzeSpectrum();

        Assert.Equal(0, core.IsLicenseValid());
        Assert.Contains("Licence refused", core.GetLicenseNote());
        Assert.Equal(0, core.GetNumDataPointsLoaded());
        Assert.Equal(0, core.indCycle.GetNumDataPointsLoaded());
        Assert.Equal(1, core.GetDetrendPeriod());
    }
}
