/*
 * Describes one selectable switch function with a display name and description; only Selected can
 * change after construction.
 */
namespace LensUtility.Models
{
    class SwitchItemModel
    {
        public SwitchItemModel(SwitchFunc val, string name, string desc)
        {
            Value = val;
            Name = name;
            Description = desc;
        }

        public SwitchFunc Value { get; private set; }
        public string Name { get; private set; }
        public string Description { get; private set; }
        public bool Selected { get; set; }
    }
}
