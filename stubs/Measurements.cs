// Stand-in for the host's measurement contract and the base classes measurements derive from.
namespace NationalInstruments.InstrumentFramework.RFSigAn
{
    using System.Collections.Generic;

    public interface IMeasurement
    {
        string Name { get; }

        string ShortName { get; }

        bool SupportsCompositeMeasurement { get; }

        IDriverAttribute MeasurementEnabledAttribute { get; }

        IMeasurementSettingsPanel SettingsPanel { get; }

        IEnumerable<ITrace> DefaultVisibleTraces { get; }

        IEnumerable<IDriverAttribute> PrimaryResultsAttributes { get; }

        IEnumerable<IDriverAttribute> CreateAttributes();

        IEnumerable<string> GetDataCaptureConfigurationAttributesTag();

        IEnumerable<IDriverAttribute> CreateResults();

        IMeasurementResultsFormatter CreateResultsFormatter();

        IEnumerable<IRepeatedAttributesCollection> CreateAttributeCollections();

        IEnumerable<IRepeatedAttributesCollection> CreateResultCollections();

        IEnumerable<ITrace> CreateTraces(IEnumerable<IDriverAttribute> modeAttributes, IEnumerable<IRepeatedAttributesCollection> measurementResultCollections, IMarkerCollection markerCollection);
    }

    public interface IMeasurementResultsFormatter
    {
        IEnumerable<string> Format(IEnumerable<IDriverAttribute> results, IEnumerable<IDriverAttribute> modeAttributes);
    }

    public interface IMarkerCollection
    {
    }

    public interface IColorManager
    {
    }

    public interface IRepeatedAttributesCollection
    {
    }
}

namespace NationalInstruments.InstrumentFramework.RFmx.RFSigAn
{
    using System.Collections.Generic;
    using System.Linq;

    using NationalInstruments.InstrumentFramework.RFSigAn;

    public abstract class BaseMeasurement : IMeasurement
    {
        protected BaseMeasurement(IEnumerable<IDriverAttribute> modeAttributes, IMarkerCollection modeMarkerCollection, IColorManager colorManager)
        {
        }

        public abstract string Name { get; }

        public abstract string ShortName { get; }

        public abstract bool SupportsCompositeMeasurement { get; }

        public abstract IDriverAttribute MeasurementEnabledAttribute { get; }

        public abstract IMeasurementSettingsPanel SettingsPanel { get; }

        public abstract IEnumerable<ITrace> DefaultVisibleTraces { get; }

        public abstract IEnumerable<IDriverAttribute> PrimaryResultsAttributes { get; }

        public abstract IEnumerable<IDriverAttribute> CreateAttributes();

        public abstract IEnumerable<string> GetDataCaptureConfigurationAttributesTag();

        public abstract IEnumerable<IDriverAttribute> CreateResults();

        public abstract IMeasurementResultsFormatter CreateResultsFormatter();

        public abstract IEnumerable<IRepeatedAttributesCollection> CreateAttributeCollections();

        public abstract IEnumerable<IRepeatedAttributesCollection> CreateResultCollections();

        public abstract IEnumerable<ITrace> CreateTraces(IEnumerable<IDriverAttribute> modeAttributes, IEnumerable<IRepeatedAttributesCollection> measurementResultCollections, IMarkerCollection markerCollection);
    }

    public class BaseMeasurementResultsFormatter : IMeasurementResultsFormatter
    {
        public IEnumerable<string> Format(IEnumerable<IDriverAttribute> results, IEnumerable<IDriverAttribute> modeAttributes)
        {
            return results.Where(result => result.IsEnabled(modeAttributes)).Select(result => result.GlobalName + ": " + result.FormattedValue).ToList();
        }
    }
}
