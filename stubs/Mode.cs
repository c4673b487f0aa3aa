// Stand-in for the host's RFmx mode, which discovers and calls measurement factories.
namespace NationalInstruments.InstrumentFramework.RFmx.Mode
{
    using System;
    using System.Collections.Generic;

    using NationalInstruments.InstrumentFramework.RFSigAn;

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExportMeasurementFactoryAttribute : Attribute
    {
        public ExportMeasurementFactoryAttribute(string measurementName, string modeName)
        {
            this.MeasurementName = measurementName;
            this.ModeName = modeName;
        }

        public string MeasurementName { get; }

        public string ModeName { get; }
    }

    public interface IMeasurementFactory
    {
        string MeasurementName { get; }

        int MeasurementEnabledAttributeIdentifier { get; }

        IMeasurement CreateMeasurement(IEnumerable<IDriverAttribute> modeAttributes, IMarkerCollection modeMarkerCollection, IColorManager colorManager);
    }
}
