/*
 * Defines the Bluetooth Frequency Range measurement on top of BaseMeasurement by handing each
 * creation step to a static helper class: MeasurementAttributes for settings, MeasurementResults
 * for results, MeasurementTraces for the spectrum trace. It also keeps two objects those steps
 * return. CreateAttributes stores the enabled attribute, and CreateTraces stores the traces, so
 * MeasurementEnabledAttribute and DefaultVisibleTraces return null until their creating method has
 * run. Primary results, attribute collections and result collections are all empty sequences, and
 * the settings panel is fixed at construction.
 */
namespace NationalInstruments.InstrumentFramework.RFmx.BT.FrequencyRange.Internal
{
    using System.Collections.Generic;
    using System.Linq;

    using NationalInstruments.InstrumentFramework.RFmx.RFmxBT;
    using NationalInstruments.InstrumentFramework.RFmx.RFSigAn;
    using NationalInstruments.InstrumentFramework.RFSigAn;

    internal class Measurement : BaseMeasurement
    {
        public Measurement(IEnumerable<IDriverAttribute> modeAttributes, IMarkerCollection modeMarkerCollection, IColorManager colorManager)
        : base(modeAttributes, modeMarkerCollection, colorManager)
        {
            this.settingsPanel = new SettingsPanel();
        }

        public static string MeasurementName
        {
            get
            {
                return Resources.Strings.FrequencyRange;
            }
        }

        /// <summary>
        /// The same identifier is passed as the enabled attribute's identifier in
        /// MeasurementAttributes and is exposed unchanged by MeasurementFactory.
        /// </summary>
        public static int MeasurementEnabledAttributeIdentifier
        {
            get
            {
                return 11546624;
            }
        }

        public override string Name
        {
            get
            {
                return MeasurementName;
            }
        }

        public override string ShortName
        {
            get
            {
                return MeasurementName;
            }
        }

        /// <summary>
        /// Always true.
        /// </summary>
        public override bool SupportsCompositeMeasurement
        {
            get
            {
                return true;
            }
        }

        public override IDriverAttribute MeasurementEnabledAttribute
        {
            get
            {
                return this.measurementEnabledAttribute;
            }
        }

        public override IMeasurementSettingsPanel SettingsPanel
        {
            get
            {
                return this.settingsPanel;
            }
        }

        public override IEnumerable<ITrace> DefaultVisibleTraces
        {
            get
            {
                return this.defaultVisibleTraces;
            }
        }

        public override IEnumerable<IDriverAttribute> PrimaryResultsAttributes
        {
            get
            {
                return Enumerable.Empty<IDriverAttribute>();
            }
        }

        /// <summary>
        /// A fresh list is built on each call, and the stored enabled attribute is replaced with
        /// the one from the newest list.
        /// </summary>
        public override IEnumerable<IDriverAttribute> CreateAttributes()
        {
            var measurementAttributes = MeasurementAttributes.CreateMeasurementAttributes();

            // Finds the enabled attribute in the new list by its tag. This works because
            // measurementEnabledTag matches the tag given to that attribute in
            // MeasurementAttributes.
            this.measurementEnabledAttribute = AttributeUtility.GetAttributeFromTag(measurementAttributes, this.measurementEnabledTag);

            return measurementAttributes;
        }

        public override IEnumerable<string> GetDataCaptureConfigurationAttributesTag()
        {
            // The source array is empty, so this yields no tags.
            return AttributesForDataCaptureConfiguration.Select(x => x.ToString());
        }

        public override IEnumerable<IDriverAttribute> CreateResults()
        {
            return MeasurementResults.CreateMeasurementResults();
        }

        public override IMeasurementResultsFormatter CreateResultsFormatter()
        {
            return new MeasurementResultsFormatter();
        }

        public override IEnumerable<IRepeatedAttributesCollection> CreateAttributeCollections()
        {
            return Enumerable.Empty<IRepeatedAttributesCollection>();
        }

        public override IEnumerable<IRepeatedAttributesCollection> CreateResultCollections()
        {
            return Enumerable.Empty<IRepeatedAttributesCollection>();
        }

        public override IEnumerable<ITrace> CreateTraces(IEnumerable<IDriverAttribute> modeAttributes, IEnumerable<IRepeatedAttributesCollection> measurementResultCollections, IMarkerCollection markerCollection)
        {
            var measurementTraces = MeasurementTraces.CreateMeasurementTraces(modeAttributes, measurementResultCollections, markerCollection);

            // Every trace created here is also the default visible set. For this measurement that
            // is the single spectrum trace.
            this.defaultVisibleTraces = measurementTraces;

            return measurementTraces;
        }

        /// <summary>
        /// Empty, so no attribute tag is reported for data capture configuration.
        /// </summary>
        private static readonly AttributeTag[] AttributesForDataCaptureConfiguration =
        {
        };

        private readonly IMeasurementSettingsPanel settingsPanel;
        /// <summary>
        /// Must stay equal to the tag used for the enabled attribute in MeasurementAttributes, or
        /// the lookup in CreateAttributes will not find it.
        /// </summary>
        private readonly string measurementEnabledTag = BTScalarProperties.MeasurementEnabled.ToString();
        /// <summary>
        /// Null until CreateAttributes runs.
        /// </summary>
        private IDriverAttribute measurementEnabledAttribute;
        /// <summary>
        /// Null until CreateTraces runs.
        /// </summary>
        private IEnumerable<ITrace> defaultVisibleTraces;
    }
}
