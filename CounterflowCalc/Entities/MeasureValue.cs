/*
 * Holds one measured quantity as a plain mutable record: a name, a description, a display prefix
 * and two enum tags from CounterflowCalc.Enums, a measurement system and a measurement type. Each
 * public property reads or writes its own backing field with no checks, so null strings and any
 * enum value, including values outside the declared members, are stored as given. Only
 * DisplayPrefix differs: code outside this assembly can read it but cannot set it.
 */
using global::CounterflowCalc.Enums;


namespace CounterflowCalc.Entities
{
    /// <summary>
    /// Величина в системе измерений
    /// </summary>
    public class MeasureValue
    {
        #region Fields

        /// <summary>
        /// The string fields start as null and the two enum fields start at their zero value until
        /// a setter runs.
        /// </summary>
        private string name;
        private string description;
        private string displayPrefix;
        private MeasurementSystem system;
        private MeasurementType type;

        #endregion


        #region Properties

        /// <summary>
        /// Наименование
        /// </summary>
        public string Name
        {
            // Every accessor here carries MethodImplOptions.NoInlining, so the JIT keeps it as a
            // separate call instead of folding it into the caller; otherwise each get or set is a
            // direct field access.
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.name;
            }
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this.name = value;
            }

        }

        /// <summary>
        /// Описание
        /// </summary>
        public string Description
        {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.description;
            }
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this.description = value;
            }

        }
        /// <summary>
        /// Префикс отображения
        /// </summary>
        public string DisplayPrefix
        {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.displayPrefix;
            }
            // The setter is internal, so only code inside this assembly can assign the prefix;
            // external callers see a read-only property.
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal set
            {
                this.displayPrefix = value;
            }
        }
        /// <summary>
        /// Система измерений
        /// </summary>
        public Enums.MeasurementSystem System
        {
            // The property is named System, which hides the System namespace inside this class;
            // for that reason the attribute references in this class start with global::.
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.system;
            }
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this.system = value;
            }
        }

        /// <summary>
        /// Тип измерений
        /// </summary>
        public Enums.MeasurementType Type
        {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.type;
            }
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this.type = value;
            }
        }

        #endregion
    }
}
