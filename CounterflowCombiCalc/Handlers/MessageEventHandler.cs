/*
 * Event data derived from EventArgs that carries a message string and two boolean flags, IsError
 * and IsMessageCodeProcessed; each property reads or writes its own backing field with no
 * validation, so a null message is stored as given.
 */
namespace CounterflowCombiCalc.Handlers {
    using System;
    
    public class MessageEventHandler : EventArgs {
        
        private bool isMessageCodeProcessed;
        
        private string message;
        
        private bool isError;
        
        public bool IsMessageCodeProcessed {
            get {
                return isMessageCodeProcessed;
            }
            set {
                isMessageCodeProcessed = value;
            }
        }
        
        public string Message {
            get {
                return message;
            }
            set {
                message = value;
            }
        }
        
        public bool IsError {
            get {
                return isError;
            }
            set {
                isError = value;
            }
        }
    }
}
