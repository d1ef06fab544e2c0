/*
 * Sizes a rotary heat-recovery wheel for one supply and one extract airstream and writes the
 * results into public fields. The constructor fills in default casing sizes and looks up a
 * matching wheel model and drive in RotorDB. If either lookup fails it records a status or error
 * code and stops. Otherwise it runs Calculate, which turns fitted coefficient polynomials into
 * velocities, pressure drops, efficiencies and leakage factors. Calculate then uses CoolProp
 * humid-air properties to complete four air state points, and finishes with designation, mass,
 * price and an EN 13053 rating that all read the same diameter, housing, drive and model state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace PriroTor
{
    public class Calculation
    {
        /// <summary>
        /// Nominal wheel diameter in millimetres; every size band, flow area and price index below
        /// is keyed on it.
        /// </summary>
        private double RotorDiameter;
        /// <summary>
        /// Set in the constructor to the first RotorDB.RotorModels entry that matches the wheel's
        /// foil type, wave type and depth; its coefficient arrays feed the polynomials in
        /// Calculate, GetMass and GetPrice.
        /// </summary>
        private RotorModel RD;
        private PricePassword PricePassword;
        /// <summary>
        /// Percentage points added to both sides' temperature efficiency before the flow-balance
        /// correction; it stays 0 when the constructor returns early.
        /// </summary>
        private readonly double TempEffCorrection;
        /// <summary>
        /// Chosen in the constructor: Summer only when the outdoor intake is warmer than the
        /// extract air, so equal temperatures count as Winter.
        /// </summary>
        private readonly Season Season; //{0 - Winter, 1 - Summer}

        /// <summary>
        /// The first drive whose diameter range contains RotorDiameter; it is searched for only
        /// when the unit has a housing, and is otherwise left at its default.
        /// </summary>
        public DriveInfo DriveInfo;
        /// <summary>
        /// Four air state points: outdoor intake, delivered supply, room extract and air discharged
        /// outside. Inputs are read from the first three, and Calculate then writes outlet
        /// temperatures, humidities, flows and densities back into them.
        /// </summary>
        public AirStateData SupplyOutdoorData;
        public AirStateData SupplyIndoorData;
        public AirStateData ExhaustIndoorData;
        public AirStateData ExhaustOutdoorData;
        public RotorFlowRelatedOutData SupplyOutputData;
        public RotorFlowRelatedOutData ExhaustOutputData;
        /// <summary>
        /// Results shared by both streams: status, error code, leakage factors, geometry copied
        /// from the model, mass, price, designation and the EN 13053 rating.
        /// </summary>
        public RotorGenericOutData RotorOutputData;
        public HousingData HousingData;
        public WaveFoil RotorWheel;

        /// <summary>
        /// ExhaustOutdoorData starts empty except for the atmospheric pressure copied from the
        /// supply side. Casing defaults, the output object, the model lookup and the drive lookup
        /// all run before Calculate, which reads their results. deltaP is stored as Dp2211 and
        /// drives the leakage polynomials, and effCorrection becomes TempEffCorrection.
        /// </summary>
        public Calculation(AirStateData freshData, AirStateData supplyData, AirStateData extractData, double rotorDiameter, WaveFoil rotorWheel, HousingData housingData, int deltaP, PricePassword pricePassword, double effCorrection = 0)
        {
            SupplyIndoorData = supplyData;
            ExhaustIndoorData = extractData;
            SupplyOutdoorData = freshData;
            ExhaustOutdoorData = new AirStateData { AtmPressure = SupplyIndoorData.AtmPressure };
            RotorDiameter = rotorDiameter;
            RotorWheel = rotorWheel;
            HousingData = housingData;
            // A casing size of zero means use the default: height and width are the diameter plus
            // 100 mm, and depth steps with size. A 1000 mm wheel gets 1100 × 1100 × 290, a 1500 mm
            // wheel gets 1600 × 1600 × 310, and 2200 mm or more gets a depth of 330.
            if (HousingData.HasHousing)
            {
                if (HousingData.CasingHeight == 0)
                    HousingData.CasingHeight = (int)RotorDiameter + 100;
                if (HousingData.CasingWidth == 0)
                    HousingData.CasingWidth = (int)RotorDiameter + 100;
                if (HousingData.CasingDepth == 0)
                    if (RotorDiameter < 1300)
                        HousingData.CasingDepth = 290;
                    else if (RotorDiameter < 2200)
                        HousingData.CasingDepth = 310;
                    else
                        HousingData.CasingDepth = 330;
            }
            // Created before any lookup so that a status or error code can still be reported when
            // the constructor returns early.
            RotorOutputData = new RotorGenericOutData { Dp2211 = deltaP, Diameter = RotorDiameter };
            // Needs an exact match on all three wheel properties; when several entries match, the
            // first one in RotorDB.RotorModels is used.
            RD = RotorDB.RotorModels.Where(m => m.RotorWheel.FoilType == RotorWheel.FoilType && m.RotorWheel.WaveType == RotorWheel.WaveType && m.RotorWheel.WheelDepth == RotorWheel.WheelDepth).FirstOrDefault();
            // When no model matches, a placeholder carries the NoSuchWave status out and Calculate
            // is never run, so every other output keeps its default.
            if (RD == null)
            {
                RD = new RotorModel { FactoringStatus = FactoringStatus.NoSuchWave };
                RotorOutputData.Status = RD.FactoringStatus;
                return;
            }
            // The matched model's own status is passed through, and the calculation continues
            // whatever that status is.
            RotorOutputData.Status = RD.FactoringStatus;
            TempEffCorrection = effCorrection;

            // Each drive family is searched for the first entry whose inclusive
            // MinDiameter–MaxDiameter range holds the diameter. MM and SZ have a single entry,
            // which either fits or does not.
            if (HousingData.HasHousing)
            {
                switch (housingData.DriveType)
                {
                    case DriveType.ST:
                        foreach (var drive in RotorDB.ST)
                        {
                            if (drive.MinDiameter <= RotorDiameter && drive.MaxDiameter >= RotorDiameter)
                            {
                                DriveInfo = drive;
                                break;
                            }
                        }
                        break;
                    case DriveType.VM:
                        foreach (var drive in RotorDB.VM)
                        {
                            if (drive.MinDiameter <= RotorDiameter && drive.MaxDiameter >= RotorDiameter)
                            {
                                DriveInfo = drive;
                                break;
                            }
                        }
                        break;
                    case DriveType.MM:
                        if (RotorDB.MM.MinDiameter <= RotorDiameter && RotorDB.MM.MaxDiameter >= RotorDiameter)
                            DriveInfo = RotorDB.MM;
                        break;
                    case DriveType.SZ:
                        if (RotorDB.SZ.MinDiameter <= RotorDiameter && RotorDB.SZ.MaxDiameter >= RotorDiameter)
                            DriveInfo = RotorDB.SZ;
                        break;
                    case DriveType.SP:
                        foreach (var drive in RotorDB.SP)
                        {
                            if (drive.MinDiameter <= RotorDiameter && drive.MaxDiameter >= RotorDiameter)
                            {
                                DriveInfo = drive;
                                break;
                            }
                        }
                        break;
                    case DriveType.SPT:
                        foreach (var drive in RotorDB.SPT)
                        {
                            if (drive.MinDiameter <= RotorDiameter && drive.MaxDiameter >= RotorDiameter)
                            {
                                DriveInfo = drive;
                                break;
                            }
                        }
                        break;
                }
                // No drive in range leaves DriveInfo at its default; error code 20 is set and
                // Calculate is skipped.
                if (EqualityComparer<DriveInfo>.Default.Equals(DriveInfo, default(DriveInfo)))
                {
                    RotorOutputData.ErrorCode = 20;
                    return;
                }
            }

            // The matched model's geometry and material are copied to the outputs only after both
            // lookups have succeeded.
            RotorOutputData.RotatingSpeed = RD.RotatingSpeed;
            RotorOutputData.WaveHeight = RD.WaveHeight;
            RotorOutputData.WaveLength = RD.WaveLength;
            RotorOutputData.InternalLength = RD.RotorWheel.InternalLength;
            RotorOutputData.Thickness = RD.Thickness;
            RotorOutputData.BasicMaterial = RD.BasicMaterial;
            PricePassword = pricePassword;
            Season = SupplyOutdoorData.Temperature > ExhaustIndoorData.Temperature ? Season.Summer : Season.Winter;
            // Calculate runs last because it reads RD, DriveInfo, Season, PricePassword and the
            // casing defaults set above.
            Calculate();
        }

        /// <summary>
        /// Later steps read fields written by earlier ones, so the order matters. It runs velocity,
        /// pressure drop, efficiencies, leakage, mass flows and outlet temperatures first, then
        /// humidity, and finally the properties and capacities that depend on those outlet states.
        /// </summary>
        private void Calculate()
        {
            // Active wheel diameter in mm: the nominal size minus 4, 6 or 10 mm depending on the
            // size band.
            double zoneDiameter;
            if (RotorDiameter < 800)
                zoneDiameter = RotorDiameter - 4;
            else if (RotorDiameter < 2200)
                zoneDiameter = RotorDiameter - 6;
            else
                zoneDiameter = RotorDiameter - 10;

            // Half of the annulus between the active diameter and a hub of 0.05–0.23 m chosen by
            // size band. For a 1000 mm wheel the active diameter is 994 mm and the hub is 0.09 m,
            // so the area is π/8 × (0.994² − 0.09²) ≈ 0.385 m².
            double zoneArea; //Effective flow area in square meters
            if (RotorDiameter < 600)
                zoneArea = (Math.PI / 8) * ((Math.Pow((zoneDiameter / 1000.0), 2)) - Math.Pow(0.05, 2));
            else if (RotorDiameter < 1200)
                zoneArea = (Math.PI / 8) * ((Math.Pow((zoneDiameter / 1000.0), 2)) - Math.Pow(0.09, 2));
            else if (RotorDiameter < 1700)
                zoneArea = (Math.PI / 8) * ((Math.Pow((zoneDiameter / 1000.0), 2)) - Math.Pow(0.17, 2));
            else
                zoneArea = (Math.PI / 8) * ((Math.Pow((zoneDiameter / 1000.0), 2)) - Math.Pow(0.23, 2));

            // Zonal air velocity             
            SupplyOutputData.Velocity = SupplyIndoorData.VolumeFlowrateStandard / (3600.0 * zoneArea);
            // Dividing the m³/h flow by 3600 gives m³/s, so the velocity comes out in m/s: 5000
            // m³/h through 0.385 m² is about 3.6 m/s. Each stream uses its own flow over the same
            // area.
            ExhaustOutputData.Velocity = ExhaustIndoorData.VolumeFlowrateStandard / (3600.0 * zoneArea);

            //Pressure drop in the zone (Pa)
            SupplyOutputData.PressureDrop = RD.PD[0] * Math.Pow(SupplyOutputData.Velocity, 2) + RD.PD[1] * SupplyOutputData.Velocity + RD.PD[2];
            // Pressure drop is a quadratic in face velocity using the PD coefficients, with the
            // same curve for both sides.
            ExhaustOutputData.PressureDrop = RD.PD[0] * Math.Pow(ExhaustOutputData.Velocity, 2) + RD.PD[1] * ExhaustOutputData.Velocity + RD.PD[2];
           
            //Temperature efficiency      
            double tempEffSupply;
            // Efficiency in percent is a quartic in velocity plus two constant terms and
            // TempEffCorrection. The summer coefficients are used only in Summer and only when the
            // model defines them; otherwise TEMP_EFF is used.
            double tempEffExtract;
            if (RD.TEMP_EFF_SUMMER != null && Season == Season.Summer)
            {
                tempEffSupply = RD.TEMP_EFF_SUMMER[0] * Math.Pow(SupplyOutputData.Velocity, 4) + RD.TEMP_EFF_SUMMER[1] * Math.Pow(SupplyOutputData.Velocity, 3) + RD.TEMP_EFF_SUMMER[2] * Math.Pow(SupplyOutputData.Velocity, 2) + RD.TEMP_EFF_SUMMER[3] * SupplyOutputData.Velocity + RD.TEMP_EFF_SUMMER[4] + RD.TEMP_EFF_SUMMER[5] + TempEffCorrection;
                tempEffExtract = RD.TEMP_EFF_SUMMER[0] * Math.Pow(ExhaustOutputData.Velocity, 4) + RD.TEMP_EFF_SUMMER[1] * Math.Pow(ExhaustOutputData.Velocity, 3) + RD.TEMP_EFF_SUMMER[2] * Math.Pow(ExhaustOutputData.Velocity, 2) + RD.TEMP_EFF_SUMMER[3] * ExhaustOutputData.Velocity + RD.TEMP_EFF_SUMMER[4] + RD.TEMP_EFF_SUMMER[5] + TempEffCorrection;
            }
            else 
            {
                tempEffSupply = RD.TEMP_EFF[0] * Math.Pow(SupplyOutputData.Velocity, 4) + RD.TEMP_EFF[1] * Math.Pow(SupplyOutputData.Velocity, 3) + RD.TEMP_EFF[2] * Math.Pow(SupplyOutputData.Velocity, 2) + RD.TEMP_EFF[3] * SupplyOutputData.Velocity + RD.TEMP_EFF[4] + RD.TEMP_EFF[5] + TempEffCorrection;
                tempEffExtract = RD.TEMP_EFF[0] * Math.Pow(ExhaustOutputData.Velocity, 4) + RD.TEMP_EFF[1] * Math.Pow(ExhaustOutputData.Velocity, 3) + RD.TEMP_EFF[2] * Math.Pow(ExhaustOutputData.Velocity, 2) + RD.TEMP_EFF[3] * ExhaustOutputData.Velocity + RD.TEMP_EFF[4] + RD.TEMP_EFF[5] + TempEffCorrection;
            }

            // Flow ratio of the smaller flow to the larger, so it is at most 1: flows of 4000 and
            // 5000 m³/h give 0.8.
            double v = Math.Min(SupplyIndoorData.VolumeFlowrateStandard, ExhaustIndoorData.VolumeFlowrateStandard) / Math.Max(SupplyIndoorData.VolumeFlowrateStandard, ExhaustIndoorData.VolumeFlowrateStandard);

            // Equal flows get no correction. The side with the smaller flow uses
            // TEMP_EFF_CORRECTION1 and the larger side uses TEMP_EFF_CORRECTION2. With supply 4000
            // and extract 5000 m³/h, supply takes CORRECTION1 and extract takes CORRECTION2, both
            // evaluated at v = 0.8.
            double supplyEffCorrection;
            if (v == 1)
                supplyEffCorrection = 0;
            else if (SupplyIndoorData.VolumeFlowrateStandard < ExhaustIndoorData.VolumeFlowrateStandard)
                supplyEffCorrection = RD.TEMP_EFF_CORRECTION1[0] * Math.Pow(v, 2) + RD.TEMP_EFF_CORRECTION1[1] * v + RD.TEMP_EFF_CORRECTION1[2];
            else
                supplyEffCorrection = RD.TEMP_EFF_CORRECTION2[0] * Math.Pow(v, 2) + RD.TEMP_EFF_CORRECTION2[1] * v + RD.TEMP_EFF_CORRECTION2[2];

            double extractEffCorrection;
            if (v == 1)
                extractEffCorrection = 0;
            else if (ExhaustIndoorData.VolumeFlowrateStandard < SupplyIndoorData.VolumeFlowrateStandard)
                extractEffCorrection = RD.TEMP_EFF_CORRECTION1[0] * Math.Pow(v, 2) + RD.TEMP_EFF_CORRECTION1[1] * v + RD.TEMP_EFF_CORRECTION1[2];
            else
                extractEffCorrection = RD.TEMP_EFF_CORRECTION2[0] * Math.Pow(v, 2) + RD.TEMP_EFF_CORRECTION2[1] * v + RD.TEMP_EFF_CORRECTION2[2];

            SupplyOutputData.TemperatureEfficiency = tempEffSupply + supplyEffCorrection;
            ExhaustOutputData.TemperatureEfficiency = tempEffExtract + extractEffCorrection;

            // With no temperature difference between the inlets, both efficiencies are forced to
            // 0, so the outlet temperatures computed below equal the common inlet temperature.
            if (SupplyOutdoorData.Temperature == ExhaustIndoorData.Temperature)
            {
                SupplyOutputData.TemperatureEfficiency = 0;
                ExhaustOutputData.TemperatureEfficiency = 0;
            }

            //Body airtightness coefficient
            double OACFwithoutP = (RD.OACF[0] * Math.Pow(RotorOutputData.Dp2211, 2) + RD.OACF[1] * RotorOutputData.Dp2211 + RD.OACF[2] - 1) * 1000 / RotorDiameter + 1;
            //Body airtightness coefficient with purge
            double OACFwithP = OACFwithoutP + 0.07;
            //Equivalent body airtightness class without purge ("R class")
            double EATRwithoutP = RD.EATR_NOPURGE[0] * Math.Pow(RotorOutputData.Dp2211, 3) + RD.EATR_NOPURGE[1] * Math.Pow(RotorOutputData.Dp2211, 2) + RD.EATR_NOPURGE[2] * RotorOutputData.Dp2211 + RD.EATR_NOPURGE[3];
            //Equivalent body airtightness class with purge ("R class")
            double EATRwithP = RD.EATR_PURGE[0] * Math.Pow(RotorOutputData.Dp2211, 3) + RD.EATR_PURGE[1] * Math.Pow(RotorOutputData.Dp2211, 2) + RD.EATR_PURGE[2] * RotorOutputData.Dp2211 + RD.EATR_PURGE[3];

            // OACF rises above 1 by the polynomial's excess scaled by 1000/RotorDiameter: an
            // excess of 0.1 stays 0.1 on a 1000 mm wheel and becomes 0.05 on a 2000 mm wheel.
            // Purge adds 0.07. Without a housing OACF stays 1 and EATR stays 0; with a housing the
            // purge setting picks the pair. All six values are reported either way.
            double OACF = 1;
            double EATR = 0;

            if (HousingData.HasHousing && HousingData.PurgeType == PurgeType.None)
            {
                OACF = OACFwithoutP;
                EATR = EATRwithoutP;
            }
            else if (HousingData.HasHousing && HousingData.PurgeType != PurgeType.None)
            {
                OACF = OACFwithP;
                EATR = EATRwithP;
            }
            RotorOutputData.OACF = OACF;
            RotorOutputData.EATR = EATR;
            RotorOutputData.OACFwithP = OACFwithP;
            RotorOutputData.EATRwithP = EATRwithP;
            RotorOutputData.OACFwithoutP = OACFwithoutP;
            RotorOutputData.EATRwithoutP = EATRwithoutP;

            //Velocity in rotor body - outdoor
            SupplyOutdoorData.MassFlowrateKgH = SupplyIndoorData.VolumeFlowrateStandard * RotorDB.density_standart * OACF;
            // Intake mass flow is the delivered supply flow times the standard density times OACF,
            // so leakage makes the outdoor intake larger than the delivered supply. The extract
            // side uses its own flow without that factor.
            ExhaustIndoorData.MassFlowrateKgH = ExhaustIndoorData.VolumeFlowrateStandard * RotorDB.density_standart;
            SupplyOutdoorData.VolumeFlowrateStandard = SupplyOutdoorData.MassFlowrateKgH / RotorDB.density_standart;
            // HAPropsSI works in SI units, so temperatures are shifted from °C to kelvin and
            // relative humidity is passed as a fraction.
            SupplyOutdoorData.HumRatio = CoolProp.HAPropsSI("W", "T", 273.15 + SupplyOutdoorData.Temperature, "R", 0.01 * SupplyOutdoorData.RelHumidity, "P", SupplyOutdoorData.AtmPressure);
            SupplyOutdoorData.Enthalpy = CoolProp.HAPropsSI("H", "T", 273.15 + SupplyOutdoorData.Temperature, "R", 0.01 * SupplyOutdoorData.RelHumidity, "P", SupplyOutdoorData.AtmPressure);
            //Velocity in rotor body - indoor
            ExhaustIndoorData.HumRatio = CoolProp.HAPropsSI("W", "T", 273.15 + ExhaustIndoorData.Temperature, "R", 0.01 * ExhaustIndoorData.RelHumidity, "P", ExhaustIndoorData.AtmPressure);
            ExhaustIndoorData.Enthalpy = CoolProp.HAPropsSI("H", "T", 273.15 + ExhaustIndoorData.Temperature, "R", 0.01 * ExhaustIndoorData.RelHumidity, "P", ExhaustIndoorData.AtmPressure);

            //Air state points inside building
            SupplyIndoorData.MassFlowrateKgH = SupplyIndoorData.VolumeFlowrateStandard * RotorDB.density_standart;
            // Discharged exhaust carries the extract flow plus the extra OACF share of the supply:
            // with OACF 1.05 and a supply of 1200 kg/h, 60 kg/h is added.
            ExhaustOutdoorData.MassFlowrateKgH = ExhaustIndoorData.MassFlowrateKgH + (OACF - 1) * SupplyIndoorData.MassFlowrateKgH;
            ExhaustOutdoorData.VolumeFlowrateStandard = ExhaustOutdoorData.MassFlowrateKgH / RotorDB.density_standart;
            // Each outlet temperature moves toward the other stream's inlet by its efficiency in
            // percent. With outdoor at −10 °C, extract at 22 °C and 80 %, the supply leaves at
            // 15.6 °C; the exhaust side mirrors this with its own efficiency.
            SupplyIndoorData.Temperature = SupplyOutdoorData.Temperature + (ExhaustIndoorData.Temperature - SupplyOutdoorData.Temperature) * (SupplyOutputData.TemperatureEfficiency) * 0.01;
            ExhaustOutdoorData.Temperature = ExhaustIndoorData.Temperature + (SupplyOutdoorData.Temperature - ExhaustIndoorData.Temperature) * ExhaustOutputData.TemperatureEfficiency * 0.01;

            //Humidity efficiency
            var supplyBasicHumEff = RD.HUM_EFF[0] * Math.Pow(1000 * (ExhaustIndoorData.HumRatio - SupplyOutdoorData.HumRatio), 3) + RD.HUM_EFF[1] * Math.Pow(1000 * (ExhaustIndoorData.HumRatio - SupplyOutdoorData.HumRatio), 2) + RD.HUM_EFF[2] * 1000 * (ExhaustIndoorData.HumRatio - SupplyOutdoorData.HumRatio) + RD.HUM_EFF[3] + RD.HUM_EFF[4];
            // Base humidity efficiency is a cubic in the humidity-ratio difference in g/kg (hence
            // ×1000) plus two constants, clipped at 0. Both sides evaluate the same expression.
            supplyBasicHumEff = Math.Max(supplyBasicHumEff, 0);
            var extractBasicHumEff = Math.Max(RD.HUM_EFF[0] * Math.Pow(1000 * (ExhaustIndoorData.HumRatio - SupplyOutdoorData.HumRatio), 3) + RD.HUM_EFF[1] * Math.Pow(1000 * (ExhaustIndoorData.HumRatio - SupplyOutdoorData.HumRatio), 2) + RD.HUM_EFF[2] * 1000 * (ExhaustIndoorData.HumRatio - SupplyOutdoorData.HumRatio) + RD.HUM_EFF[3] + RD.HUM_EFF[4], 0);
            
            //HumidityEffCorrection - balance/difference correction
            var supplyHumidityEffCorrection = supplyBasicHumEff + supplyEffCorrection;
            // Humidity efficiency then takes the same flow-balance correction as temperature, plus
            // a velocity quadratic from HUM_EFF_CORRECTION_SPEED, and is clamped to 0–95 %.
            var extractHumidityEffCorrection = extractBasicHumEff + extractEffCorrection;
            //HumidityEffCorrection - rotor speed correction
            var supplyHumidityEffRotorCorrection = RD.HUM_EFF_CORRECTION_SPEED[0] * Math.Pow(SupplyOutputData.Velocity, 2) + RD.HUM_EFF_CORRECTION_SPEED[1] * SupplyOutputData.Velocity + RD.HUM_EFF_CORRECTION_SPEED[2];
            var extractHumidityEffRotorCorrection = RD.HUM_EFF_CORRECTION_SPEED[0] * Math.Pow(ExhaustOutputData.Velocity, 2) + RD.HUM_EFF_CORRECTION_SPEED[1] * ExhaustOutputData.Velocity + RD.HUM_EFF_CORRECTION_SPEED[2];

            SupplyOutputData.HumidityEfficiency = Math.Max(supplyHumidityEffCorrection + supplyHumidityEffRotorCorrection, 0);
            ExhaustOutputData.HumidityEfficiency = Math.Max(extractHumidityEffCorrection + extractHumidityEffRotorCorrection, 0);

            SupplyOutputData.HumidityEfficiency = Math.Min(SupplyOutputData.HumidityEfficiency, 95);
            ExhaustOutputData.HumidityEfficiency = Math.Min(ExhaustOutputData.HumidityEfficiency, 95);

            // Regenerative wheels with warmer outdoor air get no humidity transfer on either side.
            if (SupplyOutdoorData.Temperature > ExhaustIndoorData.Temperature && RotorWheel.FoilType == FoilType.Regenerative)
            {
                SupplyOutputData.HumidityEfficiency = 0;
                ExhaustOutputData.HumidityEfficiency = 0;
            }

            //Air state point indoor
            SupplyIndoorData.HumRatio = Math.Min(SupplyOutdoorData.HumRatio + (ExhaustIndoorData.HumRatio - SupplyOutdoorData.HumRatio) * Math.Abs(SupplyOutputData.HumidityEfficiency) * 0.01, CoolProp.HAPropsSI("W", "T", 273.15 + SupplyIndoorData.Temperature, "R", 0.95, "P", SupplyIndoorData.AtmPressure));
            ExhaustOutdoorData.HumRatio = Math.Min(ExhaustIndoorData.HumRatio - (ExhaustIndoorData.HumRatio - SupplyOutdoorData.HumRatio) * Math.Abs(ExhaustOutputData.HumidityEfficiency) * 0.01, CoolProp.HAPropsSI("W", "T", 273.15 + ExhaustOutdoorData.Temperature, "R", 0.95, "P", ExhaustOutdoorData.AtmPressure));

            // CoolProp returns relative humidity as a fraction, so it is scaled to percent.
            SupplyIndoorData.RelHumidity = CoolProp.HAPropsSI("R", "T", 273.15 + SupplyIndoorData.Temperature, "W", SupplyIndoorData.HumRatio, "P", SupplyIndoorData.AtmPressure) * 100;
            ExhaustOutdoorData.RelHumidity = CoolProp.HAPropsSI("R", "T", 273.15 + ExhaustOutdoorData.Temperature, "W", ExhaustOutdoorData.HumRatio, "P", ExhaustOutdoorData.AtmPressure) * 100;
            // Mass flow is converted from kg/h to kg/s, so capacities come out in W.
            // TotalAirCapacity takes humidity ratios before temperatures, while
            // SensibleAirCapacity takes temperatures first. Latent capacity is the remainder of
            // total minus sensible.
            SupplyOutputData.TotalCapacity = TotalAirCapacity(SupplyIndoorData.MassFlowrateKgH / 3600.0, SupplyOutdoorData.HumRatio, SupplyIndoorData.HumRatio, SupplyOutdoorData.Temperature, SupplyIndoorData.Temperature, SupplyIndoorData.AtmPressure);
            SupplyOutputData.SensibleCapacity = SensibleAirCapacity(SupplyIndoorData.MassFlowrateKgH / 3600.0, SupplyOutdoorData.Temperature, SupplyIndoorData.Temperature, SupplyOutdoorData.HumRatio, SupplyIndoorData.HumRatio, SupplyIndoorData.AtmPressure);
            SupplyOutputData.LatentCapacity = SupplyOutputData.TotalCapacity - SupplyOutputData.SensibleCapacity;

            // Moisture recovery is a change in humidity ratio in kg/kg; multiplied by the hourly
            // mass flow it gives water in kg/h. It is positive on the supply side when air gains
            // moisture and negative on the exhaust side when air loses it.
            SupplyOutputData.MoistureRecovery = SupplyIndoorData.HumRatio - SupplyOutdoorData.HumRatio;
            ExhaustOutputData.MoistureRecovery = ExhaustOutdoorData.HumRatio - ExhaustIndoorData.HumRatio;
            
            SupplyOutputData.Condensation = SupplyOutputData.MoistureRecovery * SupplyIndoorData.MassFlowrateKgH;
            ExhaustOutputData.Condensation = ExhaustOutputData.MoistureRecovery * ExhaustIndoorData.MassFlowrateKgH;

            // Vha is the volume per kg of humid air, so its inverse is a density; the actual
            // volumetric flows below divide mass flow by these densities.
            SupplyIndoorData.Density = 1 / CoolProp.HAPropsSI("Vha", "T", 273.15 + SupplyIndoorData.Temperature, "W", SupplyIndoorData.HumRatio, "P", SupplyIndoorData.AtmPressure);
            SupplyIndoorData.Enthalpy = CoolProp.HAPropsSI("H", "T", 273.15 + SupplyIndoorData.Temperature, "W", SupplyIndoorData.HumRatio, "P", SupplyIndoorData.AtmPressure);
            SupplyOutdoorData.Density = 1 / CoolProp.HAPropsSI("Vha", "T", 273.15 + SupplyOutdoorData.Temperature, "W", SupplyOutdoorData.HumRatio, "P", SupplyOutdoorData.AtmPressure);

            ExhaustIndoorData.Density = 1 / CoolProp.HAPropsSI("Vha", "T", 273.15 + ExhaustIndoorData.Temperature, "W", ExhaustIndoorData.HumRatio, "P", ExhaustIndoorData.AtmPressure);
            ExhaustOutdoorData.Density = 1 / CoolProp.HAPropsSI("Vha", "T", 273.15 + ExhaustOutdoorData.Temperature, "W", ExhaustOutdoorData.HumRatio, "P", ExhaustOutdoorData.AtmPressure);
            ExhaustOutdoorData.Enthalpy = CoolProp.HAPropsSI("H", "T", 273.15 + ExhaustOutdoorData.Temperature, "W", ExhaustOutdoorData.HumRatio, "P", ExhaustOutdoorData.AtmPressure);

            SupplyIndoorData.VolumeFlowrateActual = SupplyIndoorData.MassFlowrateKgH / SupplyIndoorData.Density;
            SupplyOutdoorData.VolumeFlowrateActual = SupplyOutdoorData.MassFlowrateKgH / SupplyOutdoorData.Density;
            ExhaustIndoorData.VolumeFlowrateActual = ExhaustIndoorData.MassFlowrateKgH / ExhaustIndoorData.Density;
            ExhaustOutdoorData.VolumeFlowrateActual = ExhaustOutdoorData.MassFlowrateKgH / ExhaustOutdoorData.Density;

            // Enthalpy efficiency is the outlet enthalpy change as a percentage of the enthalpy
            // difference between the two inlets.
            SupplyOutputData.EnthalpyEfficiency = 100 * (SupplyIndoorData.Enthalpy - SupplyOutdoorData.Enthalpy) / (ExhaustIndoorData.Enthalpy - SupplyOutdoorData.Enthalpy);
            ExhaustOutputData.EnthalpyEfficiency = 100 * (ExhaustOutdoorData.Enthalpy - ExhaustIndoorData.Enthalpy) / (SupplyOutdoorData.Enthalpy - ExhaustIndoorData.Enthalpy);

            // Both enthalpy efficiencies are set to 0 when the two outlet enthalpies are exactly
            // equal.
            if (ExhaustOutdoorData.Enthalpy == SupplyIndoorData.Enthalpy)
            {
                SupplyOutputData.EnthalpyEfficiency = 0;
                ExhaustOutputData.EnthalpyEfficiency = 0;
            }
            // Other output data
            RotorOutputData.Nomenclature = GetNomenclature();
            RotorOutputData.Mass = GetMass();
            RotorOutputData.Price = GetPrice();

            #region EN 13053:2006

            // EN 13053:2006; 5.2.2.2. Requirements for the method B, which compares internal and external leakages.; pp. 25-26
            // condensation zones

                var extractHumRatio = 0.010070132516343346;
                // These fixed humidity ratios, not the design air states, set the humidity
                // difference used for the rating; Regenerative wheels use their own extract value.
                var extractHumRatioRegenerative = 0.004440979841172444;
                var outdoorHumRatio = 0.003894585480567221;


                // EN 13053:2006; C.2.3.;p.113
                var deltaHumidityMinFlow = (RotorWheel.FoilType == FoilType.Regenerative ? extractHumRatioRegenerative : extractHumRatio) - outdoorHumRatio;
                // Supply temperature efficiency scaled by (1 + supply/extract flow)/2. The factor
                // is 1 for balanced flows and 0.9 for supply 4000 and extract 5000 m³/h.
                var tempEffEx = SupplyOutputData.TemperatureEfficiency * (1 + SupplyIndoorData.VolumeFlowrateStandard / ExhaustIndoorData.VolumeFlowrateStandard) * 0.5;

                // The supply-side pressure drop is counted twice.
                var pressureDrop = SupplyOutputData.PressureDrop * 2;

                // Flow is converted to m³/s, so the air-power term is in W when the drop is in Pa;
                // DriveInfo.Power is then added.
                var powerAppliedFanSupply = SupplyIndoorData.VolumeFlowrateStandard / 3600 * pressureDrop / 0.6 + DriveInfo.Power;

                // Unlike the design calculation, here the velocity correction sits inside the
                // absolute value, and neither the flow-balance correction nor the 95 % cap
                // applies.
                var basicHumidityEfficiency = Math.Abs(RD.HUM_EFF[0] * Math.Pow(1000 * Math.Abs(deltaHumidityMinFlow), 3) +
                                                      RD.HUM_EFF[1] * Math.Pow(1000 * Math.Abs(deltaHumidityMinFlow), 2) +
                                                      RD.HUM_EFF[2] * 1000 * Math.Abs(deltaHumidityMinFlow) +
                                                      RD.HUM_EFF[3] + RD.HUM_EFF[4] + supplyHumidityEffRotorCorrection);

                // Leaving temperature is 5 + 0.2 × efficiency, so 75 % gives 20 °C; the leaving
                // humidity is capped at saturation (R = 1) at that temperature.
                var leavingHumidityRatio = Math.Min((outdoorHumRatio + deltaHumidityMinFlow * Math.Abs(basicHumidityEfficiency) * 0.01),
                                                    CoolProp.HAPropsSI("W", "T", 273.15 + (0.2 * tempEffEx + 5), "R", 1, "P", SupplyIndoorData.AtmPressure));

                // Sensible gain from 5 °C to that leaving temperature, using the fixed outdoor
                // humidity ratio at the inlet.
                var sensibleCapacityCondensation = SensibleAirCapacity(SupplyIndoorData.MassFlowrateKgH / 3600.0, 5, 0.2 * tempEffEx + 5, outdoorHumRatio, leavingHumidityRatio, SupplyIndoorData.AtmPressure);

                // ResTs lowers the efficiency by the ratio of applied power to recovered heat:
                // with 75 % and ResE = 25, ResTs = 75 × (1 − 0.04) = 72, which falls in H2.
                var ResE = sensibleCapacityCondensation / powerAppliedFanSupply;
                var ResTs = tempEffEx * (1 - 1 / ResE);

                RotorOutputData.EN13053Efficiency = ResTs;

                // Thresholds are checked from the top down, and anything below 60 becomes H6.
                if (RotorOutputData.EN13053Efficiency >= 74)
                {
                    RotorOutputData.EN13053EfficiencyClass = "H1";
                }
                else if (RotorOutputData.EN13053Efficiency >= 70)
                {
                    RotorOutputData.EN13053EfficiencyClass = "H2";

                }
                else if (RotorOutputData.EN13053Efficiency >= 65)
                {
                    RotorOutputData.EN13053EfficiencyClass = "H3";

                }
                else if (RotorOutputData.EN13053Efficiency >= 60)
                {
                    RotorOutputData.EN13053EfficiencyClass = "H4";

                }
                else
                {
                    RotorOutputData.EN13053EfficiencyClass = "H6";
                }

            #endregion

            }

        /// <summary>
        /// Sums wheel, casing, drive and element masses in the units of the RotorDB tables. The
        /// wheel term multiplies FoilAreaDensity by the full annulus of the nominal diameter (π/4),
        /// not by the half active area used in Calculate. Casing mass is added only when there is a
        /// housing.
        /// </summary>
        internal double GetMass()
        {
            double hMass = 0;
            double zoneArea; //Effective flow area in square meters
            if (RotorDiameter < 600)
                zoneArea = (Math.PI / 4) * ((Math.Pow((0.001 * RotorDiameter), 2)) - Math.Pow(0.05, 2));
            else if (RotorDiameter < 1200)
                zoneArea = (Math.PI / 4) * ((Math.Pow((0.001 * RotorDiameter), 2)) - Math.Pow(0.09, 2));
            else if (RotorDiameter < 1700)
                zoneArea = (Math.PI / 4) * ((Math.Pow((0.001 * RotorDiameter), 2)) - Math.Pow(0.17, 2));
            else
                zoneArea = (Math.PI / 4) * ((Math.Pow((0.001 * RotorDiameter), 2)) - Math.Pow(0.23, 2));
            double wheelMass = zoneArea * RD.FoilAreaDensity;

            double zoneDiameter;
            if (RotorDiameter < 800)
                zoneDiameter = RotorDiameter - 4;
            else if (RotorDiameter < 2200)
                zoneDiameter = RotorDiameter - 6;
            else
                zoneDiameter = RotorDiameter - 10;


            // Casing area is the casing face minus the active wheel opening, converted from mm² to
            // m², times 2 and 1.1. A 1100 × 1100 casing with a 994 mm opening gives (1 210 000 −
            // 776 000) × 1e-6 × 2.2 ≈ 0.95 m². That is below 3.32, so the korpusoMazoSvoris
            // quadratic applies.
            if (HousingData.HasHousing)
            {
                double caseArea = 0.000001 * (HousingData.CasingHeight * HousingData.CasingWidth - (Math.PI * zoneDiameter * zoneDiameter / 4)) * 2 * 1.1;
                if (caseArea < 3.32)
                    hMass = RotorDB.korpusoMazoSvoris[0] * caseArea * caseArea + RotorDB.korpusoMazoSvoris[1] * caseArea + RotorDB.korpusoMazoSvoris[2];
                else
                    hMass = RotorDB.korpusoDidelioSvoris[0] * caseArea * caseArea + RotorDB.korpusoDidelioSvoris[1] * caseArea + RotorDB.korpusoDidelioSvoris[2];
            }

            // DriveInfo.Mass is added whether or not there is a housing.
            double driveMass = DriveInfo.Mass;
            double elementMass = RotorDB.elementuSvoris[0] * RotorDiameter * RotorDiameter + RotorDB.elementuSvoris[1] * RotorDiameter + RotorDB.elementuSvoris[2];
            return wheelMass + hMass + driveMass + elementMass;
        }

        /// <summary>
        /// Unknown codes price at 0. The coefficient is scaled in a local copy, so the caller's
        /// password is left as it was.
        /// </summary>
        internal double GetPrice()
        {
            double priceCoefficient;
            switch (PricePassword.PriceCode)
            {
                case "PRICE_CODE_1":
                case "PRICE_CODE_2":
                    priceCoefficient = PricePassword.PriceCoefficient;
                    break;
                case "PRICE_CODE_3":
                        priceCoefficient = PricePassword.PriceCoefficient * 3;
                    break;
                default:
                    return 0;
            }
            double cost = 0;
            int index;

            // Price tables step every 100 mm from 400 mm: index = (D − 400)/100, with anything
            // below 400 treated as 400. A whole-hundred diameter reads a single entry, so 1200 mm
            // reads index 8.
            double temp = RotorDiameter % 100;
            if (temp < 0.00001) //To check if value is not equal to 0
            {
                index = (int)(0.01 * ((int)Math.Max(400, RotorDiameter) - 400));
                cost += RD.WheelPrice[index];
                cost += RotorDB.Dirzas_price[index];
                if (HousingData.HasHousing)
                {
                    int size = HousingData.CasingWidth * HousingData.CasingHeight;
                    cost += RotorDB.Casing_price[0] * Math.Pow(size, 3) + RotorDB.Casing_price[1] * Math.Pow(size, 2) + RotorDB.Casing_price[2] * size + RotorDB.Casing_price[3];
                    switch (DriveInfo.DriveType)
                    {
                        case DriveType.ST:
                            cost += RotorDB.ST_price[index];
                            break;
                        case DriveType.VM:
                            cost += RotorDB.VM_price[index];
                            break;
                        case DriveType.MM:
                            cost += RotorDB.MM_price[index];
                            break;
                        case DriveType.SZ:
                            cost += RotorDB.SZ_price[index];
                            break;
                        case DriveType.SP:
                            cost += RotorDB.SP_price[index];
                            break;
                        case DriveType.SPT:
                            cost += RotorDB.SPT_price[index];
                            break;
                    }
                    if (HousingData.PurgeType != PurgeType.None)
                        cost += RotorDB.Purge_price[index];
                }
            }
            else
            {
                // Between steps, each table is interpolated linearly using the remainder: 1250 mm
                // gives index 8 and 0.5 × entry 8 + 0.5 × entry 9 for the wheel, Dirzas_price,
                // drive and purge. Casing cost is a cubic in width × height in mm² and is not
                // interpolated.
                index = (int)(0.01 * ((int)Math.Max(400, 100 * Math.Floor(0.01 * RotorDiameter)) - 400));
                cost += (1 - 0.01 * temp) * RD.WheelPrice[index] + 0.01 * temp * RD.WheelPrice[index + 1];
                cost += (1 - 0.01 * temp) * RotorDB.Dirzas_price[index] + 0.01 * temp * RotorDB.Dirzas_price[index + 1];
                if (HousingData.HasHousing)
                {
                    int size = HousingData.CasingWidth * HousingData.CasingHeight;
                    cost += RotorDB.Casing_price[0] * Math.Pow(size, 3) + RotorDB.Casing_price[1] * Math.Pow(size, 2) + RotorDB.Casing_price[2] * size + RotorDB.Casing_price[3];
                    switch (DriveInfo.DriveType)
                    {
                        case DriveType.ST:
                            cost += (1 - 0.01 * temp) * RotorDB.ST_price[index] + 0.01 * temp * RotorDB.ST_price[index + 1];
                            break;
                        case DriveType.VM:
                            cost += (1 - 0.01 * temp) * RotorDB.VM_price[index] + 0.01 * temp * RotorDB.VM_price[index + 1];
                            break;
                        case DriveType.MM:
                            cost += (1 - 0.01 * temp) * RotorDB.MM_price[index] + 0.01 * temp * RotorDB.MM_price[index + 1];
                            break;
                        case DriveType.SZ:
                            cost += (1 - 0.01 * temp) * RotorDB.SZ_price[index] + 0.01 * temp * RotorDB.SZ_price[index + 1];
                            break;
                        case DriveType.SP:
                            cost += (1 - 0.01 * temp) * RotorDB.SP_price[index] + 0.01 * temp * RotorDB.SP_price[index + 1];
                            break;
                        case DriveType.SPT:
                            cost += (1 - 0.01 * temp) * RotorDB.SPT_price[index] + 0.01 * temp * RotorDB.SPT_price[index + 1];
                            break;
                    }
                    if (HousingData.PurgeType != PurgeType.None)
                        cost += (1 - 0.01 * temp) * RotorDB.Purge_price[index] + 0.01 * temp * RotorDB.Purge_price[index + 1];
                }
            }
            // The sum of the wheel, Dirzas_price, casing, drive and purge parts is scaled once by
            // the coefficient chosen at the top.
            return cost * priceCoefficient;
        }

        /// <summary>
        /// Builds a designation from fixed prefixes and the wheel and housing settings; a 1000 mm
        /// wheel without a housing gives RR-&lt;foil&gt;-1000-&lt;wave&gt;-O-N. With a housing it
        /// adds S(width x height x depth)-, PN or P2 for purge, an orientation letter, a position
        /// digit and the drive type.
        /// </summary>
        internal string GetNomenclature()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("RR").Append("-");
            sb.Append(RotorWheel.FoilType.ToString()).Append("-");
            // A double prints in the current culture's format, and whole diameters print without
            // decimals.
            sb.Append(RotorDiameter.ToString()).Append("-");
            sb.Append(RotorWheel.WaveType.ToString()).Append("-");
            sb.Append("O").Append("-");
            if (!HousingData.HasHousing)
            {
                sb.Append("N");
                return sb.ToString();
            }
            sb.Append("S(");
            sb.Append(HousingData.CasingWidth.ToString()).Append("x");
            sb.Append(HousingData.CasingHeight.ToString()).Append("x");
            sb.Append(HousingData.CasingDepth.ToString()).Append(")-");

            if (HousingData.PurgeType == PurgeType.None)
                sb.Append("PN").Append("-");
            else
                sb.Append("P2").Append("-");

            // Letters A–D are horizontal and E–H vertical housings, each in the order right front,
            // left front, right opposite, left opposite. No purge gets the same letter as right
            // front, and any other combination appends no letter.
            if ((HousingData.HousingType == HousingType.Horisontal && (HousingData.PurgeType == PurgeType.RightFront || HousingData.PurgeType == PurgeType.None)))
                sb.Append("A");
            else if (HousingData.HousingType == HousingType.Horisontal && HousingData.PurgeType == PurgeType.LeftFront)
                sb.Append("B");
            else if (HousingData.HousingType == HousingType.Horisontal && HousingData.PurgeType == PurgeType.RightOpposite)
                sb.Append("C");
            else if (HousingData.HousingType == HousingType.Horisontal && HousingData.PurgeType == PurgeType.LeftOpposite)
                sb.Append("D");
            else if (HousingData.HousingType == HousingType.Vertical && (HousingData.PurgeType == PurgeType.RightFront || HousingData.PurgeType == PurgeType.None))
                sb.Append("E");
            else if (HousingData.HousingType == HousingType.Vertical && HousingData.PurgeType == PurgeType.LeftFront)
                sb.Append("F");
            else if (HousingData.HousingType == HousingType.Vertical && HousingData.PurgeType == PurgeType.RightOpposite)
                sb.Append("G");
            else if (HousingData.HousingType == HousingType.Vertical && HousingData.PurgeType == PurgeType.LeftOpposite)
                sb.Append("H");


            // TopRight appends 1- and TopLeft 2-; any other position adds nothing, so the drive
            // type follows the letter directly.
            if (HousingData.DrivePosition == DrivePosition.TopRight)
                sb.Append("1").Append("-");
            else if (HousingData.DrivePosition == DrivePosition.TopLeft)
                sb.Append("2").Append("-");
            sb.Append(HousingData.DriveType.ToString());
            return sb.ToString();
        }

        /// <summary>
        /// Sensible heat flow is mass flow times the mean of the inlet and outlet cp from CoolProp
        /// times the temperature change; with kg/s and cp in J/(kg·K) the result is in W.
        /// </summary>
        public static double SensibleAirCapacity(double massFlowRate, double t1, double t2, double x1, double x2, double atmPressure)
        {
            return massFlowRate * 0.5 * (GetSpecAirHeatCapacityFromHumRatio(t1, x1, atmPressure) + GetSpecAirHeatCapacityFromHumRatio(t2, x2, atmPressure)) * (t2 - t1);
        }

        /// <summary>
        /// Temperature in °C is shifted to kelvin before the CoolProp call, as in every other
        /// property helper here.
        /// </summary>
        internal static double GetSpecAirHeatCapacityFromHumRatio(double tDry, double humRatio, double atmPressure)
        {
            return CoolProp.HAPropsSI("cp", "T", 273.15 + tDry, "W", humRatio, "P", atmPressure);
        }
        /// <summary>
        /// Total heat flow is mass flow times the difference in dry-air-based enthalpy between
        /// outlet and inlet. The humidity ratios come before the temperatures in the argument list.
        /// </summary>
        internal static double TotalAirCapacity(double massFlowRate, double x1, double x2, double t1, double t2, double atmPressure)
        {
            return massFlowRate * (GetEnthalpyFromHumRatio(t2, x2, atmPressure) - GetEnthalpyFromHumRatio(t1, x1, atmPressure));
        }
        internal static double GetEnthalpyFromHumRatio(double tDry, double humRatio, double atmPressure)
        {
            return CoolProp.HAPropsSI("Hda", "T", 273.15 + tDry, "W", humRatio, "P", atmPressure);
        }
    }
}
