/*
 * Stores cycle turning points as bar counts and values, along with one separate prior turn. Cycle
 * length, completion and slope come from the prior turn and the first stored point. Those getters
 * add priorTurn.bar to cycles[0].bar, so SetPriorTurn must run before they are used with a
 * nonempty list, or priorTurn is null. The index getters return -1 past the end of the list.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace BrataRen
{
    public class TurnPoint
    {
        public double value;
        public int direction; // 1 if the cycle is going up
        public int bar;
        
        public TurnPoint(int iBar, int iDirection, double iValue)
        {
            bar = iBar;
            direction = iDirection;
            value = iValue;
        }
    }

    public class TurningPoints
    {
        /// <summary>
        /// Set only through SetPriorTurn, which always gives it direction 0.
        /// </summary>
        public TurnPoint priorTurn;
        List<TurnPoint> cycles;

        public TurningPoints()
        {
            cycles = new List<TurnPoint>();
        }

        public void Clear()
        {
            cycles.Clear();
        }

        public void AddPoint(int iBar, int iDirection, double iValue)
        {
            cycles.Add(new TurnPoint(iBar, iDirection, iValue));
        }

        public void SetPriorTurn(int iBar, double iValue)
        {
            priorTurn = new TurnPoint(iBar, 0, iValue);
        }

        public int GetPriorTurnBar()
        {
            return priorTurn.bar;
        }

        public int IsCycleTurningPointsValid()
        {
            if (cycles.Count != 0)
                return 1;
            else
                return 0;
        }

        /// <summary>
        /// For example, a prior turn of 6 bars and a first point of 4 bars give 6 / 10 × 100 = 60.
        /// An empty list gives 0.
        /// </summary>
        public int GetCycleCompletePercent()
        {
            if (cycles.Count == 0)
                return 0;

            int barCount = priorTurn.bar + cycles[0].bar;

            return (int)(((double)priorTurn.bar / barCount) * 100);
        }

        public int GetTotalNumCycleBars()
        {
            if (cycles.Count == 0)
                return 0;

            return priorTurn.bar + cycles[0].bar;
        }

        /// <summary>
        /// Length of the following cycle, taken from the first two stored points, so it needs at
        /// least two.
        /// </summary>
        public int GetTotalNumCycleBarsNext()
        {
            if (cycles.Count <= 1)
                return 0;

            return cycles[0].bar + cycles[1].bar;
        }

        /// <summary>
        /// Value range divided by bar count. For example, values 10 and 30 across 6 + 4 bars give
        /// 2.0.
        /// </summary>
        public double GetCycleAmplitude()
        {
            if (cycles.Count == 0)
                return 0;

            int barCount = priorTurn.bar + cycles[0].bar;
            double minPoint = Math.Min(priorTurn.value, cycles[0].value);
            double maxPoint = Math.Max(priorTurn.value, cycles[0].value);

            return (maxPoint - minPoint) / barCount;
        }

        /// <summary>
        /// A negative index is not checked and throws from the list.
        /// </summary>
        public double GetTurnPointValueDouble(int iIndex)
        {
            if (iIndex >= cycles.Count)
                return -1.0;

            return cycles[iIndex].value;
        }

        public float GetTurnPointValueFloat(int iIndex)
        {
            if (iIndex >= cycles.Count)
                return -1.0f;

            return (float)cycles[iIndex].value;
        }

        public int GetTurnPointBar(int iIndex)
        {
            if (iIndex >= cycles.Count)
                return -1;

            return cycles[iIndex].bar;
        }

        public int GetTurnPointDirection(int iIndex)
        {
            if (iIndex >= cycles.Count)
                return -1;

            return cycles[iIndex].direction;
        }

        public int GetNumTurningPoints()
        {
            return cycles.Count;
        }
    }
}
