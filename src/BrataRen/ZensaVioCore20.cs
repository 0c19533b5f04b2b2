/*
 * Front end that gates every call on the inputs manager. StartUp builds the manager once from the
 * caller's details, then pushes the symbol, sector and the manager's RSI, estimate and cutoff
 * values into the calculation object. UpdateInputs re-reads those values for a given date and
 * pushes them again. While IsInputValid reports 0, each price, analysis and getter call returns
 * early or gives a fallback value; otherwise it reaches into indCycle's transform, turning points
 * or features.
 */
using System;
using ZensaVioInputsSupport;

/**
 * Dev Note: Root Class Object join all
 */
namespace BrataRen
{
    public class ZensaVioCore20
    {
        /// <summary>
        /// Cached by StartUp so that UpdateInputs can resend the same identifiers together with
        /// fresh manager values.
        /// </summary>
        private int displacement;
        private string symbol;
        private string barsId;
        private string barsInterval;
        private string sectorId;
        private ZensaVioInputsManager inputManager;
        public ZensaVioCalculations indCycle;

        public ZensaVioCore20()
        {
            indCycle = new ZensaVioCalculations();
        }

        /// <summary>
        /// Runs only once per instance; later calls return because inputManager is already set. The
        /// symbol and sector come from the manager, not straight from iSymbolName.
        /// </summary>
        public void StartUp(string iEmailAddress, string iFingerprint, string iSymbolName, string iBarsId,
                            string iBarsInterval, int iDisplacement, int iPeriod)
        {
            if (inputManager != null)
                return;

            displacement = iDisplacement;
            barsId = iBarsId;
            barsInterval = iBarsInterval;
            inputManager = new ZensaVioInputsManager(iEmailAddress, iFingerprint, iSymbolName, iBarsId, iBarsInterval);

            symbol = inputManager.GetServerSymbol();
            sectorId = inputManager.GetSectorId();

            indCycle.SetFftParameters(displacement, sectorId, symbol, barsId, barsInterval, inputManager.GetInputRsiPeriod(), inputManager.GetDetrendType(),
                                        inputManager.GetInputEstimationPeriod(), inputManager.GetInputCycleCutOff());
            // iPeriod is used only for the features setup; the RSI period comes from the manager.
            indCycle.features.Setup(iPeriod);
            indCycle.features.SetRsiPeriod(inputManager.GetInputRsiPeriod());
        }

        /// <summary>
        /// Requires StartUp first, since inputManager is dereferenced without a check. Prices
        /// already loaded are kept, because SetParameters does not clear the price lists.
        /// </summary>
        public void UpdateInputs(int iIsRealtime, int iMonth, int iDay, int iYear, int iHour, int iMinute, int iSecond)
        {
            inputManager.UpdateInputsByDate(iIsRealtime, iMonth, iDay, iYear, iHour, iMinute, iSecond);
            indCycle.SetFftParameters(displacement, sectorId, symbol, barsId, barsInterval, inputManager.GetInputRsiPeriod(), inputManager.GetDetrendType(),
                                        inputManager.GetInputEstimationPeriod(), inputManager.GetInputCycleCutOff());
            indCycle.features.SetRsiPeriod(inputManager.GetInputRsiPeriod());
        }

        public string DisplayInputs()
        {
            // Example output: "RSI: 14, EP: 100, Cutoff: 5" followed by a newline.
            return "RSI: " + inputManager.GetInputRsiPeriod().ToString()
                + ", EP: " + inputManager.GetInputEstimationPeriod().ToString()
                + ", Cutoff: " + inputManager.GetInputCycleCutOff().ToString() + Environment.NewLine;
        }

        public int IsLicenseValid()
        {
            return inputManager.IsInputValid();
        }

        /// <summary>
        /// The error text is returned only while the inputs are invalid; otherwise the result is an
        /// empty string.
        /// </summary>
        public string GetLicenseNote()
        {
            if (inputManager.IsInputValid() == 0)
                return inputManager.errorString;
            else
                return string.Empty;
        }

        public int GetDetrendPeriod()
        {
            // Falls back to 1 rather than 0 when invalid; otherwise it reports the RSI period.
            if (inputManager.IsInputValid() == 0)
                return 1;
            else
                return inputManager.GetInputRsiPeriod();
        }

        public DateTime GetInputValidDateTime()
        {
            // Returns the current local time while the inputs are invalid.
            if (inputManager.IsInputValid() == 0)
                return DateTime.Now;
            else
                return inputManager.GetInputsDateTime();
        }

        public void AddPrice(int iYear, int iMonth, int iDay, int iHour, int iMinute, int iSecond, double iPrice)
        {
            // Prices that arrive while the inputs are invalid are dropped, not queued, so later
            // analysis never sees them.
            if (inputManager.IsInputValid() == 0)
                return;

            indCycle.AddPrice(iYear, iMonth, iDay, iHour, iMinute, iSecond, iPrice);
        }

        public void AnalyzeSpectrum()
        {
            if (inputManager.IsInputValid() == 0)
                return;

            indCycle.AnalyzeSpectrum();
        }

        public int IsCycleValid()
        {
            // Once the inputs are valid this reports 1, because the transform's check only tests
            // the allocated array size.
            if (inputManager.IsInputValid() == 0)
                return 0;
            else
                return indCycle.fft.IsCyclesValid();
        }

        public double GetRsi()
        {
            if (inputManager.IsInputValid() == 0)
                return 0;
            else
                return indCycle.fft.GetRsi(); 
        }

        public double GetRsiByIdx(int iIndex)
        {
            // iIndex counts back from the latest RSI value. Out-of-range values throw instead of
            // returning the 0 fallback.
            if (inputManager.IsInputValid() == 0)
                return 0;
            else
                return indCycle.fft.GetRsi(iIndex);
        }

        public double GetSse()
        {
            if (inputManager.IsInputValid() == 0)
                return 0;
            else
                return indCycle.fft.GetSse();
        }

        public double GetCompleteSpectrumByIndex(int iIndex)
        {
            // Past the end of the spectrum the transform returns -1, unlike the 0 used while the
            // inputs are invalid.
            if (inputManager.IsInputValid() == 0)
                return 0;
            else
                return indCycle.fft.GetCompleteSpectrumByIndexDouble(iIndex);
        }

        public double GetForecastedCycleValueByIndex(int iIndex)
        {
            // Index 0 is the nearest future bar; missing entries return 0.
            if (inputManager.IsInputValid() == 0)
                return 0;
            else
                return indCycle.fft.GetForecastedCycleValues(iIndex);
        }

        public int TurningPointIsValid()
        {
            if (inputManager.IsInputValid() == 0)
                return 0;
            else
                return indCycle.turningPoints.IsCycleTurningPointsValid();
        }

        public int GetTurningPointCompletePercent()
        {
            if (inputManager.IsInputValid() == 0)
                return 0;
            else
                return indCycle.turningPoints.GetCycleCompletePercent();
        }

        public int GetTurningPointBar(int iValue)
        {
            // iValue indexes the turning points from the last analysis, which the forecast scan
            // adds in increasing bar order.
            if (inputManager.IsInputValid() == 0)
                return 0;
            else
                return indCycle.turningPoints.GetTurnPointBar(iValue);
        }

        public double GetTurningPointValueDouble(int iValue)
        {
            if (inputManager.IsInputValid() == 0)
                return 0;
            else
                return indCycle.turningPoints.GetTurnPointValueDouble(iValue);
        }

        public int GetTurningPointDirection(int iValue)
        {
            if (inputManager.IsInputValid() == 0)
                return 0;
            else
                return indCycle.turningPoints.GetTurnPointDirection(iValue);
        }

        public int GetTurningPointLength()
        {
            if (inputManager.IsInputValid() == 0)
                return 0;
            else
                return indCycle.turningPoints.GetNumTurningPoints();
        }

        public int GetInputPeriod()
        {
            if (inputManager.IsInputValid() == 0)
                return 0;
            else
                return inputManager.GetInputEstimationPeriod();
        }

        public int GetInputCycleCutOff()
        {
            if (inputManager.IsInputValid() == 0)
                return 0;
            else
                return inputManager.GetInputCycleCutOff();
        }

        public int GetNumDataPointsLoaded()
        {
            // Counts accepted prices, after duplicate timestamps are skipped and the 16383 cap is
            // applied.
            if (inputManager.IsInputValid() == 0)
                return 0;
            else
                return indCycle.GetNumDataPointsLoaded();
        }

        public int GetPriorTurnPointBar()
        {
            // Bar offset of the last past turn, counted back from the newest fitted value.
            if (inputManager.IsInputValid() == 0)
                return 0;
            else
                return indCycle.turningPoints.GetPriorTurnBar();
        }

        public int GetForecastCycleDirection()
        {
            // Reads values that features.Compute stored during the last analysis.
            if (inputManager.IsInputValid() == 0)
                return 0;
            else
                return indCycle.features.GetForecastCycleDirection;
        }

        public double GetCycleValue()
        {
            if (inputManager.IsInputValid() == 0)
                return 0;
            else
                return indCycle.features.GetCycleValue;
        }
    }
}
