/*
 * Lays out the Frequency Range settings in the two tiers of the instrument settings panel. Tier 1
 * is built from a fixed grid of tag rows. Tier 2 returns one list item whose view model attributes
 * are created by a delegate, which sorts span, averaging and advanced settings into named groups.
 * Both methods resolve tags against the attribute dictionary passed in, and neither reads the
 * repeated-collection dictionary.
 */
namespace NationalInstruments.InstrumentFramework.RFmx.BT.FrequencyRange.Internal
{
    using System.Collections.Generic;
    using System.Linq;

    using NationalInstruments.InstrumentFramework.RFmx.RFmxBT;
    using NationalInstruments.InstrumentFramework.RFmx.RFSigAn;
    using NationalInstruments.InstrumentFramework.RFSigAn;

    internal class SettingsPanel : IMeasurementSettingsPanelMultipleMeasurements
    {
        public IEnumerable<IViewModelAttribute> CreateTier1ViewModelAttributes(
            ITierOneSettingsPanelBuilder tierOneSettingsPanelBuilder,
            Dictionary<string, IDriverAttribute> attributeDictionary,
            Dictionary<string, IRepeatedAttributesCollection> attributeCollectionDictionary)
        {
            return
                tierOneSettingsPanelBuilder.CreateViewModelAttributesFromTags(
                    Tier1Tags,
                    attributeDictionary);
        }

        public IEnumerable<IInstrumentPanelsTierTwoListItem> CreateTierTwoListItems(
            ITierTwoSettingsPanelBuilder tierTwoSettingsPanelBuilder,
            Dictionary<string, IDriverAttribute> attributeDictionary,
            Dictionary<string, IRepeatedAttributesCollection> attributeCollectionDictionary)
        {
            // The lambda captures the builder and dictionary, and the group view models are built
            // each time the delegate is invoked rather than when the list item is created.
            ViewModelAttributeListCreatorDelegate viewModelAttributeListCreator = () =>
            {
                var viewModelAttributes = new List<IViewModelAttribute>();
                viewModelAttributes.AddRange(tierTwoSettingsPanelBuilder.CreateGroupViewModelAttributes(
                    attributeDictionary,
                    Tier2GroupAttributesDictionary));

                return viewModelAttributes;
            };

            // Exactly one list item is returned, using the same resource string as the measurement
            // name for its title.
            return new IInstrumentPanelsTierTwoListItem[]
            {
                InstrumentPanelsTierTwoListItemFactory.CreateInstrumentPanelsTierTwoListItem(
                        Resources.Strings.FrequencyRange,
                        Measurement.MeasurementName,
                        viewModelAttributeListCreator),
            };
        }

        /// <summary>
        /// Each inner array is one row of two tags. The first row pairs span with an empty string,
        /// and the second row pairs averaging enabled with averaging count.
        /// </summary>
        private static readonly string[][] Tier1Tags =
        {
            new string[]
            {
                BTScalarProperties.FrequencyRangeSpan.ToString(),
                "",
            },
            new string[]
            {
                BTScalarProperties.FrequencyRangeAveragingEnabled.ToString(),
                BTScalarProperties.FrequencyRangeAveragingCount.ToString(),
            },
        };

        private static readonly AttributeTag[] Tier2Tags =
        {
            BTScalarProperties.FrequencyRangeSpan,
        };

        private static readonly AttributeTag[] Tier2AveragingTags =
        {
            BTScalarProperties.FrequencyRangeAveragingEnabled,
            BTScalarProperties.FrequencyRangeAveragingCount,
        };

        private static readonly AttributeTag[] Tier2AdvancedTags =
        {
            BTScalarProperties.FrequencyRangeAllTracesEnabled,
        };

        /// <summary>
        /// Static initializers run in textual order, so the three tag arrays above are already set
        /// when this runs. Moving this field above them would make Select run on null and throw.
        /// </summary>
        private static readonly Dictionary<string, IList<string>> Tier2GroupAttributesDictionary =
            new Dictionary<string, IList<string>>()
            {
                { string.Empty, Tier2Tags.Select(x => x.ToString()).ToList() },
                { AveragingGroup, Tier2AveragingTags.Select(x => x.ToString()).ToList() },
                { AdvancedGroup, Tier2AdvancedTags.Select(x => x.ToString()).ToList() },
            };

        /// <summary>
        /// These are constants, so the dictionary initializer above can use them even though they
        /// are declared later.
        /// </summary>
        private const string AveragingGroup = "Averaging";
        private const string AdvancedGroup = "Advanced";
    }
}
