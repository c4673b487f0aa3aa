/*
 * Builds the two read-only result attributes of the Frequency Range measurement, low frequency and
 * high frequency, both in hertz. Each is keyed by BTSignal and BTResult at index 0 and shares one
 * MeasurementResultStateChecker bound to the measurement enabled tag. Measurement.CreateResults
 * returns this list as the measurement's results.
 */
namespace NationalInstruments.InstrumentFramework.RFmx.BT.FrequencyRange.Internal
{
    using System;
    using System.Collections.Generic;

    using NationalInstruments.InstrumentFramework.RFmx.RFmxBT;
    using NationalInstruments.InstrumentFramework.RFmx.RFSigAn;
    using NationalInstruments.InstrumentFramework.RFSigAn;

    internal sealed class MeasurementResults
    {
        public static IEnumerable<IDriverAttribute> CreateMeasurementResults()
        {
            // One checker serves both results, and it is tied to the enabled tag defined at the
            // bottom of the class.
            var measurementEnabledStateChecker = new MeasurementResultStateChecker(MeasurementEnabledTag);
            var measurementResults = new List<IDriverAttribute>();

            // Defaults to NaN. The range checker allows any double, including both infinities, so
            // no fetched value is rejected by range.
            measurementResults.Add(AttributeFactory.CreateDoubleAttribute(
                AttributeAccess.ReadOnly,
                UpdateBehavior.ConfigurationIfAutoCommitElseCommit,
                11546633,
                new Dictionary<string, int>
            {
                { "BTSignal", 0 },
                { "BTResult", 0 }
            },
                isSessionLevelAttribute: true,
                noValueChanged: true,
                globalName: "Low Frequency",
                tag: BTScalarProperties.FrequencyRangeLowFrequency.ToString(),
                folder: MeasurementFolder,
                stateChecker: measurementEnabledStateChecker,
                defaultValue: Double.NaN,
                unitsChecker: new DefaultMetricUnitsChecker(Units.Hertz),
                rangeChecker: new DefaultDoubleRangeChecker(Double.NegativeInfinity, Double.PositiveInfinity),
                formatter: new FrequencyFormatter(),
                noValueComparisons: true));

            // Uses the same settings as the low frequency result and differs only in identifier,
            // name and tag.
            measurementResults.Add(AttributeFactory.CreateDoubleAttribute(
                AttributeAccess.ReadOnly,
                UpdateBehavior.ConfigurationIfAutoCommitElseCommit,
                11546632,
                new Dictionary<string, int>
            {
                { "BTSignal", 0 },
                { "BTResult", 0 }
            },
                isSessionLevelAttribute: true,
                noValueChanged: true,
                globalName: "High Frequency",
                tag: BTScalarProperties.FrequencyRangeHighFrequency.ToString(),
                folder: MeasurementFolder,
                stateChecker: measurementEnabledStateChecker,
                defaultValue: Double.NaN,
                unitsChecker: new DefaultMetricUnitsChecker(Units.Hertz),
                rangeChecker: new DefaultDoubleRangeChecker(Double.NegativeInfinity, Double.PositiveInfinity),
                formatter: new FrequencyFormatter(),
                noValueComparisons: true));

            return measurementResults;
        }

        /// <summary>
        /// Same folder string as in MeasurementAttributes, but written out again here rather than
        /// shared.
        /// </summary>
        private static readonly string MeasurementFolder = "FrequencyRange";

        private static readonly string MeasurementEnabledTag = BTScalarProperties.MeasurementEnabled.ToString();
    }
}
