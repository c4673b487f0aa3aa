/*
 * Public, exported entry point for the BT Frequency Range measurement. It reports the measurement
 * name and enabled-attribute identifier straight from the internal Measurement class, and builds a
 * new Measurement from the mode's attributes, marker collection and color manager.
 */
namespace NationalInstruments.InstrumentFramework.RFmx.BT.FrequencyRange
{
    using System;
    using System.Collections.Generic;

    using NationalInstruments.InstrumentFramework.RFmx.Mode;
    using NationalInstruments.InstrumentFramework.RFSigAn;
    using Internal;

    [ExportMeasurementFactory("Frequency Range", "BT")]
    public sealed class MeasurementFactory : IMeasurementFactory
    {
        public string MeasurementName
        {
            get
            {
                return Measurement.MeasurementName;
            }
        }

        public int MeasurementEnabledAttributeIdentifier
        {
            get
            {
                return Measurement.MeasurementEnabledAttributeIdentifier;
            }
        }

        /// <summary>
        /// Each call returns a separate Measurement instance, and no instance is cached.
        /// </summary>
        public IMeasurement CreateMeasurement(IEnumerable<IDriverAttribute> modeAttributes, IMarkerCollection modeMarkerCollection, IColorManager colorManager)
        {
            return new Measurement(modeAttributes, modeMarkerCollection, colorManager);
        }
    }
}
