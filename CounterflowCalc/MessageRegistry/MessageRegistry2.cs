/*
 * Builds a fixed lookup table of calculation messages and answers queries by MessageCode. The
 * constructor creates nineteen entries, eleven errors, seven ordinary messages and one alarm, and
 * fetches each text from the resource strings by numeric key. It offers each entry to Add, which
 * refuses any entry whose code is already present. FindMessage then returns the first matching
 * entry, or null. Nothing outside the class can add or remove entries, so the set is fixed once
 * construction ends.
 */
namespace MessageRegistry
{
    /// <summary>
    /// Реестр сообщений расчетов
    /// </summary>
    internal class MessageRegistry2
    {
        #region Fields

        /// <summary>
        /// The list is the only state. It is readonly, so its reference never changes, and only the
        /// constructor fills it, through Add.
        /// </summary>
        private readonly global::System.Collections.Generic.List<CounterflowCalc.Entities.OperationMessage> messages;

        #endregion


        #region Constructors

        /// <summary>
        /// ctor
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(
            global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining
        )]
        internal MessageRegistry2()
        {
            // The list must exist before the first Add below, because Add calls Exists and Add on
            // it.
            this.messages = new global::System.Collections.Generic.List<CounterflowCalc.Entities.OperationMessage>();

            #region Добавление сообщений - ошибок

            // Message text is fetched once here, when the entry is built, so FindMessage returns
            // the stored text and does no resource lookup.
            this.Add(new CounterflowCalc.Entities.OperationMessage
            {
                Code = CounterflowCalc.Enums.MessageCode.PI_CCL_ERROR_CODE_1,
                IsError = true,
                Message = global::ResourceStrings.ResourceStrings.GetString(1252)
            });

            this.Add(new CounterflowCalc.Entities.OperationMessage
            {
                Code = CounterflowCalc.Enums.MessageCode.PI_CCL_ERROR_CODE_2,
                IsError = true,
                Message = global::ResourceStrings.ResourceStrings.GetString(1508)
            });

            this.Add(new CounterflowCalc.Entities.OperationMessage
            {
                Code = CounterflowCalc.Enums.MessageCode.PI_CCL_ERROR_CODE_3,
                IsError = true,
                Message = global::ResourceStrings.ResourceStrings.GetString(1672)
            });

            this.Add(new CounterflowCalc.Entities.OperationMessage
            {
                Code = CounterflowCalc.Enums.MessageCode.PI_CCL_ERROR_CODE_4,
                IsError = true,
                Message = global::ResourceStrings.ResourceStrings.GetString(1800)
            });

            this.Add(new CounterflowCalc.Entities.OperationMessage
            {
                Code = CounterflowCalc.Enums.MessageCode.PI_CCL_ERROR_CODE_5,
                IsError = true,
                Message = global::ResourceStrings.ResourceStrings.GetString(1908)
            });

            this.Add(new CounterflowCalc.Entities.OperationMessage
            {
                Code = CounterflowCalc.Enums.MessageCode.PI_CCL_ERROR_CODE_6,
                IsError = true,
                Message = global::ResourceStrings.ResourceStrings.GetString(2020)
            });

            this.Add(new CounterflowCalc.Entities.OperationMessage
            {
                Code = CounterflowCalc.Enums.MessageCode.PI_CCL_ERROR_CODE_7,
                IsError = true,
                Message = global::ResourceStrings.ResourceStrings.GetString(2110)
            });

            this.Add(new CounterflowCalc.Entities.OperationMessage
            {
                Code = CounterflowCalc.Enums.MessageCode.PI_CCL_ERROR_CODE_8,
                IsError = true,
                Message = global::ResourceStrings.ResourceStrings.GetString(2236)
            });

            this.Add(new CounterflowCalc.Entities.OperationMessage
            {
                Code = CounterflowCalc.Enums.MessageCode.PI_CCL_ERROR_CODE_9,
                IsError = true,
                Message = global::ResourceStrings.ResourceStrings.GetString(2364)
            });

            this.Add(new CounterflowCalc.Entities.OperationMessage
            {
                Code = CounterflowCalc.Enums.MessageCode.PI_CCL_ERROR_CODE_10,
                IsError = true,
                Message = global::ResourceStrings.ResourceStrings.GetString(2504)
            });

            this.Add(new CounterflowCalc.Entities.OperationMessage
            {
                Code = CounterflowCalc.Enums.MessageCode.PI_CCL_ERROR_CODE_11,
                IsError = true,
                Message = global::ResourceStrings.ResourceStrings.GetString(2596)
            });

            #endregion


            #region Добавление сообщений - не ошибок

            // From here on IsError is false; a caller can tell these entries from errors only by
            // that flag or by the code itself.
            this.Add(new CounterflowCalc.Entities.OperationMessage
            {
                Code = CounterflowCalc.Enums.MessageCode.PI_CCL_MESSAGE_CODE_1,
                IsError = false,
                Message = global::ResourceStrings.ResourceStrings.GetString(2674)
            });

            this.Add(new CounterflowCalc.Entities.OperationMessage
            {
                Code = CounterflowCalc.Enums.MessageCode.PI_CCL_MESSAGE_CODE_2,
                IsError = false,
                Message = global::ResourceStrings.ResourceStrings.GetString(2842)
            });

            this.Add(new CounterflowCalc.Entities.OperationMessage
            {
                Code = CounterflowCalc.Enums.MessageCode.PI_CCL_MESSAGE_CODE_3,
                IsError = false,
                Message = global::ResourceStrings.ResourceStrings.GetString(3020)
            });

            this.Add(new CounterflowCalc.Entities.OperationMessage
            {
                Code = CounterflowCalc.Enums.MessageCode.PI_CCL_MESSAGE_CODE_4,
                IsError = false,
                Message = global::ResourceStrings.ResourceStrings.GetString(3202)
            });

            this.Add(new CounterflowCalc.Entities.OperationMessage
            {
                Code = CounterflowCalc.Enums.MessageCode.PI_CCL_MESSAGE_CODE_5,
                IsError = false,
                Message = global::ResourceStrings.ResourceStrings.GetString(3366)
            });

            this.Add(new CounterflowCalc.Entities.OperationMessage
            {
                Code = CounterflowCalc.Enums.MessageCode.PI_CCL_MESSAGE_CODE_6,
                IsError = false,
                Message = global::ResourceStrings.ResourceStrings.GetString(3834)
            });

            this.Add(new CounterflowCalc.Entities.OperationMessage
            {
                Code = CounterflowCalc.Enums.MessageCode.PI_CCL_MESSAGE_CODE_7,
                IsError = false,
                Message = global::ResourceStrings.ResourceStrings.GetString(4068)
            });

            #endregion


            #region Добавление сообщений - предупреждений

            // The single alarm entry also has IsError false, so only its code sets it apart from
            // the ordinary messages.
            this.Add(new CounterflowCalc.Entities.OperationMessage
            {
                Code = CounterflowCalc.Enums.MessageCode.PI_CCL_ALARM_CODE_1,
                IsError = false,
                Message = global::ResourceStrings.ResourceStrings.GetString(4220)
            });

            #endregion
        }

        #endregion


        #region Methods

        /// <summary>
        /// Ищет
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(
            global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining
        )]
        public CounterflowCalc.Entities.OperationMessage FindMessage(
            CounterflowCalc.Enums.MessageCode messageCode)
        {
            // Any exception raised during the search becomes a null return, so a caller gets the
            // same result for a failure as for an unregistered code.
            try
            {
                // FirstOrDefault walks the list in insertion order and stops at the first entry
                // whose Code equals messageCode. A lookup of PI_CCL_MESSAGE_CODE_1, for example,
                // passes the error entries first, since those were added first. Enum Equals
                // compares the underlying values.
                CounterflowCalc.Entities.OperationMessage om = global::System.Linq.Enumerable.FirstOrDefault(
                    this.messages,
                    e => e.Code.Equals(messageCode)
                );

                // A missing code makes FirstOrDefault yield null, and this method returns that
                // null unchanged; callers must check for null before reading Message or IsError.
                if (object.ReferenceEquals(om, null))
                {
                    return null;
                }

                return om;
            }
            catch
            {
                return null;
            }
        }


        /// <summary>
        /// Adds one entry unless its code is already registered, so the first entry for a code
        /// wins. For a duplicate, it builds an exception whose text comes from resource key 4272
        /// formatted with the code, then catches it at once. The duplicate is dropped and the
        /// constructor receives no signal.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void Add(CounterflowCalc.Entities.OperationMessage message)
        {
            try
            {
                // Exists scans the whole list when no entry matches, so the nineteenth entry
                // offered is compared against at most eighteen existing entries.
                if (this.messages.Exists(el => el.Code.Equals(message.Code)))
                {
                    throw new global::System.Exception(
                        string.Format(
                            global::ResourceStrings.ResourceStrings.GetString(4272),
                            message.Code
                        )
                    );
                }

                // This line runs only when no entry with this code exists, which keeps every code
                // unique in the list.
                this.messages.Add(message);
            }
            catch (global::System.Exception)
            {
            }
        }

        #endregion
    }
}
