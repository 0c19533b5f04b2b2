/*
 * Keeps a rolling series of prices and their RSI values. It fits a straight-line trend over the
 * most recent window and breaks the leftover residual into sine and cosine harmonics with a direct
 * Fourier sum. SetParameters must come first, because it creates the RSI object that AddPrice
 * uses. AnalyzeSpectrum runs PerformCPOCalculations, which chains linfit, safft, sort, estimate
 * and forecast: fitted window values go into ep and projected values into fp. The getters read
 * those two arrays afterwards, treating exact zeros as empty slots, and BuildSpectrum joins them
 * into one list offset by the displacement.
 */
using System;
using System.Collections.Generic;


namespace CalraNix
{
    /// <summary>
    /// This class is responsible for performing the complex Cycle analysis called the Cycle Period Overlay.
    /// For speed please avoid a massive amount of data points.
    /// </summary>
    public class FourierTransform
    {
        /// <summary>
        /// rawpricepoints
        /// </summary>
        public List<double> rawPricePoints;

        /// <summary>
        /// rsipricepoints
        /// </summary>
        public List<double> rsiPricePoints;

        /// <summary>
        /// dateref
        /// </summary>
        private List<double> dateRef;

        /// <summary>
        /// estimated points
        /// </summary>
        private double[] ep;

        /// <summary>
        /// forecasted points
        /// </summary>
        private double[] fp;

        /// <summary>
        /// sse
        /// </summary>
        private double sse;

        /// <summary>
        /// current index
        /// </summary>
        private int inEstimateIndex;

        /// <summary>
        /// detrendtype
        /// </summary>
        private int inDetrendType;

        /// <summary>
        /// estimateend
        /// </summary>
        private int inEstimatePeriod;

        /// <summary>
        /// forecastperiod
        /// </summary>
        private int inForecastPeriod;

        /// <summary>
        /// numcycles
        /// </summary>
        private int inNumCycles;

        /// <summary>
        /// displacement
        /// </summary>
        private int displacement;

        /// <summary>
        /// spectrum
        /// </summary>
        private List<double> spectrum;

        /// <summary>
        /// indrsi
        /// </summary>
        private Rsi indRsi;

        /// <summary>
        /// pix2
        /// </summary>
        private double pix2 = 2.0 * Math.PI;

        #region Constructor

        public FourierTransform()
        {
            // Both arrays are fixed at 16384 slots. AddPrice trims the price lists at this size,
            // and the getters skip zero slots, so only the filled part is read.
            ep = new double[16384];
            fp = new double[16384];

            // Holds each accepted bar's timestamp as an OLE Automation date so that repeated bars
            // can be detected.
            dateRef = new List<double>();
            spectrum = new List<double>();
            rawPricePoints = new List<double>();
            rsiPricePoints = new List<double>();
        }

        #endregion

        #region Set / Get - Master Parameters

        /// <summary>
        /// SetParameters
        /// </summary>
        /// <param name="iDisplacement">iDisplacement</param>
        /// <param name="iSectorId">iSectorId</param>
        /// <param name="iSymbol">iSymbol</param>
        /// <param name="iBarsId">iBarsId</param>
        /// <param name="iRsiPeriod">iRsiPeriod</param>
        /// <param name="iDetrendType">iDetrendType</param>
        /// <param name="iEstimatePeriod">iEstimatePeriod</param>
        /// <param name="iNumCycles">iNumCycles</param>
        public void SetParameters(int iDisplacement, string iSectorId, string iSymbol, string iBarsId, string iInterval, int iRsiPeriod, 
            int iDetrendType, int iEstimatePeriod, int iNumCycles)
        {
            displacement = iDisplacement;
            inDetrendType = iDetrendType;
          
            // The RSI object is created only on the first call. Later calls just change its period
            // on the same instance.
            if (indRsi == null)
                indRsi = new Rsi(iRsiPeriod);
            indRsi.SetPeriod(iRsiPeriod);

            inEstimateIndex = 0;
            inEstimatePeriod = iEstimatePeriod;
            // The forecast horizon is fixed at 120 bars. forecast() writes nothing when this
            // exceeds the estimate window, so an estimate period of 100 leaves fp all zero.
            inForecastPeriod = 120;
            inNumCycles = iNumCycles;
        }

        /// <summary>
        /// AddPrice
        /// </summary>
        public void AddPrice(int iYear, int iMonth, int iDay, int iHour, int iMinute, int iSecond, double iPrice)
        {
            // The DateTime constructor throws on out-of-range components, so an invalid date
            // rejects the bar before any list changes.
            DateTime priceDateTime = new DateTime(iYear, iMonth, iDay, iHour, iMinute, iSecond);
            double dateRefDouble = priceDateTime.ToOADate();

            // A bar whose timestamp is already present is ignored, so reloading history does not
            // duplicate points. The check is a linear scan of dateRef.
            if (!(dateRef.Contains(dateRefDouble)))
            {
                dateRef.Add(dateRefDouble);
                rawPricePoints.Add(iPrice);
                // The RSI is updated only for new bars, which keeps it aligned index for index
                // with rawPricePoints.
                rsiPricePoints.Add(indRsi.Compute(iPrice));

                // Once the count reaches 16384, the oldest price and RSI are dropped together.
                // This keeps both lists at 16383 entries with their indexes aligned.
                if (rawPricePoints.Count == ep.Length)
                {
                    rawPricePoints.RemoveAt(0);
                    rsiPricePoints.RemoveAt(0);
                }
            }
        }

        /// <summary>
        /// GetNumDataPointsLoaded
        /// </summary>
        /// <returns>int</returns>
        public int GetNumDataPointsLoaded()
        {
            return rawPricePoints.Count;
        }

        #endregion

        #region Analyze Spectrum / Return Values

        /// <summary>
        /// AnalyzeSpectrum
        /// </summary>
        public void AnalyzeSpectrum()
        {
            int estimateEndPoint, estimateStartPoint;
            // The RSI period sets the earliest origin allowed below.
            int pd = indRsi.GetPeriod();

            int origin = inEstimateIndex;                                                           // Current Index
            estimateEndPoint = rawPricePoints.Count - 1;                                            // Index of Data
            int estimateStart;
            int estimatePoints = inEstimatePeriod;                                                  // Estimate Period
            int forecastend = inForecastPeriod;                                                     // Forecast End
            int cycleCutOff = inNumCycles;                                                          // Number of Cycles

            int estimateperiod = inEstimatePeriod;
            if (estimateperiod > estimatePoints)                                                    // If Window Size exceeds Estimate Period then assign Estimate Period
                estimateperiod = estimatePoints;

            // origin starts equal to estimateStartPoint, because estimateperiod equals
            // estimatePoints. It is raised to pd - 1 only when the window would start before that
            // point. The raised value then exceeds the start point, so PerformCPOCalculations runs
            // at most one pass. Example: 300 prices, period 100 and RSI 14 give end 299 and origin
            // 199, so one pass runs. With 110 prices, origin 9 is raised to 13, so no pass runs
            // and ep and fp stay zero.
            origin = estimateEndPoint - estimatePoints;                                             // Current Index to Analyze Spectrum

            if (origin < pd - 1)                                                                    // If you go past the Detrend Period assign nValues
                origin = pd - 1;

            estimateStartPoint = estimateEndPoint - estimateperiod;
            // estimateStart is the window length nn; estimateStartPoint is where that window
            // begins in the price list.
            estimateStart = estimateperiod;

            // Clearing first means any slot this pass does not write reads as zero and is skipped
            // by the getters.
            Array.Clear(ep, 0, ep.Length);
            Array.Clear(fp, 0, fp.Length);

            // Detrend type 1 analyses the RSI series; any other value analyses raw prices.
            if (inDetrendType == 1) sse = PerformCPOCalculations(ref ep, ref fp, rsiPricePoints.ToArray(), cycleCutOff, forecastend, estimateStartPoint, estimateStart, origin);
            else sse = PerformCPOCalculations(ref ep, ref fp, rawPricePoints.ToArray(), cycleCutOff, forecastend, estimateStartPoint, estimateStart, origin);

            // spectrum is rebuilt from the fresh ep and fp after every analysis.
            BuildSpectrum();
        }

        /// <summary>
        /// GetRSI
        /// </summary>
        /// <returns>double</returns>
        public double GetRsi()
        {
            // Latest RSI value; throws ArgumentOutOfRangeException when no price has been added.
            return rsiPricePoints[rsiPricePoints.Count - 1];
        }

        /// <summary>
        /// GetRSI
        /// </summary>
        /// <param name="iIndex">iIndex</param>
        /// <returns>double</returns>
        public double GetRsi(int iIndex)
        {
            // iIndex counts back from the latest value, so 0 is the newest and Count - 1 the
            // oldest. Anything outside that range throws.
            return rsiPricePoints[rsiPricePoints.Count - 1 - iIndex];
        }

        /// <summary>
        /// GetHistoricalCycleValues
        /// </summary>
        /// <returns>List double</returns>
        public List<double> GetHistoricalCycleValues()
        {
            List<double> historical = new List<double>();

            // ep holds the fitted window oldest first. Zeros are dropped, so the list stops where
            // the window ends.
            for (int i = 0; i < ep.Length; i++)
                if (ep[i] != 0)
                    historical.Add(ep[i]);

            // Reversing puts the newest fitted value at index 0.
            historical.Reverse();

            return historical;
        }

        /// <summary>
        /// GetCyclesDisplaced
        /// </summary>
        /// <returns>List of double</returns>
        public List<double> GetCyclesDisplaced()
        {
            // Returns the live list rather than a copy, so callers see the next BuildSpectrum's
            // changes.
            return spectrum;
        }

        /// <summary>
        /// GetCompleteSpectrumByIndexDouble
        /// </summary>
        /// <param name="iIndex">iIndex</param>
        /// <returns>double</returns>
        public double GetCompleteSpectrumByIndexDouble(int iIndex)
        {
            // -1 marks an empty spectrum or an index past its end. A negative index is not checked
            // and throws.
            if (spectrum.Count == 0 || iIndex >= spectrum.Count) return -1;
            else return spectrum[iIndex];
        }

        /// <summary>
        /// Probably not as accurate but okay
        /// </summary>
        /// <param name="iIndex">iIndex</param>
        /// <returns>float</returns>
        public float GetCompleteSpectrumByIndexFloat(int iIndex)
        {
            // Same bounds rule as the double version, with the value narrowed to float.
            if (spectrum.Count == 0 || iIndex >= spectrum.Count) return -1;
            else return (float)spectrum[iIndex];
        }

        /// <summary>
        /// BuildSpectrum
        /// </summary>
        private void BuildSpectrum()
        {
            spectrum.Clear();
            // Fitted values are appended oldest first.
            for (int i = 0; i < ep.Length; i++)
                if (ep[i] != 0)
                    spectrum.Add(ep[i]);

            // Then at most displacement forecast values are appended, nearest future first; zero
            // slots are skipped.
            for (int i = 0; i < Math.Min(displacement, fp.Length); i++)
                if (fp[i] != 0)
                    spectrum.Add(fp[i]);

            // Reversing makes index 0 the furthest displaced forecast. Example: 100 fitted values
            // and displacement 3 give 103 entries, with spectrum[0] = fp[2] and spectrum[3] =
            // ep[99].
            spectrum.Reverse();
        }
        
        /// <summary>
        /// GetForecastedCycleValues
        /// </summary>
        /// <returns>List double</returns>
        public List<double> GetForecastedCycleValues()
        {
            List<double> forecast = new List<double>();

            // fp is stored nearest future first and stays in that order. An empty list means
            // forecast() wrote nothing.
            for (int i = 0; i < fp.Length; i++)
                if (fp[i] != 0)
                    forecast.Add(fp[i]);

            return forecast;
        }

        /// <summary>
        /// GetForecastedCycleValues
        /// </summary>
        /// <param name="iIndex">iIndex</param>
        /// <returns>double</returns>
        public double GetForecastedCycleValues(int iIndex)
        {
            List<double> forecast = new List<double>();

            for (int i = 0; i < fp.Length; i++)
                if (fp[i] != 0)
                    forecast.Add(fp[i]);

            // Indexes past the available forecast return 0 rather than throwing.
            if (iIndex < forecast.Count)
                return forecast[iIndex];
            else return 0;
        }

        /// <summary>
        /// isCyclesvalid
        /// </summary>
        /// <returns>int</returns>
        public int IsCyclesValid()
        {
            // ep is allocated with 16384 slots and never reassigned, so this returns 1 whether or
            // not any analysis has run.
            if (ep.Length == 0)
                return 0;
            else return 1;
        }

        /// <summary>
        /// GetSSE
        /// </summary>
        public double GetSse()
        {
            // Value from the last AnalyzeSpectrum; 0 when no pass ran.
            return sse;
        }

        #endregion

        #region Lin Fit - Main Routine Functions

        /// <summary>
        /// Linfit
        /// </summary>
        /// <param name="y">y</param>
        /// <param name="r">r</param>
        /// <param name="ndata">ndata</param>
        /// <param name="a">a</param>
        /// <param name="b">b</param>
        /// <param name="index">index</param>
        private void linfit(double[] y, ref double[] r, int ndata, ref double a, ref double b, int index)
        {
            // Least-squares line over y[index .. index + ndata - 1] with x = 0 .. ndata - 1. The
            // first loop sums x and y; the second accumulates the sum of (x - mean)^2 and the sum
            // of (x - mean)·y to get the slope b. The intercept a then follows from the sums.
            int j = 0;
            double ss = 0, sum = 0;
            double sumx = 0, sumy = 0;
            double sumxe = 0, sumydotxe = 0;
            double nSigM = 0, nSigB = 0;

            b = 0.0;
            for (j = 0; j < ndata; j++)
            {
                sumx += j;
                sumy += y[j + index];
            }
            sum = ndata;
            sumxe = sumx / sum;
            for (j = 0; j < ndata; j++)
            {
                ss = j - sumxe;
                sumydotxe += (ss * ss);
                b = b + (ss * y[j + index]);
            }
            b = b / sumydotxe;
            // Example: y = 2, 4, 6 gives mean x 1, squared spread 2 and weighted sum 4, so b = 2
            // and a = (12 - 3·2) / 3 = 2.
            a = (sumy - sumx * b) / sum;
            nSigM = Math.Sqrt((1.0 + sumx * sumx / (sum * sumydotxe)) / sum);
            nSigB = Math.Sqrt(1 / sumydotxe);

            // r receives the detrended residuals, indexed from 0 whatever index is; these are what
            // safft transforms.
            for (j = 0; j < ndata; j++)
                r[j] = y[j + index] - (b * j + a);
        }

        #endregion

        #region SORT - Main Routine Functions

        /// <summary>
        /// sort
        /// </summary>
        /// <param name="a">a</param>
        /// <param name="b">b</param>
        /// <param name="indexes">indexes</param>
        /// <param name="nn">nn</param>
        /// <param name="cutoff">cutoff</param>
        private void sort(double[] a, double[] b, ref int[] indexes, int nn, int cutoff)
        {
            // Picks the strongest harmonics by selection. magnitudes[j] is the amplitude of
            // harmonic j + 1 from its sine and cosine coefficients, and each outer pass takes the
            // largest one not yet chosen. nn must not exceed the 128-slot work arrays, and the
            // caller's cut is at most 128.
            int j = 0, limit = 0, sortindex = 0;

            int[] wk1 = new int[128];
            double[] magnitudes = new double[128];
            double livemax = 0;

            for (j = 0; j < nn; j++)
            {
                double rms = a[j + 1];
                double imagine = b[j + 1];
                magnitudes[j] = Math.Sqrt(rms * rms + imagine * imagine);
                // -1 marks a harmonic as not yet chosen; wk1 later stores the rank at which it was
                // picked.
                wk1[j] = -1;
            }

            for (limit = 0; limit < cutoff; limit++)
            {
                livemax = 0;
                for (j = 0; j < nn; j++)
                {
                    if (wk1[j] < 0)
                    {
                        // The strict greater-than means ties go to the lower harmonic.
                        if (magnitudes[j] > livemax)
                        {
                            livemax = magnitudes[j];
                            sortindex = j;
                        }
                    }
                }
                wk1[sortindex] = limit;
                // indexes stores harmonic numbers (j + 1) so that they address a and b directly.
                indexes[limit] = sortindex + 1;
            }
        }

        #endregion

        #region Estimate - Main Routine Functions

        /// <summary>
        /// estimate
        /// </summary>
        /// <param name="e">e</param>
        /// <param name="a">a</param>
        /// <param name="b">b</param>
        /// <param name="indexes">indexes</param>
        /// <param name="n_tot">n_tot</param>
        /// <param name="cutoff">cutoff</param>
        /// <param name="sp">sp</param>
        /// <param name="cp">cp</param>
        private void estimate(ref double[] e, double[] a, double[] b, int[] indexes, int n_tot, int cutoff, ref double[] sp, ref double[] cp)
        {
            int j = 0, np = 0;
            int k = 0, ii = 0;
            double p = 0, q = 0, c = 0, s = 0;
            double c1 = 0, s2 = 0;

            // sp and cp become sine and cosine tables for the angles 2πj/n_tot, built from the
            // first step by the angle-addition recurrence.
            sp[0] = 0.0;
            cp[0] = 1.0;
            s2 = Math.Sin(pix2 / n_tot);
            sp[1] = s2;
            // The cosine of one step is taken as the positive root of 1 - sin².
            cp[1] = Math.Sqrt(1.0 - s2 * s2);
            p = a[0];
            q = b[0];
            c1 = cp[1];

            for (j = 2; j < n_tot; j++)
            {
                k = j - 1;
                c = cp[k];
                s = sp[k];
                cp[j] = c * c1 - s * s2;
                sp[j] = s * c1 + c * s2;
            }
            // Starts from the trend line: a[0] is linfit's intercept and b[0] its slope.
            for (j = 0; j < n_tot; j++)
                e[j] = p + q * j;

            // Adds each chosen harmonic h at position k, using the sine and cosine of 2πhk/n_tot.
            // ii steps by h and wraps, so the table lookup stays in range. Example: with n_tot 100
            // and h 3, the slots read are 0, 3, 6, … 99, then 2.
            for (j = 0; j < cutoff; j++)
            {
                k = 0;
                ii = 0;
                for (; k < n_tot; )
                {
                    // Wraps the phase index once a full period is passed, keeping the remainder.
                    if (ii >= n_tot)
                        ii = ii - n_tot;
                    np = indexes[j];
                    // a holds sine and b cosine coefficients, matching how safft filled them.
                    e[k] = e[k] + a[np] * sp[ii] + b[np] * cp[ii];
                    k++;
                    ii = ii + np;
                }
            }
        }

        #endregion

        #region Forecast - Main Routine Functions

        /// <summary>
        /// forecast
        /// </summary>
        /// <param name="fbase">fbase</param>
        /// <param name="tbase">tbase</param>
        /// <param name="a">a</param>
        /// <param name="b">b</param>
        /// <param name="indexes">indexes</param>
        /// <param name="n_tot">n_tot</param>
        /// <param name="fpEnd">fpEnd</param>
        /// <param name="cutoff">cutoff</param>
        /// <param name="sp">sp</param>
        /// <param name="cp">cp</param>
        private void forecast(
            ref double[] fbase, ref double[] tbase, double[] a, double[] b, int[] indexes,
            int n_tot, int fpEnd, int cutoff, ref double[] sp, ref double[] cp)
        {
            int i = 0, j = 0;
            int k = 0, ii = 0;

            // Writes nothing when the horizon is longer than the window, leaving fbase as
            // AnalyzeSpectrum cleared it.
            if (fpEnd > n_tot) return;

            sp[0] = 0.0;
            cp[0] = 1.0;
            sp[1] = Math.Sin(pix2 / n_tot);
            cp[1] = Math.Sqrt(1.0 - sp[1] * sp[1]);

            for (j = 2; j <= n_tot - 1; j++)
            {
                cp[j] = cp[j - 1] * cp[1] - sp[j - 1] * sp[1];
                sp[j] = sp[j - 1] * cp[1] + cp[j - 1] * sp[1];
            }

            for (i = 0; i < fpEnd; i++)
            {
                // tbase positions continue after the window (n_tot, n_tot + 1, …), so the trend is
                // extended past the last fitted bar.
                tbase[i] = i + n_tot;
                fbase[i] = a[0] + b[0] * tbase[i];
            }

            // Each harmonic completes a whole number of periods over n_tot bars, so its phase at
            // n_tot + i equals its phase at i. Starting ii at 0 therefore carries the fitted cycle
            // on without a jump.
            for (j = 0; j < cutoff; j++)
            {
                ii = 0;
                k = 0;
                for (; k < fpEnd; )
                {
                    if (ii >= n_tot)
                        ii = ii - n_tot;
                    fbase[k] = fbase[k] + a[indexes[j]] * sp[ii] + b[indexes[j]] * cp[ii];
                    k++;
                    ii = ii + indexes[j];
                }
            }
        }

        #endregion

        #region Saff FFT - Main Routine Function

        /// <summary>
        /// safft
        /// </summary>
        /// <param name="ybase">ybase</param>
        /// <param name="a">a</param>
        /// <param name="b">b</param>
        /// <param name="n_tot">n_tot</param>
        /// <param name="cutoff">cutoff</param>
        /// <param name="sp">sp</param>
        /// <param name="cp">cp</param>
        private void safft(double[] ybase, ref double[] a, ref double[] b, int n_tot, int cutoff, ref double[] sp, ref double[] cp)
        {
            int j = 0;
            int lag = 0, k = 0, n = 0;
            double p = 0.0, q = 0.0, c = 0.0, s = 0.0, hold = 0.0;
            double ss = 0.0, cc = 0.0, ac = 0.0;

            // Computes Fourier coefficients for harmonics 1 .. cutoff directly. Sine sums go to
            // a[j] and cosine sums to b[j], each scaled by 2/n_tot.
            p = pix2 / n_tot;
            q = Math.Sin(p);
            ss = Math.Cos(p);

            sp[0] = 0.0;
            cp[0] = 1.0;
            sp[1] = q;
            cp[1] = ss;

            // y[0] enters only the cosine sum, at half weight, since sin(0) = 0 and cos(0) = 1.
            ac = ybase[0];

            for (j = 2; j < n_tot; j++)
            {
                lag = j - 1;
                c = cp[lag];
                s = sp[lag];
                cp[j] = c * ss - s * q;
                sp[j] = s * ss + c * q;
            }

            hold = 2.0 / n_tot;

            for (j = 1; j <= cutoff; j++)
            {
                cc = 0.0;
                p = 0.5 * ac;
                k = 1;
                n = j;
                // Interior points 1 .. n_tot - 2 carry full weight. The table index n is j·k,
                // reduced by subtracting n_tot.
                while (k < n_tot - 1)
                {
                    if (n >= n_tot)
                        n = n - n_tot;
                    q = ybase[k];
                    cc = cc + sp[n] * q;
                    p = p + cp[n] * q;
                    k++;
                    n = n + j;
                }
                // The last sample, y[n_tot - 1], gets half weight like the first, a
                // trapezoid-style end correction.
                q = ybase[k];
                cc = cc + 0.5 * sp[n] * q;
                p = p + 0.5 * cp[n] * q;
                cc *= hold;
                p *= hold;
                a[j] = cc;
                b[j] = p;
            }
        }

        /// <summary>
        /// Perform CPO Calculations
        /// </summary>
        /// <param name="ep">ep</param>
        /// <param name="fp">fp</param>
        /// <param name="yp">yp</param>
        /// <param name="cutoff">cutoff</param>
        /// <param name="fpEnd">fpEnd</param>
        /// <param name="sNext">sNext</param>
        /// <param name="nn">nn</param>
        /// <param name="origin">origin</param>
        /// <returns>double</returns>
        private double PerformCPOCalculations(ref double[] ep, ref double[] fp, double[] yp, int cutoff, int fpEnd, int sNext, int nn, int origin)
        {
            // a and b hold up to 192 coefficients and indexes holds up to 256 harmonic numbers.
            // fbase first receives linfit's residuals, and tbase is scratch space for forecast.
            double[] a = new double[192], b = new double[192];
            double[] tbase = new double[16384], fbase = new double[16384];
            int[] indexes = new int[256];
            double sse = 0.0;
            int i = 0, cut = 0;

            double sumsq = 0, calculated;

            while (origin <= sNext)
            {
                // cut limits the harmonics tried to fewer than half the window, capped at 128.
                // Example: nn 100 gives 49 and nn 300 gives 128.
                if (nn <= 256) cut = (nn / 2) - 1;
                else cut = 128;

                // Fits the nn + 1 points from sNext through the last price; the intercept and
                // slope go into a[0] and b[0].
                linfit(yp, ref fbase, nn + 1, ref a[0], ref b[0], sNext);

                double[] sp = new double[nn];
                double[] cp = new double[nn];

                safft(fbase, ref a, ref b, nn, cut, ref sp, ref cp);
                // cutoff + 1 harmonics are ranked, while estimate and forecast use the first
                // cutoff of them.
                sort(a, b, ref indexes, cut, cutoff + 1);
                estimate(ref ep, a, b, indexes, nn, cutoff, ref sp, ref cp);

                // Compares the fitted window with the input it came from: ep[i] against yp[sNext +
                // i].
                for (i = 0; i < nn; i++)
                {
                    calculated = ep[i] - yp[i + sNext];
                    sumsq += (calculated * calculated);
                }

                // sse is the root of the squared error divided by nn - 1. Example: nn 100 and a
                // squared sum of 49.5 give sqrt(0.5) ≈ 0.707.
                sse = Math.Sqrt(sumsq / (nn - 1));
                forecast(ref fp, ref tbase, a, b, indexes, nn, fpEnd, cutoff, ref sp, ref cp);
                // Growing the window while moving its start back one bar keeps the end on the last
                // price. For the arguments AnalyzeSpectrum passes, the loop condition then fails
                // after one pass.
                nn++;
                sNext--;
            }

            return sse;
        }

        #endregion
    }
}
