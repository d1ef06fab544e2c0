/*
 * Builds a fixed in-memory catalog of operation messages keyed by MessageCode, each with an error
 * flag and a text taken from the resource class. The constructor fills the list once through Add,
 * which keeps codes unique. After that, FindMessage only reads the list. Callers get the stored
 * entry or null, so an unknown code and a failed lookup both reach them as null rather than as an
 * exception.
 */
using CounterflowCombiCalc.Entities.Internal;
using CounterflowCombiCalc.Enums;
using System;
using System.Collections.Generic;
using System.Linq;
using Resources = CounterflowCombiCalc.Resources;

namespace OperationMessages
{
    internal class OperationMessageCatalog
    {
        /// <summary>
        /// Сообщения
        /// </summary>
        private readonly List<OperationMessage> items;

        /// <summary>
        /// Конструктор
        /// </summary>
        internal OperationMessageCatalog()
        {
            // The list must exist before the Add calls below, since Add both checks it and appends
            // to it.
            this.items = new List<OperationMessage>();

            // Registration order matters only for duplicates: if two lines used the same code, Add
            // would keep the first and drop the later one.
            this.Add(new OperationMessage { Code = MessageCode.PI_CCL_ERROR_CODE_1, IsError = true, Message = Resources.InformationMessages.PI_CCL_ERROR_CODE_1 });
            this.Add(new OperationMessage { Code = MessageCode.PI_CCL_ERROR_CODE_2, IsError = true, Message = Resources.InformationMessages.PI_CCL_ERROR_CODE_2 });
            this.Add(new OperationMessage { Code = MessageCode.PI_CCL_ERROR_CODE_3, IsError = true, Message = Resources.InformationMessages.PI_CCL_ERROR_CODE_3 });
            this.Add(new OperationMessage { Code = MessageCode.PI_CCL_ERROR_CODE_4, IsError = true, Message = Resources.InformationMessages.PI_CCL_ERROR_CODE_4 });
            this.Add(new OperationMessage { Code = MessageCode.PI_CCL_ERROR_CODE_5, IsError = true, Message = Resources.InformationMessages.PI_CCL_ERROR_CODE_5 });
            this.Add(new OperationMessage { Code = MessageCode.PI_CCL_ERROR_CODE_6, IsError = true, Message = Resources.InformationMessages.PI_CCL_ERROR_CODE_6 });
            this.Add(new OperationMessage { Code = MessageCode.PI_CCL_ERROR_CODE_8, IsError = true, Message = Resources.InformationMessages.PI_CCL_ERROR_CODE_8 });
            this.Add(new OperationMessage { Code = MessageCode.PI_CCL_ERROR_CODE_9, IsError = true, Message = Resources.InformationMessages.PI_CCL_ERROR_CODE_9 });
            this.Add(new OperationMessage { Code = MessageCode.PI_CCL_ERROR_CODE_10, IsError = true, Message = Resources.InformationMessages.PI_CCL_ERROR_CODE_10 });
            this.Add(new OperationMessage { Code = MessageCode.PI_CCL_MESSAGE_CODE_1, IsError = false, Message = Resources.InformationMessages.PI_CCL_MESSAGE_CODE_1 });
            this.Add(new OperationMessage { Code = MessageCode.PI_CCL_MESSAGE_CODE_2, IsError = false, Message = Resources.InformationMessages.PI_CCL_MESSAGE_CODE_2 });
            this.Add(new OperationMessage { Code = MessageCode.PI_CCL_MESSAGE_CODE_3, IsError = false, Message = Resources.InformationMessages.PI_CCL_MESSAGE_CODE_3 });
            this.Add(new OperationMessage { Code = MessageCode.PI_CCL_MESSAGE_CODE_4, IsError = false, Message = Resources.InformationMessages.PI_CCL_MESSAGE_CODE_4 });
            this.Add(new OperationMessage { Code = MessageCode.PI_CCL_MESSAGE_CODE_5, IsError = false, Message = Resources.InformationMessages.PI_CCL_MESSAGE_CODE_5 });
            this.Add(new OperationMessage { Code = MessageCode.PI_CCL_MESSAGE_CODE_6, IsError = false, Message = Resources.InformationMessages.PI_CCL_MESSAGE_CODE_6 });
            this.Add(new OperationMessage { Code = MessageCode.PI_CCL_MESSAGE_CODE_7, IsError = false, Message = Resources.InformationMessages.PI_CCL_MESSAGE_CODE_7 });
            // The alarm entry is registered with IsError false, like the informational messages
            // above it.
            this.Add(new OperationMessage { Code = MessageCode.PI_CCL_ALARM_CODE_1, IsError = false, Message = Resources.InformationMessages.PI_CCL_ALARM_CODE_1 });
        }

        /// <summary>
        /// Вернуть сообщение об ошибке
        /// </summary>
        /// <param name="code">Код ошибки</param>
        /// <returns></returns>
        public OperationMessage FindMessage(MessageCode code)
        {
            // Any exception raised during the search is swallowed, and the method then returns
            // null, just as for an unknown code.
            try
            {
                // Linear search; because the constructor keeps codes unique, at most one entry can
                // match.
                var result = this.items.FirstOrDefault(el => el.Code.Equals(code));

                // FirstOrDefault yields null for a code that is not in the list, and that null is
                // passed on unchanged.
                if (object.ReferenceEquals(result, default(OperationMessage)))
                    return null;
                else
                    return result;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Добавить сообщение с ошибкой
        /// </summary>
        /// <param name="message">Сообщение с ошибкой</param>
        private void Add(OperationMessage message)
        {
            // The try block also covers the throw below, so a duplicate code ends in the empty
            // catch: nothing is added and construction continues without error.
            try
            {
                // Example: adding PI_CCL_ERROR_CODE_1 a second time finds the existing entry,
                // formats MESSAGE_EXIST_EXCEPTION_1 with that code and throws.
                if(this.items.Exists(x => x.Code.Equals(message.Code)))
                    throw new Exception(string.Format(Resources.InformationMessages.MESSAGE_EXIST_EXCEPTION_1, message.Code));

                // Reached only for a code not yet in the list, so each code appears once.
                this.items.Add(message);
            }
            catch(Exception) { }
        }
    }
}
