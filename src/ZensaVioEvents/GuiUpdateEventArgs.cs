/*
 * Event arguments carrying a line of text and the GUI_EVENT_SOURCE it came from, which defaults to
 * NA.
 */
using System;

namespace ZensaVioEvents
{
    public class GuiUpdateEvent : EventArgs
    {
        public string Value { get; set; }
        public GUI_EVENT_SOURCE EventSource { get; set; }
        public GuiUpdateEvent(String iValue, GUI_EVENT_SOURCE iEvenSource = GUI_EVENT_SOURCE.NA)
        {
            Value = iValue;
            // After this step, Value always ends with Environment.NewLine.
            Value += Environment.NewLine;
            EventSource = iEvenSource;
        }
    }
    public enum GUI_EVENT_SOURCE
    {
        NA,
        DATABASE
    }
}
