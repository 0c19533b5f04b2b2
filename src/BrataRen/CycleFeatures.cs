/*
 * Builds one row of per-bar cycle features and scores it. Compute is called once per bar in time
 * order. It can smooth the forecast and cycle inputs through moving averages created by Setup. It
 * then sets the forecast and actual directions and keeps hit and miss counts that roll into
 * accuracy figures whenever the forecast direction flips. It also places the RSI within a band
 * around the cycle value that the SSE widens. The GetFeatureString methods write the results, the
 * string constructor reads them back in the same field order, and ComputeLinearDiscriminateZ
 * weights them by header column name.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Web.Script.Serialization;

namespace BrataRen
{
    public class CycleFeatures
    {
        /// <summary>
        /// Turns the radian result of Math.Atan into degrees.
        /// </summary>
        private const double radToDeg = 180 / Math.PI;
        /// <summary>
        /// +1 when the forecast is above the cycle value and -1 when it is below. An equal pair
        /// keeps the previous value, so it stays 0 until the first unequal pair.
        /// </summary>
        private int forecastCycleDirection;
        private int priorForecastCycleDirection;
        private double cycleValue;
        private double forecastValue;
        private double rsiValue;
        private int numBarsRemaining;
        /// <summary>
        /// Bars counted by Compute since the last forecast direction flip. It is reset to 0 at a
        /// flip and incremented on the same call, so a new cycle starts at 1.
        /// </summary>
        private int numBarsActualThisCycle;
        /// <summary>
        /// The bars-remaining input captured at the last flip. Its gap from numBarsActualThisCycle
        /// gives the cycle length percentage.
        /// </summary>
        private int numBarsPredicted;
        private int numBarsTotal;
        /// <summary>
        /// The truncated result of ComputeDetrendSsePosition; see that method for its range.
        /// </summary>
        private int rsiPositionToSse;
        private int cyclePercentComplete;
        /// <summary>
        /// Cycle value from the previous Compute call, compared to set actualCycleDirection. It
        /// starts at 0, so the first call's direction is the sign of the cycle value itself.
        /// </summary>
        private double priorCycleValue;
        private int priorActualCycleDirection;
        private int actualCycleDirection;
        private double numCycleBarsPredictedAccuracy;
        private double numCycleBarsPredictedAccuracyAvg;

        /// <summary>
        /// Slope of the cycle as a whole number of degrees, taken from Math.Atan of the amplitude
        /// passed to Compute.
        /// </summary>
        private int cycleAmplitude;
        private double sse;
        /// <summary>
        /// Multiplier on the SSE that sets the band half-width in ComputeDetrendSsePosition.
        /// </summary>
        private double sseAlertThreshold;
        private double sseConfirmThreshold;
        private double sseResetThreshold;
        private bool bRequireTrendForAlert;
        private string outputFileHeader;
        private bool bIsActualOppositeForecast = false;
        private DateTime dt;
        private double cycleBlipAccuracy;
        private double cycleBlipConfidence;
        private double cycleBlipAccuracyAvg;
        private int rsiPeriod;
        private int smoothingPeriod;
        /// <summary>
        /// When smoothingPeriod is nonzero, these replace the raw cycle and forecast inputs in
        /// Compute with their moving means, so cycleValue and forecastValue then hold smoothed
        /// values.
        /// </summary>
        private ZensaVioSMA smaPast;
        private ZensaVioSMA smaFuture;
        /// <summary>
        /// Five-point averages of the accuracy figures computed at each flip.
        /// </summary>
        private ZensaVioSMA smaCycleBlipAccuracyAvg;
        private ZensaVioSMA smaCycleLengthAccuracyAvg;
        /// <summary>
        /// Bars since the last flip on which the actual direction agreed with the forecast (hit) or
        /// opposed it (miss). Both are reset at each flip.
        /// </summary>
        private int cycleBlipHit;
        private int cycleBlipMiss;
        private int numCumulativeAlerts;
        private ZensaVioSMA smaCumulativeAlertCount;

        public int GetForecastCycleDirection
        {
            get
            {
                return forecastCycleDirection;
            }
        }

        public int GetPreviousForecastCycleDirection
        {
            get
            {
                return priorForecastCycleDirection;
            }
        }

        public double GetCycleValue
        {
            get
            {
                return cycleValue;
            }
        }

        public double GetForecastValue
        {
            get
            {
                return forecastValue;
            }
        }

        public double GetRsiValue
        {
            get
            {
                return rsiValue;
            }
        }

        public int GetNumBarsRemaining
        {
            get
            {
                return numBarsRemaining;
            }
        }

        public int GetNumBarsPredicted
        {
            get
            {
                return numBarsPredicted;
            }
        }

        public int GetNumBarsTotal
        {
            get
            {
                return numBarsTotal;
            }
        }

        public int GetRsiPositionToSse
        {
            get
            {
                return rsiPositionToSse;
            }
        }

        public int GetCyclePercentComplete
        {
            get
            {
                return cyclePercentComplete;
            }
        }

        public int GetActualCycleDirection
        {
            get
            {
                return actualCycleDirection;
            }
        }

        public int GetPriorActualCycleDirection
        {
            get
            {
                return priorActualCycleDirection;
            }
        }

        public double GetNumCycleBarsPredictedAccuracy
        {
            get
            {
                return numCycleBarsPredictedAccuracy;
            }
        }

        public double GetNumCycleBarsPredictedAccuracyAvg
        {
            get
            {
                return numCycleBarsPredictedAccuracyAvg;
            }
        }

        public bool GetIsActualOppositeForecast
        {
            get
            {
                return bIsActualOppositeForecast;
            }
        }

        public int GetCycleAmplitude
        {
            get
            {
                return cycleAmplitude;
            }
        }

        public double GetSse
        {
            get
            {
                return sse;
            }
        }

        public void SetSseThreshold(double iAlertValue, double iConfirmValue, double iResetValue)
        {
            sseAlertThreshold = iAlertValue;
            sseConfirmThreshold = iConfirmValue;
            sseResetThreshold = iResetValue;
        }

        public void SetAlertThreshold(double iAlertValue)
        {
            sseAlertThreshold = iAlertValue;
        }

        public void SetRequireTrendForAlert(bool iValue)
        {
            bRequireTrendForAlert = iValue;
        }

        public string GetOutputFileHeader
        {
            get
            {
                return outputFileHeader;
            }
        }

        public DateTime GetDateTime
        {
            get
            {
                return dt;
            }
        }

        public double GetCycleBlipAccuracy
        {
            get
            {
                return cycleBlipAccuracy;
            }
        }

        public double GetCycleBlipConfidence
        {
            get
            {
                return cycleBlipConfidence;
            }
        }

        public double GetCycleBlipAccuracyAvg
        {
            get
            {
                return cycleBlipAccuracyAvg;
            }
        }

        public int GetRsiPeriod
        {
            get
            {
                return rsiPeriod;
            }
        }

        /// <summary>
        /// The band multiplier defaults to 2 SSEs. Most header columns use the same names that
        /// GetValueByName recognises, so weight dictionaries can be keyed by them.
        /// </summary>
        public CycleFeatures()
        {
            sseAlertThreshold = 2;
            sseConfirmThreshold = 2;
            sseResetThreshold = 2;
            bRequireTrendForAlert = true;
            
            // build the header line
            outputFileHeader = string.Empty;
            outputFileHeader += "DATETIME,";
            outputFileHeader += "HOUR,"; 
            outputFileHeader += "FORECAST CYCLE DIRECTION,";
            outputFileHeader += "PREVIOUS FORECAST CYCLE DIRECTION,";
            outputFileHeader += "ACTUAL CYCLE DIRECTION,";
            outputFileHeader += "OPPOSITE DIRECTION,";
            outputFileHeader += "CYCLE VALUE,";
            outputFileHeader += "CYCLE AMP,";
            outputFileHeader += "RSI VALUE,";
            outputFileHeader += "RSI PERIOD,";
            outputFileHeader += "SSE VALUE,";
            outputFileHeader += "RSI TO SSE,";
            outputFileHeader += "# BARS TOTAL,";
            outputFileHeader += "# BARS REMAINING,";
            outputFileHeader += "PERCENT COMPLETE,";
            outputFileHeader += "CYCLEBLIP CONFIDENCE %,";
            outputFileHeader += "CYCLEBLIP ACC %,";
            outputFileHeader += "CYCLEBLIP ACC % AVG,";
            outputFileHeader += "CYCLE LENGTH ACC %,";
            outputFileHeader += "CYCLE LENGTH ACC % AVG,";
            outputFileHeader += "# CUMULATIVE ALERTS,";
            outputFileHeader += "ALERT STATE,";

            numCumulativeAlerts = 0;
            cycleBlipConfidence = 0;
            cycleBlipAccuracy = 0;
            cycleBlipAccuracyAvg = 0;
            numCycleBarsPredictedAccuracy = 0;
            numCycleBarsPredictedAccuracyAvg = 0;
        }

        /// <summary>
        /// Must run before Compute reaches its first forecast direction flip, because the
        /// five-point averages used there are created here. A period of 0 makes Compute skip
        /// smoothing. Calling Setup again restarts every average from empty.
        /// </summary>
        public void Setup(int iPeriod)
        {
            smoothingPeriod = iPeriod;
            smaPast = new ZensaVioSMA(smoothingPeriod);
            smaFuture = new ZensaVioSMA(smoothingPeriod);
            smaCumulativeAlertCount = new ZensaVioSMA(5);
            smaCycleBlipAccuracyAvg = new ZensaVioSMA(5);
            smaCycleLengthAccuracyAvg = new ZensaVioSMA(5);
        }

        public void SetRsiPeriod(int iValue)
        {
            rsiPeriod = iValue;
        }

        public int GetSmoothingPeriod()
        {
            return smoothingPeriod;
        }

        /// <summary>
        /// Rebuilds the features from a line written by GetFeatureString with the same delimiter.
        /// Tokens are read by position, so both field orders must change together. With iParseTime,
        /// the first token is the date-time that iDisplayTime writes. Thresholds and averages are
        /// not set, so the band multiplier stays 0. A short line throws IndexOutOfRangeException,
        /// and the trailing empty token left by the final delimiter is ignored.
        /// </summary>
        public CycleFeatures(string iValue, char iSplitDelimeter = ';', bool iParseTime = false)
        {
            string[] stringTokens = iValue.Split(iSplitDelimeter);

            int index = 0;
            if (iParseTime)
                dt = Convert.ToDateTime(stringTokens[index++]);
            // The hour is read only to move past its column and is not stored.
            int hour = Convert.ToInt32(stringTokens[index++]);
            forecastCycleDirection = Convert.ToInt32(stringTokens[index++]);
            priorForecastCycleDirection = Convert.ToInt32(stringTokens[index++]);
            actualCycleDirection = Convert.ToInt32(stringTokens[index++]);
            bIsActualOppositeForecast = Convert.ToBoolean(stringTokens[index++]);
            cycleValue = Convert.ToDouble(stringTokens[index++]);
            // Parsed as a double and then truncated, so a decimal form such as 45.00 is accepted
            // too.
            cycleAmplitude = (int)Convert.ToDouble(stringTokens[index++]);
            rsiValue = Convert.ToDouble(stringTokens[index++]); 
            rsiPeriod = Convert.ToInt32(stringTokens[index++]);
            sse = Convert.ToDouble(stringTokens[index++]);
            rsiPositionToSse = Convert.ToInt32(stringTokens[index++]);            
            numBarsTotal = Convert.ToInt32(stringTokens[index++]); 
            numBarsRemaining = Convert.ToInt32(stringTokens[index++]);
            cyclePercentComplete = Convert.ToInt32(stringTokens[index++]); 
            cycleBlipConfidence = Convert.ToDouble(stringTokens[index++]); 
            cycleBlipAccuracy = Convert.ToDouble(stringTokens[index++]);
            cycleBlipAccuracyAvg = Convert.ToDouble(stringTokens[index++]);
            numCycleBarsPredictedAccuracy = Convert.ToDouble(stringTokens[index++]);
            numCycleBarsPredictedAccuracyAvg = Convert.ToDouble(stringTokens[index++]);
            numCumulativeAlerts = Convert.ToInt32(stringTokens[index++]);
            numBarsPredicted = Convert.ToInt32(stringTokens[index++]);
        }

        /// <summary>
        /// Carries state between calls through the prior directions, the prior cycle value and the
        /// hit and miss counts, so calls must come one per bar in order.
        /// </summary>
        public void Compute(double iForecastValue, double iCycleValue, double iRsi, double iSse, int iNumCycleBarsRemaining, int iNumTotalCycleBars, int iCyclePercentComplete, double iCycleAmplitude)
        {
            sse = iSse;
            rsiValue = iRsi;
            cycleValue = iCycleValue;
            forecastValue = iForecastValue;
            // Each call adds one point to each average. The mean of the last smoothingPeriod
            // inputs then stands in for the raw value.
            if (smaPast != null && smaFuture != null && smoothingPeriod != 0)
            {
                forecastValue = smaFuture.Average(iForecastValue);
                cycleValue = smaPast.Average(iCycleValue);
            }

            // Cycle blip
            priorForecastCycleDirection = forecastCycleDirection;

            // When the forecast equals the cycle value, neither branch runs and the previous
            // direction is kept.
            if (forecastValue > cycleValue)
                forecastCycleDirection = 1;

            if (forecastValue < cycleValue)
                forecastCycleDirection = -1;
            
            // The flag is set only when the actual move has the opposite sign to the forecast. A
            // flat cycle value keeps the previous actual direction and counts as a hit.
            bIsActualOppositeForecast = false;

            priorActualCycleDirection = actualCycleDirection;
            
            if (cycleValue > priorCycleValue)
            {
                actualCycleDirection = 1;

                if (forecastCycleDirection < 0)
                    bIsActualOppositeForecast = true;
            }
            
            if (cycleValue < priorCycleValue)
            {
                actualCycleDirection = -1;

                if (forecastCycleDirection > 0)
                    bIsActualOppositeForecast = true;
            }

            // These counts still cover the cycle that is ending, before this bar's hit or miss is
            // added.
            double denominator = cycleBlipHit + cycleBlipMiss;
            bool bDirChange = false;

            // A flip needs a nonzero direction on both sides, so leaving the initial 0 does not
            // count.
            if (priorForecastCycleDirection > 0 && forecastCycleDirection < 0)
                bDirChange = true;
            if (priorForecastCycleDirection < 0 && forecastCycleDirection > 0)
                bDirChange = true;

            if (bDirChange)
            {
                // The division is done in floating point. For example, 6 hits and 2 misses give
                // round(6 / 8 * 100) = 75, and no counts give 0.
                cycleBlipAccuracy = 0;

                if (denominator > 0)
                    cycleBlipAccuracy = Math.Round(cycleBlipHit / denominator * 100);

                cycleBlipAccuracyAvg = smaCycleBlipAccuracyAvg.Average(cycleBlipAccuracy);
                cycleBlipMiss = cycleBlipHit = 0;

                // Relative gap between counted and predicted bars. For example, 10 counted against
                // 6 predicted gives round(4 / 16 * 100) = 25, and an exact match gives 0.
                numCycleBarsPredictedAccuracy = Math.Round(Math.Abs((double)(numBarsActualThisCycle - numBarsPredicted) / (numBarsActualThisCycle + numBarsPredicted)) * 100);
                numCycleBarsPredictedAccuracyAvg = smaCycleLengthAccuracyAvg.Average(numCycleBarsPredictedAccuracy);

                numBarsActualThisCycle = 0;
                // The bars-remaining input at the flip becomes the prediction for the cycle that
                // starts now.
                numBarsPredicted = iNumCycleBarsRemaining;
            }
            // Counting after the reset makes the flip bar the first bar of the new cycle.
            numBarsActualThisCycle++;

            if (!bIsActualOppositeForecast)
                cycleBlipHit++;
            else
                cycleBlipMiss++;

            // Recomputed after this bar's hit or miss, so the denominator is at least 1 and
            // confidence is set on every call. For example, 3 hits and 1 miss give 75.
            denominator = cycleBlipHit + cycleBlipMiss;

            if (denominator > 0)
                cycleBlipConfidence = Math.Round(cycleBlipHit / denominator * 100);

            // Pairs the raw RSI with the possibly smoothed cycle value, and the int cast drops the
            // fraction.
            rsiPositionToSse = (int)ComputeDetrendSsePosition(forecastCycleDirection, rsiValue, cycleValue, sse);
            // Saved after all comparisons so the next call measures against this bar's cycle
            // value.
            priorCycleValue = cycleValue;
            numBarsRemaining = iNumCycleBarsRemaining;
            
            if (bDirChange)
                numBarsTotal = numBarsRemaining = iNumCycleBarsRemaining;
            
            // For example, 12 predicted bars and a total of 15 give 12. With no prediction yet,
            // the total input seeds both fields, so later bars take the Math.Min branch unless
            // that total was 0.
            if (numBarsPredicted != 0)
                numBarsTotal = Math.Min(iNumTotalCycleBars, numBarsPredicted);
            else
                numBarsPredicted = numBarsTotal = iNumTotalCycleBars;

            cyclePercentComplete = iCyclePercentComplete;

            // Turns the slope into an angle: an amplitude of 1 gives 45 degrees and 0 gives 0. The
            // angle stays within -90 to 90 before truncation.
            cycleAmplitude = (int)(Math.Atan(iCycleAmplitude) * radToDeg);
        }

        /// <summary>
        /// Maps a header column name to its field for the discriminant, with the opposite flag
        /// becoming 1 or 0. Names match exactly and case-sensitively. Any other name, including
        /// DATETIME and ALERT STATE, gives 0.
        /// </summary>
        private double GetValueByName(string iName)
        {
            switch (iName)
            {
                case "FORECAST CYCLE DIRECTION":
                    return forecastCycleDirection;
                case "PREVIOUS FORECAST CYCLE DIRECTION":
                    return priorForecastCycleDirection;
                case "ACTUAL CYCLE DIRECTION":
                    return actualCycleDirection;
                case "OPPOSITE DIRECTION":
                    return bIsActualOppositeForecast ? 1: 0;
                case "CYCLE VALUE":
                    return cycleValue;
                case "CYCLE AMP":
                    return cycleAmplitude;
                case "RSI VALUE":
                    return rsiValue;
                case "RSI PERIOD":
                    return rsiPeriod;
                case "SSE VALUE":
                    return sse;
                case "RSI TO SSE":
                    return rsiPositionToSse;
                case "# BARS TOTAL":
                    return numBarsTotal;
                case "# BARS REMAINING":
                    return numBarsRemaining;
                case "PERCENT COMPLETE":
                    return cyclePercentComplete;
                case "CYCLEBLIP CONFIDENCE %":
                    return cycleBlipConfidence;
                case "CYCLEBLIP ACC %":
                    return cycleBlipAccuracy;
                case "CYCLEBLIP ACC % AVG":
                    return cycleBlipAccuracyAvg;
                case "CYCLE LENGTH ACC %":
                    return numCycleBarsPredictedAccuracy;
                case "CYCLE LENGTH ACC % AVG":
                    return numCycleBarsPredictedAccuracyAvg;
                case "# CUMULATIVE ALERTS":
                    return numCumulativeAlerts;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Sets the alert count that GetFeatureString writes and GetValueByName returns; Compute
        /// never changes it.
        /// </summary>
        public void OverrideNumCumulativeAlerts(int iNumCumulativeAlerts)
        {
            numCumulativeAlerts = iNumCumulativeAlerts;
        }

        /// <summary>
        /// Sums each weight times its value, taking HOUR from iDateTime and every other key through
        /// GetValueByName. For example, weights of 0.5 for HOUR and 0.1 for RSI VALUE at 10:00 with
        /// an RSI of 60 give 5 + 6 = 11. An empty dictionary gives 0.
        /// </summary>
        public double ComputeLinearDiscriminateZ(DateTime iDateTime, Dictionary<string, double> iNameWeightPair)
        {
            double function = 0;

            foreach (KeyValuePair<string, double> nameWeightPair in iNameWeightPair)
            {
                if (nameWeightPair.Key == "HOUR")
                    function += iDateTime.Hour * nameWeightPair.Value;
                else
                    function += GetValueByName(nameWeightPair.Key) * nameWeightPair.Value;
            }

            return function;
        }

        /// <summary>
        /// Scales the linear score to a percentage and subtracts it from 100. For example, a score
        /// of 11 with slope 0.05 and intercept -0.2 gives 0.35, so the result is 100 - 35 = 65. A
        /// negative term is clamped to 0, so the result never exceeds 100, but it falls below 0
        /// once the term passes 1.
        /// </summary>
        public double ComputeLinearDiscriminateProbabilityOfTrue(DateTime iDateTime, Dictionary<string, double> iNameWeightPair, double iSlope, double iIntercept)
        {
            double function = ComputeLinearDiscriminateZ(iDateTime, iNameWeightPair);

            return 100 - Math.Max(0, ((function * iSlope) + iIntercept) * 100);
        }

        /// <summary>
        /// Places the RSI in the band cycle value ± SSE × sseAlertThreshold. For an up direction,
        /// the lower edge scores 100 and the upper edge 0. For example, with cycle 50, SSE 5 and
        /// multiplier 2, the band is 40 to 60 with a range of 20. An RSI of 45 then gives |5 - 20|
        /// / 20 × 100 = 75.
        /// </summary>
        private double ComputeDetrendSsePosition(int iDirection, double iRsi, double iCycleValue, double iSse)
        {
            double upperSseValue = iCycleValue + (iSse * sseAlertThreshold);
            double lowerSseValue = iCycleValue - (iSse * sseAlertThreshold);
            double sseRange = upperSseValue - lowerSseValue;

            // A zero SSE or a zero multiplier, as left by the parsing constructor, makes the range
            // 0. The assertion reports this only in debug builds.
            Debug.Assert(sseRange != 0);

            if (iDirection > 0)
            {
                double distancePastLower = Math.Abs(iRsi - lowerSseValue);
                double rsiDetrendSsePosition = Math.Abs(distancePastLower - sseRange) / sseRange * 100;

                // Above the upper edge the value is negated. In the example, an RSI of 65 gives
                // |25 - 20| / 20 × 100 = 25, which is returned as -25.
                if (iRsi > upperSseValue)
                    return rsiDetrendSsePosition * -1;
                else
                {
                    // In the example, an RSI of 35 gives 75 from the formula, which becomes 100 +
                    // 25 = 125.
                    if (iRsi < lowerSseValue) // oversold, return greater than 100
                        rsiDetrendSsePosition = 100 + Math.Abs(100 - rsiDetrendSsePosition);

                    return rsiDetrendSsePosition;
                }
            }
            else if (iDirection < 0)
            {
                // Mirrors the up case: the upper edge scores 100 and the lower edge 0. Values
                // below the lower edge come back negative, and values above the upper edge come
                // back above 100.
                double distancePastUpper = Math.Abs(iRsi - upperSseValue);
                double rsiDetrendSsePosition = Math.Abs(distancePastUpper - sseRange) / sseRange * 100;

                if (iRsi < lowerSseValue)
                    return rsiDetrendSsePosition * -1;
                else
                {
                    if (iRsi > upperSseValue) // overbought, return greater than 100
                        rsiDetrendSsePosition = 100 + Math.Abs(100 - rsiDetrendSsePosition);

                    return rsiDetrendSsePosition;
                }
            }

            // A zero direction, which holds until the forecast first differs from the cycle value,
            // gives 0.
            return 0;
        }

        /// <summary>
        /// Writes the fields in the order the string constructor reads them, each followed by the
        /// delimiter, so the line ends with one. Doubles use "F", which rounds to the current
        /// culture's default decimal digits, so a parsed copy can differ slightly. Date, number and
        /// bool text also follow the current culture.
        /// </summary>
        public string GetFeatureString(DateTime iDt, string iDelimiter, bool iDisplayTime = false)
        {
            string featureString = string.Empty;

            if (iDisplayTime)
                featureString += iDt.ToString() + iDelimiter;

            featureString += iDt.Hour.ToString() + iDelimiter;
            featureString += forecastCycleDirection.ToString() + iDelimiter;
            featureString += priorForecastCycleDirection.ToString() + iDelimiter;
            featureString += actualCycleDirection.ToString() + iDelimiter;
            featureString += bIsActualOppositeForecast.ToString() + iDelimiter;
            featureString += cycleValue.ToString("F") + iDelimiter;
            featureString += cycleAmplitude.ToString() + iDelimiter;
            featureString += rsiValue.ToString("F") + iDelimiter;
            featureString += rsiPeriod.ToString() + iDelimiter;
            featureString += sse.ToString("F") + iDelimiter;
            featureString += rsiPositionToSse.ToString() + iDelimiter;
            featureString += numBarsTotal.ToString() + iDelimiter;
            featureString += numBarsRemaining.ToString() + iDelimiter;
            featureString += cyclePercentComplete.ToString() + iDelimiter;
            featureString += cycleBlipConfidence.ToString("F") + iDelimiter;
            featureString += cycleBlipAccuracy.ToString("F") + iDelimiter;
            featureString += cycleBlipAccuracyAvg.ToString("F") + iDelimiter;
            featureString += numCycleBarsPredictedAccuracy.ToString("F") + iDelimiter;
            featureString += numCycleBarsPredictedAccuracyAvg.ToString("F") + iDelimiter;
            featureString += numCumulativeAlerts.ToString() + iDelimiter;
            featureString += numBarsPredicted.ToString() + iDelimiter;
            
            return featureString;
        }

        /// <summary>
        /// Same layout as GetFeatureString, but with the caller's alert count in place of the
        /// stored one.
        /// </summary>
        public string GetFeatureStringModified(DateTime iDt, string iDelimiter, int iNumCumulativeAlerts, bool iDisplayTime = false)
        {
            string featureString = string.Empty;

            if (iDisplayTime)
                featureString += iDt.ToString() + iDelimiter;

            featureString += iDt.Hour.ToString() + iDelimiter;
            featureString += forecastCycleDirection.ToString() + iDelimiter;
            featureString += priorForecastCycleDirection.ToString() + iDelimiter;
            featureString += actualCycleDirection.ToString() + iDelimiter;
            featureString += bIsActualOppositeForecast.ToString() + iDelimiter;
            featureString += cycleValue.ToString("F") + iDelimiter;
            featureString += cycleAmplitude.ToString() + iDelimiter;
            featureString += rsiValue.ToString("F") + iDelimiter;
            featureString += rsiPeriod.ToString() + iDelimiter;
            featureString += sse.ToString("F") + iDelimiter;
            featureString += rsiPositionToSse.ToString() + iDelimiter;
            featureString += numBarsTotal.ToString() + iDelimiter;
            featureString += numBarsRemaining.ToString() + iDelimiter;
            featureString += cyclePercentComplete.ToString() + iDelimiter;
            featureString += cycleBlipConfidence.ToString("F") + iDelimiter;
            featureString += cycleBlipAccuracy.ToString("F") + iDelimiter;
            featureString += cycleBlipAccuracyAvg.ToString("F") + iDelimiter;
            featureString += numCycleBarsPredictedAccuracy.ToString("F") + iDelimiter;
            featureString += numCycleBarsPredictedAccuracyAvg.ToString("F") + iDelimiter;
            featureString += iNumCumulativeAlerts.ToString() + iDelimiter;
            featureString += numBarsPredicted.ToString() + iDelimiter;

            return featureString;
        }

        /// <summary>
        /// Writes name = value pairs for display, which the string constructor cannot read. "##.##"
        /// prints at most two decimals with no trailing zeros, and it prints zero as an empty
        /// string. numBarsPredicted is left out.
        /// </summary>
        public string GetFeatureStringVerbose(DateTime iDt, string iDelimiter, bool iDisplayTime = false)
        {
            string featureString = string.Empty;

            if (iDisplayTime)
                featureString += iDt.ToString() + iDelimiter;

            featureString += "HOUR = " + iDt.Hour.ToString() + iDelimiter;
            featureString += "forecastCycleDirection = " + forecastCycleDirection.ToString() + iDelimiter;
            featureString += "priorForecastCycleDirection = " + priorForecastCycleDirection.ToString() + iDelimiter;
            featureString += "actualCycleDirection = " + actualCycleDirection.ToString() + iDelimiter;
            featureString += "bIsActualOppositeForecast = " + bIsActualOppositeForecast.ToString() + iDelimiter;
            featureString += "cycleValue = " + cycleValue.ToString("##.##") + iDelimiter;
            featureString += "cycleAmplitude = " + cycleAmplitude.ToString("##.##") + iDelimiter;
            featureString += "rsiValue = " + rsiValue.ToString("##.##") + iDelimiter;
            featureString += "rsiPeriod = " + rsiPeriod.ToString() + iDelimiter;
            featureString += "sse = " + sse.ToString("##.##") + iDelimiter;
            featureString += "rsiPositionToSse = " + rsiPositionToSse.ToString() + iDelimiter;
            featureString += "numBarsTotal = " + numBarsTotal.ToString() + iDelimiter;
            featureString += "numBarsRemaining = " + numBarsRemaining.ToString() + iDelimiter;
            featureString += "cyclePercentComplete = " + cyclePercentComplete.ToString() + iDelimiter;
            featureString += "cycleBlipConfidence = " + cycleBlipConfidence.ToString("##.##") + iDelimiter;
            featureString += "cycleBlipAccuracy = " + cycleBlipAccuracy.ToString("##.##") + iDelimiter;
            featureString += "cycleBlipAccuracyAvg = " + cycleBlipAccuracyAvg.ToString("##.##") + iDelimiter;
            featureString += "numCycleBarsPredictedAccuracy = " + numCycleBarsPredictedAccuracy.ToString("##.##") + iDelimiter;
            featureString += "numCycleBarsPredictedAccuracyAvg = " + numCycleBarsPredictedAccuracyAvg.ToString("##.##") + iDelimiter;
            featureString += "numCumulativeAlerts = " + numCumulativeAlerts.ToString() + iDelimiter;

            return featureString;
        }
    }
}
