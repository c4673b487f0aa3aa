/*
 * Builds the single spectrum trace of the Frequency Range measurement. A read-only float spectrum
 * attribute, whose data comes through StaticModeOperations.FetchFrequencyRangeSpectrum, is passed
 * to TraceFactory.CreateFrequencyRangeTrace. Along with it go the mode's Selector and
 * SpecanInputIQRate attributes and the attributes that decide when the trace is available.
 * Availability depends on both the measurement enabled attribute and the All Traces Enabled
 * attribute, found by tag among the mode attributes. Measurement.CreateTraces stores the returned
 * list as its default visible traces.
 */
namespace NationalInstruments.InstrumentFramework.RFmx.BT.FrequencyRange.Internal
{
    using System.Collections.Generic;

    using NationalInstruments.InstrumentFramework.RFmx.RFmxBT;
    using NationalInstruments.InstrumentFramework.RFmx.RFSigAn;
    using NationalInstruments.InstrumentFramework.RFSigAn;

    internal sealed class MeasurementTraces
    {
        /// <summary>
        /// The mode attributes are searched by tag for Selector, SpecanInputIQRate,
        /// MeasurementEnabled and FrequencyRangeAllTracesEnabled. The result-collection and marker
        /// arguments are not read here.
        /// </summary>
        public static IEnumerable<ITrace> CreateMeasurementTraces(
            IEnumerable<IDriverAttribute> modeAttributes,
            IEnumerable<IRepeatedAttributesCollection> measurementResultCollections,
            IMarkerCollection modeMarkerCollection)
        {
            return new List<ITrace>()
            {
                TraceFactory.CreateFrequencyRangeTrace(
                    CreateSpectrumAttribute(),
                    AttributeUtility.GetAttributeFromTag(
                        modeAttributes,
                        BTScalarProperties.Selector.ToString()),
                    AttributeUtility.GetAttributeFromTag(
                        modeAttributes,
                        BTScalarProperties.SpecanInputIQRate.ToString()),
                    CreateAttributesDeterminingTraceAvailability(modeAttributes),
                    TraceLabel,
                    ConfigurationLexicon.FrequencyRangeTrace)
            };
        }

        /// <summary>
        /// Identifier 0 and an empty folder set this attribute apart from the numbered settings.
        /// Its state checker and its availability list both use the same pair of tags.
        /// </summary>
        private static IDriverAttribute CreateSpectrumAttribute()
        {
            return AttributeFactory.CreateFloatSpectrumAttribute(
                AttributeAccess.ReadOnly,
                UpdateBehavior.ConfigurationIfAutoCommitElseCommit,
                0,
                new Dictionary<string, int>()
                {
                    { "BTSignal", 0 },
                    { "BTResult", 0 }
                },
                isSessionLevelAttribute: true,
                globalName: "Spectrum Trace",
                tag: BTScalarProperties.FrequencyRangeSpectrum.ToString(),
                folder: string.Empty,
                stateChecker:
                new MeasurementTraceStateChecker(
                    MeasurementEnabledTag,
                    MeasurementTraceEnabledTag),
                fetchSpectrumDelegate: StaticModeOperations.FetchFrequencyRangeSpectrum,
                unitsChecker:
                new DefaultMetricUnitsChecker(
                    Units.DecibelMilliwattsPerHertz));
        }

        /// <summary>
        /// Returns the enabled attribute first, then the All Traces Enabled attribute.
        /// </summary>
        private static IEnumerable<IDriverAttribute> CreateAttributesDeterminingTraceAvailability(
            IEnumerable<IDriverAttribute> modeAttributes)
        {
            return new List<IDriverAttribute>()
            {
                AttributeUtility.GetAttributeFromTag(
                    modeAttributes,
                    MeasurementEnabledTag),
                AttributeUtility.GetAttributeFromTag(
                    modeAttributes,
                    MeasurementTraceEnabledTag),
            };
        }

        private static readonly string TraceLabel = NationalInstruments.InstrumentFramework.RFSigAn.Resources.Strings.TraceLabel;

        /// <summary>
        /// Tag of the All Traces Enabled setting defined in MeasurementAttributes.
        /// </summary>
        private static readonly string MeasurementTraceEnabledTag = BTScalarProperties.FrequencyRangeAllTracesEnabled.ToString();

        private static readonly string MeasurementEnabledTag = BTScalarProperties.MeasurementEnabled.ToString();
    }
}
