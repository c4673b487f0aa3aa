// Stand-in for the host's driver attributes: their factory, tags, state and range checkers and formatter.
namespace NationalInstruments.InstrumentFramework.RFSigAn
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;

    public enum AttributeAccess
    {
        ReadOnly,
        ReadWrite,
    }

    public enum UpdateBehavior
    {
        ConfigurationIfAutoCommitElseCommit,
    }

    public enum Units
    {
        None,
        Hertz,
        DecibelMilliwattsPerHertz,
    }

    public interface IDriverAttribute
    {
        int Identifier { get; }

        string GlobalName { get; }

        string Tag { get; }

        string Folder { get; }

        AttributeAccess Access { get; }

        object Value { get; set; }

        string FormattedValue { get; }

        bool IsEnabled(IEnumerable<IDriverAttribute> attributes);
    }

    public class DriverAttribute : IDriverAttribute
    {
        public int Identifier { get; set; }

        public string GlobalName { get; set; }

        public string Tag { get; set; }

        public string Folder { get; set; }

        public AttributeAccess Access { get; set; }

        public DefaultStateChecker StateChecker { get; set; }

        public Action<object> RangeCheck { get; set; }

        public FrequencyFormatter Formatter { get; set; }

        public Func<string, float[]> FetchSpectrum { get; set; }

        public object Value
        {
            get
            {
                return this.value;
            }

            set
            {
                this.RangeCheck?.Invoke(value);
                this.value = value;
            }
        }

        public string FormattedValue
        {
            get
            {
                if (this.Formatter != null)
                {
                    return this.Formatter.Format(Convert.ToDouble(this.value, CultureInfo.InvariantCulture));
                }

                return Convert.ToString(this.value, CultureInfo.InvariantCulture);
            }
        }

        public bool IsEnabled(IEnumerable<IDriverAttribute> attributes)
        {
            return this.StateChecker.IsEnabled(attributes);
        }

        private object value;
    }

    public static class AttributeFactory
    {
        public static IDriverAttribute CreateMeasurementEnabledAttribute(AttributeAccess access, UpdateBehavior updateBehavior, int identifier, int allTracesEnabledIdentifier, Dictionary<string, int> selectorIndices, bool isSessionLevelAttribute, bool noValueChanged, string globalName, string tag, string folder, DefaultStateChecker stateChecker)
        {
            return Create(access, identifier, globalName, tag, folder, stateChecker, false);
        }

        public static IDriverAttribute CreateDoubleAttribute(AttributeAccess access, UpdateBehavior updateBehavior, int identifier, Dictionary<string, int> selectorIndices, bool isSessionLevelAttribute, bool noValueChanged, string globalName, string tag, string folder, DefaultStateChecker stateChecker, double defaultValue, DefaultMetricUnitsChecker unitsChecker, DefaultDoubleRangeChecker rangeChecker, FrequencyFormatter formatter, bool noValueComparisons)
        {
            var attribute = Create(access, identifier, globalName, tag, folder, stateChecker, defaultValue);
            attribute.RangeCheck = rangeChecker.Check;
            attribute.Formatter = formatter;
            return attribute;
        }

        public static IDriverAttribute CreateBooleanEnumAttribute(AttributeAccess access, UpdateBehavior updateBehavior, int identifier, Dictionary<string, int> selectorIndices, bool isSessionLevelAttribute, bool noValueChanged, string globalName, string tag, string folder, DefaultStateChecker stateChecker, bool initializeWithDefaultValue, bool initializeWithTypeDefaultValue)
        {
            return Create(access, identifier, globalName, tag, folder, stateChecker, false);
        }

        public static IDriverAttribute CreateIntegerAttribute(AttributeAccess access, UpdateBehavior updateBehavior, int identifier, Dictionary<string, int> selectorIndices, bool isSessionLevelAttribute, bool noValueChanged, string globalName, string tag, string folder, DefaultStateChecker stateChecker, int defaultValue, DefaultMetricUnitsChecker unitsChecker, DefaultIntegerRangeChecker rangeChecker, bool initializeWithDefaultValue)
        {
            var attribute = Create(access, identifier, globalName, tag, folder, stateChecker, initializeWithDefaultValue ? defaultValue : 0);
            attribute.RangeCheck = rangeChecker.Check;
            return attribute;
        }

        public static IDriverAttribute CreateBooleanAttribute(AttributeAccess access, UpdateBehavior updateBehavior, int identifier, Dictionary<string, int> selectorIndices, bool isSessionLevelAttribute, bool noValueChanged, string globalName, string tag, string folder, DefaultStateChecker stateChecker, bool initializeWithDefaultValue, bool initializeWithTypeDefaultValue)
        {
            return Create(access, identifier, globalName, tag, folder, stateChecker, false);
        }

        public static IDriverAttribute CreateFloatSpectrumAttribute(AttributeAccess access, UpdateBehavior updateBehavior, int identifier, Dictionary<string, int> selectorIndices, bool isSessionLevelAttribute, string globalName, string tag, string folder, DefaultStateChecker stateChecker, Func<string, float[]> fetchSpectrumDelegate, DefaultMetricUnitsChecker unitsChecker)
        {
            var attribute = Create(access, identifier, globalName, tag, folder, stateChecker, null);
            attribute.FetchSpectrum = fetchSpectrumDelegate;
            return attribute;
        }

        private static DriverAttribute Create(AttributeAccess access, int identifier, string globalName, string tag, string folder, DefaultStateChecker stateChecker, object value)
        {
            return new DriverAttribute { Access = access, Identifier = identifier, GlobalName = globalName, Tag = tag, Folder = folder, StateChecker = stateChecker, Value = value };
        }
    }

    public static class AttributeUtility
    {
        public static IDriverAttribute GetAttributeFromTag(IEnumerable<IDriverAttribute> attributes, string tag)
        {
            return attributes.First(attribute => attribute.Tag == tag);
        }
    }

    public class AttributeTag
    {
        public AttributeTag(string tag)
        {
            this.tag = tag;
        }

        public override string ToString()
        {
            return this.tag;
        }

        private readonly string tag;
    }

    public class DefaultMetricUnitsChecker
    {
        public DefaultMetricUnitsChecker(Units units)
        {
        }
    }

    public class DefaultStateChecker
    {
        public virtual bool IsEnabled(IEnumerable<IDriverAttribute> attributes)
        {
            return true;
        }
    }

    public class MeasurementResultStateChecker : DefaultStateChecker
    {
        public MeasurementResultStateChecker(string tag)
        {
            this.tag = tag;
        }

        public override bool IsEnabled(IEnumerable<IDriverAttribute> attributes)
        {
            return (bool)AttributeUtility.GetAttributeFromTag(attributes, this.tag).Value;
        }

        private readonly string tag;
    }

    public class MeasurementTraceStateChecker : DefaultStateChecker
    {
        public MeasurementTraceStateChecker(string measurementEnabledTag, string traceEnabledTag)
        {
            this.measurementEnabledTag = measurementEnabledTag;
            this.traceEnabledTag = traceEnabledTag;
        }

        public override bool IsEnabled(IEnumerable<IDriverAttribute> attributes)
        {
            return (bool)AttributeUtility.GetAttributeFromTag(attributes, this.measurementEnabledTag).Value
                && (bool)AttributeUtility.GetAttributeFromTag(attributes, this.traceEnabledTag).Value;
        }

        private readonly string measurementEnabledTag;
        private readonly string traceEnabledTag;
    }

    public class DefaultDoubleRangeChecker
    {
        public DefaultDoubleRangeChecker(double minimum, double maximum)
        {
            this.minimum = minimum;
            this.maximum = maximum;
        }

        public void Check(object value)
        {
            var number = Convert.ToDouble(value, CultureInfo.InvariantCulture);
            if (number < this.minimum || number > this.maximum)
            {
                throw new ArgumentOutOfRangeException(nameof(value), string.Format(CultureInfo.InvariantCulture, "{0} is outside {1} to {2}", number, this.minimum, this.maximum));
            }
        }

        private readonly double minimum;
        private readonly double maximum;
    }

    public class DefaultIntegerRangeChecker : DefaultDoubleRangeChecker
    {
        public DefaultIntegerRangeChecker(int minimum, int maximum)
        : base(minimum, maximum)
        {
        }
    }

    public class FrequencyFormatter
    {
        public string Format(double hertz)
        {
            if (double.IsNaN(hertz))
            {
                return string.Empty;
            }

            var magnitude = Math.Abs(hertz);
            var index = magnitude >= 1e9 ? 3 : magnitude >= 1e6 ? 2 : magnitude >= 1e3 ? 1 : 0;
            return (hertz / Math.Pow(1e3, index)).ToString("G6", CultureInfo.InvariantCulture) + " " + Prefixes[index] + "Hz";
        }

        private static readonly string[] Prefixes = { string.Empty, "k", "M", "G" };
    }
}
