/*
 * Loads the assembly named FrequencyRange, picks out the one factory marked for the BT mode's
 * "Frequency Range" measurement, and builds its measurement from two mode-level attributes. It
 * then applies each command-line argument of the form Tag=value, and a failed argument is reported
 * without stopping the rest. Last it prints the factory, the attribute values, the two
 * settings-panel tiers, the formatted results and each trace. The measurement's attributes are
 * appended to the mode list before the traces are made and before arguments are applied, so every
 * later lookup by tag sees both sets.
 */
namespace NationalInstruments.InstrumentFramework.RFmx.BT.FrequencyRange.Example
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Reflection;

    using NationalInstruments.InstrumentFramework.RFmx.Mode;
    using NationalInstruments.InstrumentFramework.RFmx.RFmxBT;
    using NationalInstruments.InstrumentFramework.RFSigAn;

    /// <summary>
    /// Does the BT mode's part: finds the factory, makes the measurement, applies each Tag=value
    /// argument and prints what the host would show.
    /// </summary>
    internal static class Program
    {
        private static void Main(string[] args)
        {
            // The property pattern fails for types without the attribute, since the attribute is
            // then null; Single throws unless exactly one type matches both names.
            var factory = Assembly.Load("FrequencyRange").GetTypes()
                .Where(type => type.GetCustomAttribute<ExportMeasurementFactoryAttribute>() is { ModeName: "BT", MeasurementName: "Frequency Range" })
                .Select(type => (IMeasurementFactory)Activator.CreateInstance(type))
                .Single();
            // The selector is an empty string and the IQ rate a boxed double; converted arguments
            // later take these runtime types.
            var modeAttributes = new List<IDriverAttribute>
            {
                new DriverAttribute { GlobalName = "Selector", Tag = BTScalarProperties.Selector.ToString(), Value = string.Empty },
                new DriverAttribute { GlobalName = "IQ Rate", Tag = BTScalarProperties.SpecanInputIQRate.ToString(), Value = 5e7 },
            };
            var measurement = factory.CreateMeasurement(modeAttributes, null, null);
            var attributes = measurement.CreateAttributes().ToList();
            // Traces and state checkers look up the measurement-enabled and all-traces-enabled
            // tags in this combined list, so the append must come before CreateTraces.
            modeAttributes.AddRange(attributes);
            // Results are kept out of the mode list; the argument loop concatenates them so result
            // values can also be set by tag.
            var results = measurement.CreateResults().ToList();
            var traces = measurement.CreateTraces(modeAttributes, measurement.CreateResultCollections(), null);

            foreach (var argument in args)
            {
                // The limit of 2 keeps any later '=' inside the value; an argument with no '='
                // gives one part, so parts[1] throws and the argument is reported as refused.
                var parts = argument.Split('=', 2);
                try
                {
                    if (parts[0] == BTScalarProperties.FrequencyRangeSpectrum.ToString())
                    {
                        // Comma-separated floats in invariant culture;
                        // "FrequencyRangeSpectrum=-90,-40,-90" gives three values that the trace
                        // later fetches.
                        StaticModeOperations.FrequencyRangeSpectrum = parts[1].Split(',').Select(value => float.Parse(value, CultureInfo.InvariantCulture)).ToArray();
                    }
                    else
                    {
                        // An unknown tag makes First throw InvalidOperationException.
                        var attribute = AttributeUtility.GetAttributeFromTag(modeAttributes.Concat(results), parts[0]);
                        // The text is converted to the current value's type, so "2e7" for the span
                        // becomes the double 20000000. A null value throws here. A range check
                        // throws before the new value is stored, so the old value remains.
                        attribute.Value = Convert.ChangeType(parts[1], attribute.Value.GetType(), CultureInfo.InvariantCulture);
                    }
                }
                catch (Exception exception)
                {
                    Console.WriteLine("{0} refused: {1}", argument, exception.Message);
                }
            }

            Console.WriteLine("{0}, enabled attribute {1}", factory.MeasurementName, factory.MeasurementEnabledAttributeIdentifier);
            foreach (var attribute in attributes)
            {
                // An attribute with a formatter prints with a unit prefix, so the span default of
                // 1e7 shows as "10 MHz".
                Console.WriteLine("  {0}: {1}", attribute.GlobalName, attribute.FormattedValue);
            }

            // The cast throws InvalidCastException if the panel lacks the multi-measurement
            // interface.
            var panel = (IMeasurementSettingsPanelMultipleMeasurements)measurement.SettingsPanel;
            var builder = new SettingsPanelBuilder();
            // Only the measurement's own attributes are keyed by tag; a duplicate tag would make
            // ToDictionary throw.
            var dictionary = attributes.ToDictionary(attribute => attribute.Tag);
            Console.WriteLine("Tier 1:");
            // One bracketed line per row; a slot from an empty tag has no attribute and prints
            // "(empty)".
            foreach (var row in panel.CreateTier1ViewModelAttributes(builder, dictionary, null).GroupBy(slot => slot.Row))
            {
                Console.WriteLine("  [{0}]", string.Join(", ", row.Select(slot => slot.Attribute?.GlobalName ?? "(empty)")));
            }

            foreach (var item in panel.CreateTierTwoListItems(builder, dictionary, null))
            {
                Console.WriteLine("Tier 2: {0}", item.DisplayName);
                foreach (var group in item.CreateViewModelAttributes().GroupBy(slot => slot.Group))
                {
                    // Attributes placed outside any group carry an empty group name.
                    Console.WriteLine("  {0}: {1}", group.Key.Length == 0 ? "(ungrouped)" : group.Key, string.Join(", ", group.Select(slot => slot.Attribute.GlobalName)));
                }
            }

            Console.WriteLine("Results:");
            // The formatter lists only results whose state checker passes against the mode list;
            // with the measurement-enabled attribute left false, no lines print.
            foreach (var line in measurement.CreateResultsFormatter().Format(results, modeAttributes))
            {
                Console.WriteLine("  {0}", line);
            }

            foreach (var trace in traces)
            {
                // IsAvailable is checked first, so Fetch runs only while both enabling attributes
                // are true.
                var values = trace.IsAvailable ? string.Join(", ", trace.Fetch().Select(value => value.ToString(CultureInfo.InvariantCulture))) : "not available";
                Console.WriteLine("{0}: {1}", trace.Label, values);
            }
        }
    }
}
