namespace AKompakt.Structures
{
    using System;
    using Newtonsoft.Json;

    /// <summary>
    /// The coil data.
    /// </summary>
    public struct CoilData
    {
        /// <summary>
        /// Gets the internal volume.
        /// </summary>
        [JsonProperty(PropertyName = "InternalVolume")]
        public double InternalVolume { get; private set; }

        /// <summary>
        /// Gets the surface area.
        /// </summary>
        [JsonProperty(PropertyName = "SurfaceArea")]
        public double SurfaceArea { get; private set; }

        /// <summary>
        /// Gets the fin pitch.
        /// </summary>
        [JsonProperty(PropertyName = "FinPitch")]
        public double FinPitch { get; private set; }

        /// <summary>
        /// Gets the rows number.
        /// </summary>
        [JsonProperty(PropertyName = "RowsNumber")]
        public int RowsNumber { get; private set; }

        /// <summary>
        /// Gets the circuits number.
        /// </summary>
        [JsonProperty(PropertyName = "CircuitsNumber")]
        public int CircuitsNumber { get; private set; }

        /// <summary>
        /// Gets the connection in.
        /// </summary>
        [JsonProperty(PropertyName = "ConnectionIn")]
        public string ConnectionIn { get; private set; }

        /// <summary>
        /// Gets the connection out.
        /// </summary>
        [JsonProperty(PropertyName = "ConnectionOut")]
        public string ConnectionOut { get; private set; }

        /// <summary>
        /// Gets the overall height.
        /// </summary>
        [JsonProperty(PropertyName = "OverallHeight")]
        public int OverallHeight { get; private set; }

        /// <summary>
        /// Gets the overall length.
        /// </summary>
        [JsonProperty(PropertyName = "OverallLength")]
        public int OverallLength { get; private set; }

        /// <summary>
        /// Gets the casing depth.
        /// </summary>
        [JsonProperty(PropertyName = "CasingDepth")]
        public int CasingDepth { get; private set; }

        /// <summary>
        /// Gets the nomenclature.
        /// </summary>
        [JsonProperty(PropertyName = "Nomenclature")]
        public string Nomenclature { get; private set; }

        /// <summary>
        /// Gets the dh code.
        /// </summary>
        [JsonProperty(PropertyName = "DHcode")]
        public string DHcode { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="CoilData"/> struct.
        /// </summary>
        /// <param name="internalVolume">
        /// The internal volume.
        /// </param>
        /// <param name="surfaceArea">
        /// The surface area.
        /// </param>
        /// <param name="finPitch">
        /// The fin pitch.
        /// </param>
        /// <param name="rowsNumber">
        /// The rows number.
        /// </param>
        /// <param name="circuitsNumber">
        /// The circuits number.
        /// </param>
        /// <param name="nomenclature">
        /// The nomenclature.
        /// </param>
        /// <param name="overallHeight">
        /// The overall height.
        /// </param>
        /// <param name="overallLength">
        /// The overall length.
        /// </param>
        /// <param name="casingDepth">
        /// The casing depth.
        /// </param>
        /// <param name="dhCode">
        /// The dh code.
        /// </param>
        public CoilData(double internalVolume, double surfaceArea, double finPitch, int rowsNumber, int circuitsNumber, string nomenclature, int overallHeight, int overallLength, int casingDepth, string dhCode)
            : this()
        {
            // As a struct, this must be fully assigned before its property setters can run. The ":
            // this()" call zero-initializes it first. Assignment copies the struct, so each holder
            // keeps its own values.
            this.InternalVolume = internalVolume;
            this.SurfaceArea = surfaceArea;
            this.FinPitch = finPitch;
            this.RowsNumber = rowsNumber;
            this.CircuitsNumber = circuitsNumber;
            // ConnectionIn is the text between the last '-' and the last '/', and ConnectionOut is
            // everything after the last '/'. Example: "AB-12/34" gives indexName 2 and
            // indexNomenclature 5. So ConnectionIn = Substring(3, 2) = "12" and ConnectionOut =
            // Substring(6, 2) = "34".
            try
            {
                // With no '-', indexName is -1 and ConnectionIn starts at index 0. With "-/"
                // adjacent, ConnectionIn is empty without throwing.
                var indexName = nomenclature.LastIndexOf('-');
                var indexNomenclature = nomenclature.LastIndexOf('/');
                this.ConnectionIn = nomenclature.Substring(indexName + 1, indexNomenclature - indexName - 1);
                this.ConnectionOut = nomenclature.Substring(indexNomenclature + 1, nomenclature.Length - indexNomenclature - 1);
            }
            catch (Exception)
            {
                // This is reached when nomenclature is null, has no '/', or has its last '/'
                // before its last '-', because the negative length makes Substring throw. Both
                // connections then become empty together.
                this.ConnectionIn = string.Empty;
                this.ConnectionOut = string.Empty;
            }

            this.OverallHeight = overallHeight;
            this.OverallLength = overallLength;
            this.CasingDepth = casingDepth;
            // Nomenclature is stored unchanged even when parsing failed, so it may be null while
            // both connections are empty.
            this.Nomenclature = nomenclature;
            this.DHcode = dhCode;
        }
    }
}
