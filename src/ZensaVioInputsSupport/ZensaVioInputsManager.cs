using System;

namespace ZensaVioInputsSupport
{
    /// <summary>
    /// The licence check: the client of the licence server, which hands a licensed user the
    /// inputs for a symbol and date. It asks the server when it is made and again for each date
    /// given to UpdateInputsByDate, and keeps what the server answered last.
    /// </summary>
    public class ZensaVioInputsManager
    {
        /// <summary>
        /// The server's reason when the inputs are not valid.
        /// </summary>
        public string errorString;
        private string emailAddress;
        private string fingerprint;
        private string symbolName;
        private string barsId;
        private string barsInterval;
        private ZensaVioInputsReply reply;

        public ZensaVioInputsManager(string iEmailAddress, string iFingerprint, string iSymbolName, string iBarsId, string iBarsInterval)
        {
            emailAddress = iEmailAddress;
            fingerprint = iFingerprint;
            symbolName = iSymbolName;
            barsId = iBarsId;
            barsInterval = iBarsInterval;

            RequestInputs(1, DateTime.Now);
        }

        public void UpdateInputsByDate(int iIsRealtime, int iMonth, int iDay, int iYear, int iHour, int iMinute, int iSecond)
        {
            RequestInputs(iIsRealtime, new DateTime(iYear, iMonth, iDay, iHour, iMinute, iSecond));
        }

        private void RequestInputs(int iIsRealtime, DateTime iDate)
        {
            reply = ZensaVioInputsServer.RequestInputs(emailAddress, fingerprint, symbolName, barsId, barsInterval, iIsRealtime, iDate);
            errorString = reply.errorString;
        }

        public int IsInputValid()
        {
            return reply.isValid ? 1 : 0;
        }

        public string GetServerSymbol()
        {
            return reply.serverSymbol;
        }

        public string GetSectorId()
        {
            return reply.sectorId;
        }

        public int GetInputRsiPeriod()
        {
            return reply.rsiPeriod;
        }

        public int GetDetrendType()
        {
            return reply.detrendType;
        }

        public int GetInputEstimationPeriod()
        {
            return reply.estimationPeriod;
        }

        public int GetInputCycleCutOff()
        {
            return reply.cycleCutOff;
        }

        public DateTime GetInputsDateTime()
        {
            return reply.inputsDateTime;
        }
    }

    /// <summary>
    /// What the licence server answers for one request.
    /// </summary>
    public class ZensaVioInputsReply
    {
        public bool isValid;
        public string errorString;
        public string serverSymbol;
        public string sectorId;
        public int rsiPeriod;
        public int detrendType;
        public int estimationPeriod;
        public int cycleCutOff;
        public DateTime inputsDateTime;
    }
}
