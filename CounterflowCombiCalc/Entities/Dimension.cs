namespace CounterflowCombiCalc.Entities
{
  /// <summary>
  /// The dimension.
  /// </summary>
  public sealed class Dimension
  {
    #region Constants

    /// <summary>
    /// Internal default for the width limit handed to the constructor.
    /// </summary>
    internal const int DefaultLimit = 100;

    /// <summary>
    /// Bottom area width [mm].
    /// </summary>
    public const double C_HeadBottomAreaWidth = 248.0;

    /// <summary>
    /// Indentations upper bound [mm]
    /// </summary>
    public const double C_IndentationHeight = 22.0;

    #endregion

    #region Fields

    private double thickness;

    private double clearance;

    private double pitch;

    private double spacing;

    private double offset;

    #endregion

    #region Constructors

    /// <summary>
    /// The width limit is fixed here and cannot change later, which keeps the hash code stable for
    /// that part of the state.
    /// </summary>
    internal Dimension(int maxWidth)
    {
      this.MaxWidth = maxWidth;
    }

    #endregion

    #region Properties

    /// <summary>
    /// The prefix of the name ("F" or "E").
    /// </summary>
    public string TypePrefix { get; set; }

    /// <summary>
    /// The prefix of the key ("F" or "E").
    /// </summary>
    public string KeyPrefix { get; set; }

    /// <summary>
    /// The type number.
    /// </summary>
    public double TypeNumber { get; set; }

    /// <summary>
    /// The name.
    /// </summary>
    public string TypeName => string.Format("{0}{1}", this.TypePrefix, this.TypeNumber);

    /// <summary>
    /// The outer width [mm].
    /// </summary>
    public double OuterWidth { get; set; }

    /// <summary>
    /// The outer height [mm].
    /// </summary>
    public double OuterHeight { get; set; }

    /// <summary>
    /// The depth [mm].
    /// </summary>
    public double Depth { get; set; }

    /// <summary>
    /// Temporary width
    /// </summary>
    public double InnerWidth { get; set; }

    /// <summary>
    /// Temporary height
    /// </summary>
    public double InnerHeight { get; set; }

    /// <summary>
    /// The maximum width.
    /// </summary>
    public readonly int MaxWidth;

    #endregion

    #region Methods

    internal void SetThickness(double value)
    {
      this.thickness = value;
    }

    internal double GetThickness()
    {
      return this.thickness;
    }

    internal void SetClearance(double value)
    {
      this.clearance = value;
    }

    internal double GetClearance()
    {
      return this.clearance;
    }

    internal void SetPitch(double value)
    {
      this.pitch = value;
    }

    internal double GetPitch()
    {
      return this.pitch;
    }

    internal void SetSpacing(double value)
    {
      this.spacing = value;
    }

    internal double GetSpacing()
    {
      return this.spacing;
    }

    internal void SetOffset(double value)
    {
      this.offset = value;
    }

    internal double GetOffset()
    {
      return this.offset;
    }

    /// <summary>
    /// Determines whether the specified <see cref="T:Object"/> is equal to the current <see cref="T:Object"/>.
    /// </summary>
    /// <returns>
    /// true if the specified object  is equal to the current object; otherwise, false.
    /// </returns>
    /// <param name="obj">The object to compare with the current object. </param>
    public override bool Equals(object obj)
    {
      if (ReferenceEquals(null, obj))
      {
        return false;
      }

      if (ReferenceEquals(this, obj))
      {
        return true;
      }

      // The type test comes before the cast, so an object of any other type compares unequal
      // instead of throwing.
      return (obj is Dimension) && this.Equals((Dimension) obj);
    }

    private bool Equals(Dimension e)
    {
      if (ReferenceEquals(e, null))
      {
        return false;
      }

      // Equality covers the width limit, the prefix, the number, the outer measures and the five
      // internal measures; KeyPrefix and the inner width and height are left out, so two types
      // differing only there count as equal.
      return (this.MaxWidth == e.MaxWidth) && string.Equals(this.TypePrefix, e.TypePrefix)
        && this.TypeNumber.Equals(e.TypeNumber) && this.OuterWidth.Equals(e.OuterWidth)
        && this.OuterHeight.Equals(e.OuterHeight) && this.Depth.Equals(e.Depth)
        && this.GetThickness().Equals(e.GetThickness()) && this.GetClearance().Equals(e.GetClearance())
        && this.GetPitch().Equals(e.GetPitch()) && this.GetSpacing().Equals(e.GetSpacing())
        && this.GetOffset().Equals(e.GetOffset());
    }

    /// <summary>
    /// Serves as a hash function for a particular type. 
    /// </summary>
    /// <returns>
    /// A hash code for the current <see cref="T:System.Object"/>.
    /// </returns>
    public override int GetHashCode()
    {
      // Every field compared in Equals feeds the hash, so equal types always hash alike; if a
      // field is added to one, add it to the other.
      var hashCode = this.MaxWidth;
      // A null prefix adds 0 here, matching string.Equals, which treats two null prefixes as
      // equal.
      hashCode = (hashCode * 397) ^ (this.TypePrefix != null ? this.TypePrefix.GetHashCode() : 0);
      hashCode = (hashCode * 397) ^ this.TypeNumber.GetHashCode();
      hashCode = (hashCode * 397) ^ this.OuterWidth.GetHashCode();
      hashCode = (hashCode * 397) ^ this.OuterHeight.GetHashCode();
      hashCode = (hashCode * 397) ^ this.Depth.GetHashCode();
      hashCode = (hashCode * 397) ^ this.GetThickness().GetHashCode();
      hashCode = (hashCode * 397) ^ this.GetClearance().GetHashCode();
      hashCode = (hashCode * 397) ^ this.GetPitch().GetHashCode();
      hashCode = (hashCode * 397) ^ this.GetSpacing().GetHashCode();
      hashCode = (hashCode * 397) ^ this.GetOffset().GetHashCode();
      return hashCode;
    }

    #endregion
  }
}
