/*
 * Wraps a FourierTransform and turns its output into turning points and cycle features.
 * SetFftParameters must run before AnalyzeSpectrum does anything. Each analysis runs the
 * transform, then finds the most recent past turn in the fitted history. It then scans the
 * forecast for future peaks and troughs. Last, it hands the first forecast value, the first
 * spectrum entry, the latest RSI, the error and the turning-point data to features.Compute.
 */
using System;
using System.Collections.Generic;

/**
 * Dev Note: ZensaVioCalculations Class
 */
namespace BrataRen
{
    public class ZensaVioCalculations
    {
        public CycleFeatures features;
        public CalraNix.FourierTransform fft;
        public TurningPoints turningPoints;
        /// <summary>
        /// Stays false until SetFftParameters runs. AddPrice is not gated by it, yet the
        /// transform's RSI object only exists after that call.
        /// </summary>
        private bool bIsParametersSet;
        
        public ZensaVioCalculations()
        {
            bIsParametersSet = false;
            fft = new CalraNix.FourierTransform();
            turningPoints = new TurningPoints();
            features = new CycleFeatures();
        }

        public void SetFftParameters(int iDisplacement, string iSectorId, string iSymbol, string iBarsId, string iInterval, int iRsiPeriod,
            int iDetrendType, int iEstimatePeriod, int iNumCycles)
        {
            bIsParametersSet = true;
            fft.SetParameters(iDisplacement, iSectorId, iSymbol, iBarsId, iInterval, iRsiPeriod, iDetrendType, iEstimatePeriod, iNumCycles);
        }

        public void AddPrice(int iYear, int iMonth, int iDay, int iHour, int iMinute, int iSecond, double iPrice)
        {
            fft.AddPrice(iYear, iMonth, iDay, iHour, iMinute, iSecond, iPrice);
        }

        public int GetNumDataPointsLoaded()
        {
            return fft.GetNumDataPointsLoaded();
        }

        public void AnalyzeSpectrum()
        {
            if (!bIsParametersSet)
                return;

            fft.AnalyzeSpectrum();

            // The argument is evaluated first, so the past-turn scan runs before Clear() and the
            // future scan. The newest fitted value it returns seeds that scan. At least one price
            // must be loaded, because fft.GetRsi reads the last RSI value.
            ComputeFutureTurningPoints(ComputeLastTurningPoint());
            features.Compute(fft.GetForecastedCycleValues(0), fft.GetCompleteSpectrumByIndexDouble(0), fft.GetRsi(), fft.GetSse(),
                                turningPoints.GetTurnPointBar(0), turningPoints.GetTotalNumCycleBars(), turningPoints.GetCycleCompletePercent(), turningPoints.GetCycleAmplitude());
        }

        private double ComputeLastTurningPoint()
        {
            List<double> cycleHistory = fft.GetHistoricalCycleValues();
            if (cycleHistory.Count == 0)
                return 0;

            // Each candidate is compared with the newest fitted value, not with its neighbour, and
            // the first local peak or trough found going back is recorded. Example: history 5, 6,
            // 7, 4 records index 2 with value 7.
            double prevPricePoint = cycleHistory[0];
            for (int i = 1; i < cycleHistory.Count; i++)
            {
                if (i < (cycleHistory.Count - 1))
                {
                    if ((cycleHistory[i] > prevPricePoint) && (cycleHistory[i + 1] < cycleHistory[i]))
                    {
                        turningPoints.SetPriorTurn(i, cycleHistory[i]);
                        i = cycleHistory.Count - 1;
                        break;
                    }
                    else if ((cycleHistory[i] < prevPricePoint) && (cycleHistory[i + 1] > cycleHistory[i]))
                    {
                        turningPoints.SetPriorTurn(i, cycleHistory[i]);
                        i = cycleHistory.Count - 1;
                        break;
                    }
                }
            }

            return cycleHistory[0];
        }

        private void ComputeFutureTurningPoints(double iPrevCycle0)
        {
            List<double> cycleForecast = fft.GetForecastedCycleValues();

            // With no forecast, the turning points from the previous analysis are left in place.
            if (cycleForecast.Count == 0)
                return;

            turningPoints.Clear();
            double prevPricePoint = iPrevCycle0;
            for (int d = 0; d < Math.Min(cycleForecast.Count, 120); d++)
            {
                if (d < (cycleForecast.Count - 1))
                {
                    // A local peak is stored with direction -1 and a trough with 1. The last
                    // forecast bar is never tested, since it has no successor. Example: seed 10
                    // and forecast 12, 11, 13 give a peak at 0 and a trough at 1.
                    if ((cycleForecast[d] > prevPricePoint) && (cycleForecast[d + 1] < cycleForecast[d]))
                    {
                        turningPoints.AddPoint(d, -1, cycleForecast[d]);
                    }
                    else if ((cycleForecast[d] < prevPricePoint) && (cycleForecast[d + 1] > cycleForecast[d]))
                    {
                        turningPoints.AddPoint(d, 1, cycleForecast[d]);
                    }
                }

                prevPricePoint = cycleForecast[d];
            }
        }
    }
}
