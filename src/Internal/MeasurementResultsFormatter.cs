/*
 * An empty subclass, so Frequency Range results are formatted wholly by
 * BaseMeasurementResultsFormatter.
 */
namespace NationalInstruments.InstrumentFramework.RFmx.BT.FrequencyRange.Internal
{
    using NationalInstruments.InstrumentFramework.RFmx.RFSigAn;
    using NationalInstruments.InstrumentFramework.RFSigAn;

    internal class MeasurementResultsFormatter : BaseMeasurementResultsFormatter
    {
    }
}
