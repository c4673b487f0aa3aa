// Stand-in for the instrument's BT driver: its attribute tags and the spectrum the instrument holds.
namespace NationalInstruments.InstrumentFramework.RFmx.RFmxBT
{
    using System;

    using NationalInstruments.InstrumentFramework.RFSigAn;

    public static class BTScalarProperties
    {
        public static readonly AttributeTag MeasurementEnabled = new AttributeTag("MeasurementEnabled");
        public static readonly AttributeTag Selector = new AttributeTag("Selector");
        public static readonly AttributeTag SpecanInputIQRate = new AttributeTag("SpecanInputIQRate");
        public static readonly AttributeTag FrequencyRangeSpan = new AttributeTag("FrequencyRangeSpan");
        public static readonly AttributeTag FrequencyRangeAveragingEnabled = new AttributeTag("FrequencyRangeAveragingEnabled");
        public static readonly AttributeTag FrequencyRangeAveragingCount = new AttributeTag("FrequencyRangeAveragingCount");
        public static readonly AttributeTag FrequencyRangeAllTracesEnabled = new AttributeTag("FrequencyRangeAllTracesEnabled");
        public static readonly AttributeTag FrequencyRangeLowFrequency = new AttributeTag("FrequencyRangeLowFrequency");
        public static readonly AttributeTag FrequencyRangeHighFrequency = new AttributeTag("FrequencyRangeHighFrequency");
        public static readonly AttributeTag FrequencyRangeSpectrum = new AttributeTag("FrequencyRangeSpectrum");
    }

    public static class StaticModeOperations
    {
        public static float[] FrequencyRangeSpectrum { get; set; } = Array.Empty<float>();

        public static float[] FetchFrequencyRangeSpectrum(string selectorString)
        {
            return FrequencyRangeSpectrum;
        }
    }
}
