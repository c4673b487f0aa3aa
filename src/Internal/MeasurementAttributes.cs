/*
 * Builds the five read-write configuration attributes of the Frequency Range measurement: the
 * enabled flag, span, averaging enabled, averaging count and all traces enabled. Each is
 * session-level, keyed by BTSignal index 0, filed under the same folder, and checked by one shared
 * DefaultStateChecker. Measurement.CreateAttributes calls this and finds the enabled attribute by
 * tag. SettingsPanel and MeasurementTraces refer to the other attributes only through their
 * BTScalarProperties tags, so those tags must not change independently.
 */
namespace NationalInstruments.InstrumentFramework.RFmx.BT.FrequencyRange.Internal
{
    using System;
    using System.Collections.Generic;

    using NationalInstruments.InstrumentFramework.RFmx.RFmxBT;
    using NationalInstruments.InstrumentFramework.RFmx.RFSigAn;
    using NationalInstruments.InstrumentFramework.RFSigAn;

    internal static class MeasurementAttributes
    {
        /// <summary>
        /// Folder name shared by all five attributes. MeasurementResults repeats the same string
        /// for its results.
        /// </summary>
        private const string MeasurementFolder = "FrequencyRange";

        public static IEnumerable<IDriverAttribute> CreateMeasurementAttributes()
        {
            // A single checker instance is shared by every attribute in the list.
            var defaultStateChecker = new DefaultStateChecker();
            var measurementAttributes = new List<IDriverAttribute>();

            // The identifier comes from Measurement so the factory and this attribute agree. The
            // second number is the same value given as the identifier of the All Traces Enabled
            // attribute below.
            measurementAttributes.Add(AttributeFactory.CreateMeasurementEnabledAttribute(
                AttributeAccess.ReadWrite,
                UpdateBehavior.ConfigurationIfAutoCommitElseCommit,
                Measurement.MeasurementEnabledAttributeIdentifier,
                11546629,
                new Dictionary<string, int>
            {
                { "BTSignal", 0 }
            },
                isSessionLevelAttribute: true,
                noValueChanged: false,
                globalName: Measurement.MeasurementName,
                tag: BTScalarProperties.MeasurementEnabled.ToString(),
                folder: MeasurementFolder,
                stateChecker: defaultStateChecker));

            // Span in hertz defaults to 1e7 (10 MHz) and is limited to 1e6 through 1e8, that is 1
            // MHz to 100 MHz, so a 200 MHz entry is outside the range checker's bounds.
            measurementAttributes.Add(AttributeFactory.CreateDoubleAttribute(
                AttributeAccess.ReadWrite,
                UpdateBehavior.ConfigurationIfAutoCommitElseCommit,
                11546626,
                new Dictionary<string, int>
            {
                { "BTSignal", 0 }
            },
                isSessionLevelAttribute: true,
                noValueChanged: false,
                globalName: "Span",
                tag: BTScalarProperties.FrequencyRangeSpan.ToString(),
                folder: MeasurementFolder,
                stateChecker: defaultStateChecker,
                defaultValue: 1e7,
                unitsChecker: new DefaultMetricUnitsChecker(Units.Hertz),
                rangeChecker: new DefaultDoubleRangeChecker(1e6, 1e8),
                formatter: new FrequencyFormatter(),
                noValueComparisons: true));

            // No explicit default value is supplied. The flag instead starts from the type default
            // of bool, which is false.
            measurementAttributes.Add(AttributeFactory.CreateBooleanEnumAttribute(
                AttributeAccess.ReadWrite,
                UpdateBehavior.ConfigurationIfAutoCommitElseCommit,
                11546627,
                new Dictionary<string, int>
            {
                { "BTSignal", 0 }
            },
                isSessionLevelAttribute: true,
                noValueChanged: false,
                globalName: "Averaging Enabled",
                tag: BTScalarProperties.FrequencyRangeAveragingEnabled.ToString(),
                folder: MeasurementFolder,
                stateChecker: defaultStateChecker,
                initializeWithDefaultValue: false,
                initializeWithTypeDefaultValue: true));

            // The count is unitless, defaults to 10 and accepts any value from 1 up to
            // Int32.MaxValue, so 0 and negative counts are outside the range.
            measurementAttributes.Add(AttributeFactory.CreateIntegerAttribute(
                AttributeAccess.ReadWrite,
                UpdateBehavior.ConfigurationIfAutoCommitElseCommit,
                11546628,
                new Dictionary<string, int>
            {
                { "BTSignal", 0 }
            },
                isSessionLevelAttribute: true,
                noValueChanged: false,
                globalName: "Averaging Count",
                tag: BTScalarProperties.FrequencyRangeAveragingCount.ToString(),
                folder: MeasurementFolder,
                stateChecker: defaultStateChecker,
                defaultValue: 10,
                unitsChecker: new DefaultMetricUnitsChecker(Units.None),
                rangeChecker: new DefaultIntegerRangeChecker(1, Int32.MaxValue),
                initializeWithDefaultValue: true));

            // MeasurementTraces uses this attribute's tag, together with the enabled tag, to
            // decide whether the spectrum trace is available.
            measurementAttributes.Add(AttributeFactory.CreateBooleanAttribute(
                AttributeAccess.ReadWrite,
                UpdateBehavior.ConfigurationIfAutoCommitElseCommit,
                11546629,
                new Dictionary<string, int>
            {
                { "BTSignal", 0 }
            },
                isSessionLevelAttribute: true,
                noValueChanged: false,
                globalName: "All Traces Enabled",
                tag: BTScalarProperties.FrequencyRangeAllTracesEnabled.ToString(),
                folder: MeasurementFolder,
                stateChecker: defaultStateChecker,
                initializeWithDefaultValue: true,
                initializeWithTypeDefaultValue: true));

            // List order is the creation order above.
            return measurementAttributes;
        }
    }
}
