// Stand-in for the host's settings panels: the panel contracts, its view models and its panel builder.
namespace NationalInstruments.InstrumentFramework.RFSigAn
{
    using System.Collections.Generic;
    using System.Linq;

    public delegate IEnumerable<IViewModelAttribute> ViewModelAttributeListCreatorDelegate();

    public interface IMeasurementSettingsPanel
    {
    }

    public interface IMeasurementSettingsPanelMultipleMeasurements : IMeasurementSettingsPanel
    {
        IEnumerable<IViewModelAttribute> CreateTier1ViewModelAttributes(ITierOneSettingsPanelBuilder tierOneSettingsPanelBuilder, Dictionary<string, IDriverAttribute> attributeDictionary, Dictionary<string, IRepeatedAttributesCollection> attributeCollectionDictionary);

        IEnumerable<IInstrumentPanelsTierTwoListItem> CreateTierTwoListItems(ITierTwoSettingsPanelBuilder tierTwoSettingsPanelBuilder, Dictionary<string, IDriverAttribute> attributeDictionary, Dictionary<string, IRepeatedAttributesCollection> attributeCollectionDictionary);
    }

    public interface ITierOneSettingsPanelBuilder
    {
        IEnumerable<IViewModelAttribute> CreateViewModelAttributesFromTags(string[][] tags, Dictionary<string, IDriverAttribute> attributes);
    }

    public interface ITierTwoSettingsPanelBuilder
    {
        IEnumerable<IViewModelAttribute> CreateGroupViewModelAttributes(Dictionary<string, IDriverAttribute> attributes, Dictionary<string, IList<string>> groups);
    }

    public interface IViewModelAttribute
    {
        int Row { get; }

        string Group { get; }

        IDriverAttribute Attribute { get; }
    }

    public interface IInstrumentPanelsTierTwoListItem
    {
        string DisplayName { get; }

        string MeasurementName { get; }

        IEnumerable<IViewModelAttribute> CreateViewModelAttributes();
    }

    public static class InstrumentPanelsTierTwoListItemFactory
    {
        public static IInstrumentPanelsTierTwoListItem CreateInstrumentPanelsTierTwoListItem(string displayName, string measurementName, ViewModelAttributeListCreatorDelegate creator)
        {
            return new ListItem(displayName, measurementName, creator);
        }

        private sealed class ListItem : IInstrumentPanelsTierTwoListItem
        {
            public ListItem(string displayName, string measurementName, ViewModelAttributeListCreatorDelegate creator)
            {
                this.DisplayName = displayName;
                this.MeasurementName = measurementName;
                this.creator = creator;
            }

            public string DisplayName { get; }

            public string MeasurementName { get; }

            public IEnumerable<IViewModelAttribute> CreateViewModelAttributes()
            {
                return this.creator();
            }

            private readonly ViewModelAttributeListCreatorDelegate creator;
        }
    }

    public class SettingsPanelBuilder : ITierOneSettingsPanelBuilder, ITierTwoSettingsPanelBuilder
    {
        public IEnumerable<IViewModelAttribute> CreateViewModelAttributesFromTags(string[][] tags, Dictionary<string, IDriverAttribute> attributes)
        {
            return tags.SelectMany((row, index) => row.Select(tag => new ViewModelAttribute(index, string.Empty, tag.Length == 0 ? null : attributes[tag]))).ToList();
        }

        public IEnumerable<IViewModelAttribute> CreateGroupViewModelAttributes(Dictionary<string, IDriverAttribute> attributes, Dictionary<string, IList<string>> groups)
        {
            return groups.SelectMany(group => group.Value.Select(tag => new { Group = group.Key, Tag = tag }))
                .Select((slot, index) => new ViewModelAttribute(index, slot.Group, attributes[slot.Tag])).ToList();
        }

        private sealed class ViewModelAttribute : IViewModelAttribute
        {
            public ViewModelAttribute(int row, string group, IDriverAttribute attribute)
            {
                this.Row = row;
                this.Group = group;
                this.Attribute = attribute;
            }

            public int Row { get; }

            public string Group { get; }

            public IDriverAttribute Attribute { get; }
        }
    }
}
