using System;
using System.Collections.Generic;

namespace DALBEBEX.Entities
{
    public class EvneTiaOperationMessage
    {
        #region ========== Public Attributes ==========
        public DALBEBEX.Enums.MessageCode Code { get; set; }
        public bool IsError { get; set; }
        public bool IsException
        {
            get
            {
                return !object.ReferenceEquals(this.exception, null);
            }
        }
        #endregion /////////////////////////////////////////
                
        #region ========== Private Attributes ==========
        private string message;
        private List<object> arguments;
        private readonly Exception exception;
        #endregion /////////////////////////////////////////                        
                
        #region ========== Public Methods ==========
        /// <summary>
        /// Mensaje que contiene un parámetro.
        /// </summary>
        public string Message 
        { 
            get
            {                                
                // A message built from an exception, with no text set, reads the exception's text
                // as it is on every read, even if arguments are added.
                if (string.IsNullOrEmpty(this.message) && this.IsException)
                {                    
                    return this.exception.Message;                      
                }
                else
                {                    
                    // Arguments never returns null because its getter creates the list, so every
                    // read of a set text passes through string.Format; braces in a catalog text
                    // must therefore be valid format placeholders or the read throws
                    // FormatException. An empty list formats a text with no placeholders
                    // unchanged, e.g. "Error interno." stays as it is. A text never set reads as
                    // null.
                    if (!object.ReferenceEquals(this.Arguments, null) && !object.ReferenceEquals(this.message, null))
                    {                           
                        return string.Format(this.message, this.Arguments.ToArray());
                    }
                    return this.message;
                }                 
            }
            set
            {
                this.message = value;
            }
        }
        public List<object> Arguments
        {
            get 
            {
                // The list is created on first access, so a message with no arguments still
                // returns an empty list rather than null.
                if (object.ReferenceEquals(this.arguments, null))
                {
                    this.arguments = new List<object>();
                }
                return this.arguments;
            }
        }         
        #endregion /////////////////////////////////////////                        

        #region ========== Internal Methods ==========
        internal static EvneTiaOperationMessage CreateEmpty()
        {
            return new EvneTiaOperationMessage() { Code = DALBEBEX.Enums.MessageCode.NONE, IsError = false, Message = string.Empty };
        }
        #endregion /////////////////////////////////////////
                
        #region ========== Constructores ==========        
        public EvneTiaOperationMessage()
        {
            this.Code = DALBEBEX.Enums.MessageCode.NONE;
        }
        
        /// <summary>
        /// Exception-based messages are always errors with the exception code; their text comes
        /// from the exception unless Message is set.
        /// </summary>
        public EvneTiaOperationMessage(Exception exc)            
        {
            this.Code = DALBEBEX.Enums.MessageCode.CCEC_EXCEPTION;
            this.IsError = true;
            this.exception = exc;
        }
        #endregion /////////////////////////////////////////  
    }
}
