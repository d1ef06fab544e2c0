/*
 * Holds a fixed catalog of operation messages keyed by MessageCode and gives out a separate copy
 * of an entry for each request. The constructor registers every entry through Register, which
 * keeps only the first entry for a code. GetMessage finds an entry by a linear search, copies its
 * code, error flag and text into a new message, and attaches the caller's arguments to that copy.
 * The arguments are formatted into the text on each later read of the copy's Message, so the
 * registry never checks them against the text's placeholders. An unknown code and any failure
 * during lookup both return null.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace MessageCatalog
{
    internal class MessageRegistry
    {
        /// <summary>
        /// Catalog entries in registration order; each lookup scans this list from the start.
        /// </summary>
        private readonly List<DALBEBEX.Entities.EvneTiaOperationMessage> messages;
        internal MessageRegistry()
        {
            this.messages = new List<DALBEBEX.Entities.EvneTiaOperationMessage>();            

            #region [ Error Messages]            
            this.Register(new DALBEBEX.Entities.EvneTiaOperationMessage() { Code = DALBEBEX.Enums.MessageCode.CCEC_ERROR_CODE_1, IsError = true, Message = "Error interno." });
            this.Register(new DALBEBEX.Entities.EvneTiaOperationMessage() { Code = DALBEBEX.Enums.MessageCode.CCEC_ERROR_CODE_4, IsError = true, Message = "La temperatura de Salida debe ser menor o igual a la temperatura del producto." });
            this.Register(new DALBEBEX.Entities.EvneTiaOperationMessage() { Code = DALBEBEX.Enums.MessageCode.CCEC_ERROR_CODE_5, IsError = true, Message = "La temperatura Ambiente debe ser menor a la temperatura de Entrada del producto." });
            this.Register(new DALBEBEX.Entities.EvneTiaOperationMessage() { Code = DALBEBEX.Enums.MessageCode.CCEC_ERROR_CODE_6, IsError = true, Message = "La temperatura Ambiente debe ser menor a la temperatura de Salida del producto." });
            this.Register(new DALBEBEX.Entities.EvneTiaOperationMessage() { Code = DALBEBEX.Enums.MessageCode.CCEC_ERROR_CODE_8, IsError = true, Message = "El pesaje del producto es obligatorio." });
            this.Register(new DALBEBEX.Entities.EvneTiaOperationMessage() { Code = DALBEBEX.Enums.MessageCode.CCEC_ERROR_CODE_9, IsError = true, Message = "El tiempo de Proceso del producto es obligatorio." });
            this.Register(new DALBEBEX.Entities.EvneTiaOperationMessage() { Code = DALBEBEX.Enums.MessageCode.CCEC_ERROR_CODE_10, IsError = true, Message = "El tiempo de Proceso del producto no concuerda con los datos suministrados." });
            this.Register(new DALBEBEX.Entities.EvneTiaOperationMessage() { Code = DALBEBEX.Enums.MessageCode.CCEC_ERROR_CODE_11, IsError = true, Message = "La suma del Calor Específico Antes de la congelación y el Calor Específico Después de la Congelación, debe ser diferente de cero." });            
            this.Register(new DALBEBEX.Entities.EvneTiaOperationMessage() { Code = DALBEBEX.Enums.MessageCode.CEC_ERROR_CODE_12, IsError = true, Message = "La temperatura antes del congelamiento es igual a la temperatura después del congelamiento. No requiere proceso en el congelador." });            
			this.Register(new DALBEBEX.Entities.EvneTiaOperationMessage() { Code = DALBEBEX.Enums.MessageCode.CCEC_ERROR_CODE_13, IsError = true, Message = "No existen los datos suficientes para evaluar el proceso. No es posible calcular el tiempo para un CO2 entrante a -56.6°C." });
            #endregion            

            #region [ Message Codes ]
            this.Register(new DALBEBEX.Entities.EvneTiaOperationMessage() { Code = DALBEBEX.Enums.MessageCode.CCEC_MESSAGE_CODE_1, IsError = false, Message = "Proceso completo en el Enfriador." });					
			this.Register(new DALBEBEX.Entities.EvneTiaOperationMessage() { Code = DALBEBEX.Enums.MessageCode.CCEC_MESSAGE_CODE_4, IsError = false, Message = "La temperatura de Inicio de Congelación es equivalente a la temperatura Ambiente. No alcanza a congelar en el enfriador y necesita proceso en el congelador." });
            this.Register(new DALBEBEX.Entities.EvneTiaOperationMessage() { Code = DALBEBEX.Enums.MessageCode.CCEC_MESSAGE_CODE_5, IsError = false, Message = "La temperatura de Inicio de Congelación es inferior a la temperatura Ambiente. Requiere proceso en el congelador." });			
			this.Register(new DALBEBEX.Entities.EvneTiaOperationMessage() { Code = DALBEBEX.Enums.MessageCode.CCEC_MESSAGE_CODE_9, IsError = false, Message = "La temperatura de Inicio de Congelación es superior a la temperatura Ambiente. Requiere proceso en el congelador." });
            #endregion

            #region [ Alarm Codes ]
            // An empty text formats to an empty string, so this alarm's Message always reads as
            // empty, whatever arguments a caller passes.
            this.Register(new DALBEBEX.Entities.EvneTiaOperationMessage() { Code = DALBEBEX.Enums.MessageCode.CCEC_ALARM_CODE_1, IsError = false, Message = string.Empty });
            #endregion
        }

        /// <summary>
        /// Calling this without extra arguments passes an empty array, not null, so the copy gets
        /// an empty argument list.
        /// </summary>
        public DALBEBEX.Entities.EvneTiaOperationMessage GetMessage(DALBEBEX.Enums.MessageCode messageCode, params object[] args)
        {
            try
            {
                // The registry returns a copy of its stored entry, so the arguments set here
                // belong to this caller alone and the catalog entry keeps none.
                DALBEBEX.Entities.EvneTiaOperationMessage message = this.messages.FirstOrDefault(el => el.Code.Equals(messageCode));

                if (!object.ReferenceEquals(message, null))
                {
                    // Reading the stored entry's Message runs its getter, so the copy receives the
                    // stored text already passed through string.Format with the entry's empty
                    // argument list. The catalog texts here contain no braces, so they are copied
                    // unchanged. The copy has no exception, so its IsException is false.
                    message = new DALBEBEX.Entities.EvneTiaOperationMessage() { Code = message.Code, IsError = message.IsError, Message = message.Message };
                    // An explicit null array adds no arguments.
                    if (!object.ReferenceEquals(args, null))
                    {
                        // The arguments are only stored here. If a text's placeholders need more
                        // arguments than were given, the FormatException is raised when the caller
                        // reads Message, outside this try block.
                        message.Arguments.AddRange(args);
                    }

                    return message;
                }
                
                // A code that was never registered gives null, so callers must check the result
                // before using it.
                return null;
            }
            catch
            {
                // Any exception during lookup or copying also gives null, the same result as an
                // unregistered code.
                return null;
            }
        }


        #region ========== Private Methods ==========        
        private void Register(DALBEBEX.Entities.EvneTiaOperationMessage message)
        {
            try
            {
                // Codes must be unique. A repeated code throws here, and the catch below ignores
                // the exception, so the later entry is dropped, the first one stays, and the
                // constructor carries on.
                if (this.messages.Exists(el => el.Code.Equals(message.Code)))
                {
                    throw new Exception(string.Format("Este con código {0} ya ha sido registrado.", message.Code));
                }                
                
                messages.Add(message);
            }
            catch (Exception)
            {
            }            
        }        
        #endregion ///////////////////////////////////////// 
    }
}
