// Stand-in for the BrataRen licence server, which can't be had here. It always refuses the
// licence, with a reason, and hands out no inputs; nothing lets a request past it.
using System;

namespace ZensaVioInputsSupport
{
    public static class ZensaVioInputsServer
    {
        public static ZensaVioInputsReply RequestInputs(string iEmailAddress, string iFingerprint, string iSymbolName, string iBarsId,
                                                        string iBarsInterval, int iIsRealtime, DateTime iDate)
        {
            ZensaVioInputsReply reply = new ZensaVioInputsReply();
            reply.isValid = false;
            reply.errorString = "Licence refused for " + iEmailAddress + ": the licence server can't be reached from this build.";
            return reply;
        }
    }
}
