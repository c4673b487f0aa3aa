// Stand-in for the host's traces: the trace factory, its configuration names and its label resource.
namespace NationalInstruments.InstrumentFramework.RFSigAn
{
    using System.Collections.Generic;

    public interface ITrace
    {
        string Label { get; }

        bool IsAvailable { get; }

        float[] Fetch();
    }

    public static class TraceFactory
    {
        public static ITrace CreateFrequencyRangeTrace(IDriverAttribute spectrum, IDriverAttribute selector, IDriverAttribute iqRate, IEnumerable<IDriverAttribute> availability, string label, string configurationName)
        {
            return new Trace((DriverAttribute)spectrum, selector, availability, label);
        }

        private sealed class Trace : ITrace
        {
            public Trace(DriverAttribute spectrum, IDriverAttribute selector, IEnumerable<IDriverAttribute> availability, string label)
            {
                this.spectrum = spectrum;
                this.selector = selector;
                this.availability = availability;
                this.Label = label;
            }

            public string Label { get; }

            public bool IsAvailable
            {
                get
                {
                    return this.spectrum.IsEnabled(this.availability);
                }
            }

            public float[] Fetch()
            {
                return this.spectrum.FetchSpectrum((string)this.selector.Value);
            }

            private readonly DriverAttribute spectrum;
            private readonly IDriverAttribute selector;
            private readonly IEnumerable<IDriverAttribute> availability;
        }
    }

    public static class ConfigurationLexicon
    {
        public const string FrequencyRangeTrace = "FrequencyRangeTrace";
    }
}

namespace NationalInstruments.InstrumentFramework.RFSigAn.Resources
{
    public static class Strings
    {
        public static string TraceLabel
        {
            get
            {
                return "Spectrum";
            }
        }
    }
}
