using System;


namespace DALBEBEX.Entities
{
	/// <summary>
	/// Данные, передаваемые при событии изменения атмосферного давления.
	/// </summary>
	public class BarometricPressureChangedEventArgs : EventArgs
	{
		private readonly Helper.Converter.PhysicalQuantity _value;
		private readonly bool _isStandard;

		/// <summary>
		/// Значение атмосферного давления в переданной в событие единице измерения давления.
		/// </summary>
		public Helper.Converter.PhysicalQuantity Value
		{
			get { return _value; }
		}

		/// <summary>
		/// Признак того, что давление является давлением шаблона, или нет.
		/// </summary>
		public bool IsStandard
		{
			get { return _isStandard; }
		}

        /// <summary>
        /// Both fields are readonly and set only here, so subscribers see the pressure fixed for
        /// the lifetime of the event.
        /// </summary>
        public BarometricPressureChangedEventArgs(Helper.Converter.PhysicalQuantity value, bool isStandard)
        {
            _value = value;
            _isStandard = isStandard;
        }
	}

	/// <summary>
	/// Данные, передаваемые при событии передачи данных.
	/// </summary>
	public class MessageSentEventArgs : EventArgs
	{
		/// <summary>
		/// The private setter means only the constructor assigns the message.
		/// </summary>
		public EvneTiaOperationMessage Result { get; private set; }
		/// <summary>
		/// Конструктор с передачей сообщения о результате передачи.
		/// </summary>
		/// <param name="message"> Информационное сообщение результата передачи. </param>
		public MessageSentEventArgs(EvneTiaOperationMessage message)
		{
			Result = message;
		}
	}

	/// <summary>
	/// Данные, передаваемые при событии обновления файла лицензии.
	/// </summary>
	public class LicenseFileUpdatedEventArgs : EventArgs
	{
		private readonly string _filePath;
		private readonly EvneTiaLicenseInfo _data;

		/// <summary>
		/// Путь к файлу лицензии.
		/// </summary>
		public string FilePath
		{
			get { return _filePath; }
		}

		/// <summary>
		/// Данные, содержащиеся в обновленном файле лицензии.
		/// </summary>
		public EvneTiaLicenseInfo LicenseInfo
		{
			get { return _data; }
		}

		/// <summary>
		/// File path and licence data are stored as given, without checks; either may be null.
		/// </summary>
		public LicenseFileUpdatedEventArgs(string filePath, EvneTiaLicenseInfo data)
		{
			_filePath = filePath;
			_data = data;
		}
	}

	/// <summary>
	/// Carries the input alongside its result, so handlers can match each result to the data it was
	/// computed from.
	/// </summary>
	public class CalculationComplitedEventArgs : EventArgs
	{
		public EvneTiaInputData Input { get; private set; }
		public EvneTiaMResultData Result { get; private set; }
		public CalculationComplitedEventArgs(EvneTiaInputData input, EvneTiaMResultData result)
		{
			Input = input;
			Result = result;
		}
	}

	public class ExceptionCatchedEventArgs : EventArgs
	{
		public Exception Exception { get; private set; }
		/// <summary>
		/// Holds the caught exception unchanged, keeping its stack trace for handlers.
		/// </summary>
		public ExceptionCatchedEventArgs(Exception exc)
		{
			Exception = exc;
		}
	}
}
