/*
 * xUnit tests for the BT "Frequency Range" measurement: factory discovery, default attribute
 * values, result formatting, the spectrum trace, panel layout, range checks and enable rules.
 * xUnit makes a new instance for each test, so the constructor rebuilds the measurement and its
 * attribute list and every test starts from the defaults. The spectrum in StaticModeOperations is
 * static, though, so a value set by one test stays for the others.
 */
namespace NationalInstruments.InstrumentFramework.RFmx.BT.FrequencyRange.Tests
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;

    using NationalInstruments.InstrumentFramework.RFmx.Mode;
    using NationalInstruments.InstrumentFramework.RFmx.RFmxBT;
    using NationalInstruments.InstrumentFramework.RFSigAn;
    using Xunit;

    public class MeasurementFactoryTests
    {
        public MeasurementFactoryTests()
        {
            // The search uses the assembly that holds MeasurementFactory, and Single fails
            // construction unless exactly one type carries this name pair.
            var factory = typeof(MeasurementFactory).Assembly.GetTypes()
                .Where(type => type.GetCustomAttribute<ExportMeasurementFactoryAttribute>() is { MeasurementName: "Frequency Range", ModeName: "BT" })
                .Select(type => (IMeasurementFactory)Activator.CreateInstance(type))
                .Single();
            this.modeAttributes = new List<IDriverAttribute>
            {
                new DriverAttribute { Tag = BTScalarProperties.Selector.ToString(), Value = string.Empty },
                new DriverAttribute { Tag = BTScalarProperties.SpecanInputIQRate.ToString(), Value = 5e7 },
            };
            // The measurement's attributes are appended afterwards so that the enable checks,
            // given modeAttributes, can find the measurement-enabled and all-traces-enabled tags.
            this.measurement = factory.CreateMeasurement(this.modeAttributes, null, null);
            this.attributes = this.measurement.CreateAttributes().ToList();
            this.modeAttributes.AddRange(this.attributes);
        }

        [Fact]
        public void FactoryIsDiscoveredAndMakesAFreshMeasurementEachCall()
        {
            var factory = new MeasurementFactory();

            Assert.Equal("Frequency Range", factory.MeasurementName);
            // The same identifier is checked again on the measurement's enabled attribute in
            // AttributesStartAtTheirDefaults.
            Assert.Equal(11546624, factory.MeasurementEnabledAttributeIdentifier);
            Assert.Equal("Frequency Range", this.measurement.Name);
            // Each call must return a new object.
            Assert.NotSame(factory.CreateMeasurement(this.modeAttributes, null, null), factory.CreateMeasurement(this.modeAttributes, null, null));
        }

        [Fact]
        public void AttributesStartAtTheirDefaults()
        {
            Assert.All(this.attributes, attribute => Assert.Equal(AttributeAccess.ReadWrite, attribute.Access));
            Assert.All(this.attributes, attribute => Assert.Equal("FrequencyRange", attribute.Folder));
            // The sequence is compared in order, so this fixes both the defaults and the order
            // CreateAttributes returns. Boxed values compare with their type, so 10 must be an int
            // and 1e7 a double.
            Assert.Equal(new object[] { false, 1e7, false, 10, false }, this.attributes.Select(attribute => attribute.Value));
            // 1e7 is at least 1e6, so it is divided by 1e6 and printed as "10 MHz".
            Assert.Equal("10 MHz", this.Attribute(BTScalarProperties.FrequencyRangeSpan).FormattedValue);
            Assert.Same(this.Attribute(BTScalarProperties.MeasurementEnabled), this.measurement.MeasurementEnabledAttribute);
            Assert.Equal(11546624, this.measurement.MeasurementEnabledAttribute.Identifier);
        }

        [Fact]
        public void ResultsAreFormattedWhileTheMeasurementIsEnabled()
        {
            var results = this.measurement.CreateResults().ToList();
            Assert.All(results, result => Assert.Equal(AttributeAccess.ReadOnly, result.Access));
            // Results start as NaN doubles; the cast throws if a result holds another type.
            Assert.All(results, result => Assert.True(double.IsNaN((double)result.Value)));

            // The results' state checker reads this attribute; without it Format returns nothing.
            this.measurement.MeasurementEnabledAttribute.Value = true;
            results[0].Value = 2.4019e9;
            results[1].Value = 2.4031e9;

            // 2.4019e9 is at least 1e9 and is printed as "2.4019 GHz"; output follows the results'
            // order, low then high.
            Assert.Equal(
                new[] { "Low Frequency: 2.4019 GHz", "High Frequency: 2.4031 GHz" },
                this.measurement.CreateResultsFormatter().Format(results, this.modeAttributes));
        }

        [Fact]
        public void SpectrumTraceFetchesTheInstrumentsSpectrum()
        {
            var traces = this.measurement.CreateTraces(this.modeAttributes, this.measurement.CreateResultCollections(), null);
            var trace = Assert.Single(traces);
            this.measurement.MeasurementEnabledAttribute.Value = true;
            this.Attribute(BTScalarProperties.FrequencyRangeAllTracesEnabled).Value = true;
            // The property is static and shared, and the stub fetch returns this array whatever
            // the selector.
            StaticModeOperations.FrequencyRangeSpectrum = new[] { -90f, -40f, -90f };

            Assert.Equal(NationalInstruments.InstrumentFramework.RFSigAn.Resources.Strings.TraceLabel, trace.Label);
            // Both the measurement-enabled and the all-traces-enabled attributes must be true.
            Assert.True(trace.IsAvailable);
            Assert.Equal(new[] { -90f, -40f, -90f }, trace.Fetch());
            // DefaultVisibleTraces must return the same collection object that CreateTraces
            // returned.
            Assert.Same(traces, this.measurement.DefaultVisibleTraces);
        }

        [Fact]
        public void SettingsPanelsLayOutTheAttributes()
        {
            var panel = (IMeasurementSettingsPanelMultipleMeasurements)this.measurement.SettingsPanel;
            var builder = new SettingsPanelBuilder();
            var dictionary = this.attributes.ToDictionary(attribute => attribute.Tag);

            var tier1 = panel.CreateTier1ViewModelAttributes(builder, dictionary, null);
            var item = Assert.Single(panel.CreateTierTwoListItems(builder, dictionary, null));
            var tier2 = item.CreateViewModelAttributes();

            // Row is the index of the tag row; an empty tag leaves the attribute null, so the
            // second slot reads "0 ".
            Assert.Equal(
                new[] { "0 Span", "0 ", "1 Averaging Enabled", "1 Averaging Count" },
                tier1.Select(slot => slot.Row + " " + slot.Attribute?.GlobalName));
            Assert.Equal("Frequency Range", item.DisplayName);
            // Span has the empty group name, giving ": Span"; groups keep the order the panel
            // gives them.
            Assert.Equal(
                new[] { ": Span", "Averaging: Averaging Enabled", "Averaging: Averaging Count", "Advanced: All Traces Enabled" },
                tier2.Select(slot => slot.Group + ": " + slot.Attribute.GlobalName));
        }

        [Fact]
        public void SpanAndAveragingCountRefuseValuesOutsideTheirRangeAndKeepTheOldValue()
        {
            var span = this.Attribute(BTScalarProperties.FrequencyRangeSpan);
            var count = this.Attribute(BTScalarProperties.FrequencyRangeAveragingCount);

            // Both bounds are inclusive: 1e6 and 1e8 are accepted, and one unit beyond either is
            // refused.
            span.Value = 1e6;
            span.Value = 1e8;
            Assert.Throws<ArgumentOutOfRangeException>(() => span.Value = 1e8 + 1);
            Assert.Throws<ArgumentOutOfRangeException>(() => span.Value = 1e6 - 1);
            Assert.Throws<ArgumentOutOfRangeException>(() => count.Value = 0);
            // A refused value is never stored, so the span keeps 1e8 and the count keeps its
            // default of 10.
            Assert.Equal(1e8, span.Value);
            Assert.Equal(10, count.Value);
        }

        [Fact]
        public void ResultsAndTraceAreHiddenUntilTheirEnablingAttributesAreOn()
        {
            var trace = this.measurement.CreateTraces(this.modeAttributes, this.measurement.CreateResultCollections(), null).Single();
            var traceEnabled = this.Attribute(BTScalarProperties.FrequencyRangeAllTracesEnabled);

            // Freshly made results with the measurement disabled produce no lines.
            Assert.Empty(this.measurement.CreateResultsFormatter().Format(this.measurement.CreateResults(), this.modeAttributes));
            traceEnabled.Value = true;
            // Enabling all traces alone is not enough.
            Assert.False(trace.IsAvailable);
            this.measurement.MeasurementEnabledAttribute.Value = true;
            traceEnabled.Value = false;
            // Enabling the measurement alone is not enough either.
            Assert.False(trace.IsAvailable);
        }

        /// <summary>
        /// Searches only the measurement's own attributes; an unknown tag makes First throw.
        /// </summary>
        private IDriverAttribute Attribute(AttributeTag tag)
        {
            return AttributeUtility.GetAttributeFromTag(this.attributes, tag.ToString());
        }

        private readonly List<IDriverAttribute> modeAttributes;
        private readonly IMeasurement measurement;
        private readonly List<IDriverAttribute> attributes;
    }
}
