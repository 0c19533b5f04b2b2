using System;

namespace CalraNix
{
    /// <summary>
    /// Wilder's relative strength index, fed one price at a time. The first 'period' changes are
    /// averaged plainly, later ones are smoothed as avg = (avg * (period - 1) + change) / period.
    /// </summary>
    public class Rsi
    {
        private int period;
        private int numChanges;
        private bool bHasPriorPrice;
        private double priorPrice;
        private double avgGain;
        private double avgLoss;

        public Rsi(int iPeriod)
        {
            period = iPeriod;
        }

        /// <summary>
        /// Only the period changes; the averages and the last price are kept.
        /// </summary>
        public void SetPeriod(int iPeriod)
        {
            period = iPeriod;
        }

        public int GetPeriod()
        {
            return period;
        }

        /// <summary>
        /// Returns the RSI after iPrice, from 0 to 100. A first price gives 50, only rises give 100
        /// and only falls give 0.
        /// </summary>
        public double Compute(double iPrice)
        {
            if (!bHasPriorPrice)
            {
                bHasPriorPrice = true;
                priorPrice = iPrice;
                return 50;
            }

            double change = iPrice - priorPrice;
            priorPrice = iPrice;

            int weight = Math.Min(++numChanges, period);
            avgGain += (Math.Max(change, 0) - avgGain) / weight;
            avgLoss += (Math.Max(-change, 0) - avgLoss) / weight;

            if (avgLoss == 0)
                return avgGain == 0 ? 50 : 100;

            return 100 - 100 / (1 + avgGain / avgLoss);
        }
    }
}
