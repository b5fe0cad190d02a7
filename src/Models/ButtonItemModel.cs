/*
 * Carries the data shown for one selectable button function: its ButtonFunc code, name and
 * explanation, an optional description, up to four label/description pairs and an optional help
 * image path. All values are set once in the constructor, and the private setters keep them fixed
 * from outside.
 */
namespace LensUtility.Models
{
    class ButtonItemModel
    {
        /// <summary>
        /// Only val, name and explanation are required. Arguments left out are null, so a view must
        /// handle null in any later property.
        /// </summary>
        public ButtonItemModel(ButtonFunc val, string name, string explanation, string desc = null, string label1 = null, string desc1 = null, string label2 = null, string desc2 = null, string label3 = null, string desc3 = null, string label4 = null, string desc4 = null, string imageName = null)
        {
            Value = val;
            Name = name;
            Explanation = explanation;
            Description = desc;
            Label1 = label1;
            Description1 = desc1;
            Label2 = label2;
            Description2 = desc2;

            Label3 = label3;
            Description3 = desc3;
            Label4 = label4;
            Description4 = desc4;

            ImageName = imageName;
        }
        public ButtonFunc Value { get; private set; }
        public string Name { get; private set; }
        public string Explanation { get; private set; }
        public string Description { get; private set; }
        public string Label1 { get; private set; }
        public string Description1 { get; private set; }
        public string Label2 { get; private set; }
        public string Description2 { get; private set; }
        public string Label3 { get; private set; }
        public string Description3 { get; private set; }
        public string Label4 { get; private set; }
        public string Description4 { get; private set; }
        public string ImageName { get; private set; }
    }
}
