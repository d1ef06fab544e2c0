/*
 * Event arguments carrying a message text plus flags for its error state and whether it has been
 * processed.
 */
using System;

namespace CounterflowCalc.Handlers
{
    public class MessageEventHandler : EventArgs
    {
        public bool IsMessageCodeProcessed { get; set; }

        public string Message { get; set; }

        public bool IsError { get; set; }
    }
}
